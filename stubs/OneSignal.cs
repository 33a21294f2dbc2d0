// Stand-in for OneSignal's push notices: no push service; Init says it was asked.
public class OneSignal {
	public delegate void NotificationReceived(string message, Dictionary<string, object> additionalData, bool isActive);

	public static void Init(string appId, string googleProjectNumber, NotificationReceived notificationReceived) =>
		Console.WriteLine("OneSignal: push set up for " + appId);
}
