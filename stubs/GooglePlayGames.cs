// Stand-in for Google Play Games: no sign-in service; Activate says it was asked. Signing in and the
// leaderboard are UnityEngine.Social's stand-in.
namespace GooglePlayGames {
	public class PlayGamesPlatform {
		public static void Activate() => Console.WriteLine("PlayGames: activated");
	}
}
