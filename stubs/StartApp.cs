// Stand-in for StartApp's ads: no ad network. It says what it was asked to do; a loaded ad is shown
// once, then must be loaded again.
namespace StartApp {
	public static class StartAppWrapper {
		static bool loaded;

		public static void init() => Console.WriteLine("StartApp: init");

		public static void loadAd() {
			loaded = true;
			Console.WriteLine("StartApp: ad loaded");
		}

		public static void showAd() {
			Console.WriteLine(loaded ? "StartApp: ad shown" : "StartApp: no ad loaded");
			loaded = false;
		}
	}
}
