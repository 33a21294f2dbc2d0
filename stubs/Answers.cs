// Stand-in for Fabric's Answers analytics: prints each event with its attributes.
namespace Fabric.Answers {
	public class Answers {
		public static void LogCustom(string eventName, Dictionary<string, object> customAttributes) =>
			Console.WriteLine("Answers: " + eventName + " " + string.Join(", ", customAttributes.Select(a => a.Key + "=" + a.Value)));
	}
}
