/*
 * Drives the example game through its text commands and checks the lines that each screen prints:
 * screen, buttons, texts, sprites, levels, music and animations, plus the lines that the ad,
 * analytics, sign-in and URL calls print. Each test builds a new Game with its own prefs file,
 * which starts out missing. The scene, input, time and console are static, so parallel test runs
 * are turned off.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The scene that example/ builds, driven with its commands, from no saved progress.
public class GameTests {
	/// <summary>
	/// The gameplay texts at the start of level 1: five bombs, no score, level 1.
	/// </summary>
	const string levelOne = "bombs \"5\" score \"0\" level \"1\"";
	/// <summary>
	/// Each kill scores 100, so the third tap reaches 300 / 100 = 3, which is totalEnemies, and the
	/// level completes.
	/// </summary>
	static readonly string[] win = { "tap enemy1", "tap enemy2", "tap enemy3" };
	/// <summary>
	/// Five ground taps spend all five bombs with no kill, so totalBombs reaches 0 while the score
	/// is still under 300.
	/// </summary>
	static readonly string[] lose = { "tap ground", "tap ground", "tap ground", "tap ground", "tap ground" };
	readonly StringWriter output = new();
	Game game;

	public GameTests() {
		// A fresh file per test means no saved progress. Game's Engine.Clear drops the cached
		// values, so they are read from this path.
		PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "playerprefs-" + Guid.NewGuid() + ".txt");
		// Everything the game prints goes to this writer, which Run reads back.
		Console.SetOut(output);
		// As in a new process: the scene sets the other singletons, but only gameplay sets this one.
		ScoreManager.instance = null;
		game = new Game();
	}

	string Run(params string[] commands) {
		// Cleared first, so Run returns only what these commands printed.
		output.GetStringBuilder().Clear();
		foreach (var command in commands)
			game.Run(command);
		return output.ToString();
	}

	// What the last screen printed on one of its lines, such as "screen".
	static string Last(string printed, string line) =>
		printed.Split('\n').Last(l => l.StartsWith(line + ": ")).Substring(line.Length + 2);

	[Fact]
	public void StartShowsMainMenuWithMusicTanksMovingInPushAndAds() {
		// What the constructor printed while it built the scene and ran its first frame.
		var shown = output.ToString();
		Assert.Contains("OneSignal: push set up for YOUR_ONESIGNAL_APP_ID\nStartApp: init\nStartApp: ad loaded\nAdMob: interstitial loaded", shown);
		Assert.Equal("MainScreen", Last(shown, "screen"));
		Assert.Equal("mainMenu looping, sound on", Last(shown, "music"));
		// The three-second wait, plus the two frames after it, covers the whole tank tween, so
		// both tanks have reached x ±4.
		Assert.StartsWith("TankAnimation1 at (-4, -3, 0) facing 0; TankAnimation2 at (4, -3, 0)", Last(Run("wait 3"), "animations"));
	}

	[Fact]
	public void MenuOpensLevelSelectionAndInstructionsAndHomeGoesBack() {
		Assert.Equal("LevelSelection", Last(Run("click play"), "screen"));
		Assert.Equal("MainScreen", Last(Run("click home"), "screen"));
		Assert.Equal("Instructions", Last(Run("click instructions"), "screen"));
		Assert.Equal("MainScreen", Last(Run("click home"), "screen"));
	}

	[Fact]
	public void LevelSelectionPagesThroughThreePartsOfTwelve() {
		Run("click play");
		var shown = Run("click nextPage");
		// The second page holds tiles 13 to 24.
		Assert.StartsWith("13 14 ", Last(shown, "levels"));
		// Past the first page, previousPage shows too.
		Assert.Equal("previousPage nextPage home", Last(shown, "buttons"));
		shown = Run("click nextPage");
		Assert.StartsWith("25 26 ", Last(shown, "levels"));
		// On the last page, nextPage is hidden.
		Assert.Equal("previousPage home", Last(shown, "buttons"));
		shown = Run("click previousPage", "click previousPage");
		Assert.StartsWith("1 2 ", Last(shown, "levels"));
		Assert.Equal("nextPage home", Last(shown, "buttons"));
	}

	[Fact]
	public void FirstRunUnlocksLevelOneOnlyAndSavedProgressUnlocksUpToIt() {
		// On a first run only tile 1 counts as unlocked, because it alone has no lock child.
		Assert.EndsWith("unlocked: 1", Last(Run("click play"), "levels"));
		Assert.Equal(1, PlayerPrefs.GetInt("LEVEL_PLAYED"));
		// Tile 2's lock sits nearer the camera and takes the tap, so no level opens.
		Assert.Equal("LevelSelection", Last(Run("tap 2"), "screen"));
		// The new Game clears the cached prefs, so it reads this file and unlocks levels 1 to 5.
		File.WriteAllText(PlayerPrefs.path, "LEVEL_PLAYED=5");
		game = new Game();
		Assert.EndsWith("unlocked: 1 2 3 4 5", Last(Run("click play"), "levels"));
	}

	[Fact]
	public void TappingAnUnlockedLevelOpensGamePlay() {
		// Four seconds is past the three-second tween, so the chopper has arrived.
		Assert.Contains("ChopperAnimation1 at (5, 0, 0)", Run("wait 4", "click play"));
		var shown = Run("tap 1");
		Assert.Equal("GamePlay", Last(shown, "screen"));
		Assert.Equal(levelOne, Last(shown, "texts"));
		Assert.Equal("game looping, sound on", Last(shown, "music"));
		Assert.Matches(@"^TankAnimation1 hidden; TankAnimation2 hidden; ChopperAnimation1 at \(17.*facing 0; ChopperAnimation2 at \(-17.*facing 180;", Last(shown, "animations"));
	}

	[Fact]
	public void BombingAnEnemyRemovesItAndScoresAndTheGroundOnlySpendsABomb() {
		Run("click play", "tap 1");
		// The first kill spends a bomb and scores 100: bombs 5 to 4, score 0 to 100.
		Assert.Equal("bombs \"4\" score \"100\" level \"1\"", Last(Run("tap enemy1"), "texts"));
		// The destroyed enemy can no longer be found, so the command fails and prints its hint
		// without running a frame.
		Assert.StartsWith("can't do 'tap enemy1'", Run("tap enemy1"));
		// A ground tap spends a bomb and scores nothing.
		Assert.Equal("bombs \"3\" score \"100\" level \"1\"", Last(Run("tap ground"), "texts"));
	}

	[Fact]
	public void LastKillShowsLevelCompleteAndStoresProgress() {
		var shown = Run(["click play", "tap 1", .. win]);
		Assert.Equal("LevelComplete", Last(shown, "screen"));
		// The three kills leave 2 of 5 bombs, so the expected total is 300 + 2 × 1000 = 2300.
		Assert.Equal("level_complete \"Level Complete\" bombBonus \"2 X 1000\" totalScore \"2300\" killed \"3\"", Last(shown, "texts"));
		Assert.Equal("complete once, sound on", Last(shown, "music"));
		// Progress is expected in the prefs file, since the test reads the file and not the cache.
		Assert.Contains("LevelPlayed=1", File.ReadAllText(PlayerPrefs.path));
	}

	[Fact]
	public void LastBombWithoutLastKillShowsLevelFail() {
		// One kill and four ground taps spend all five bombs with 100 points, below the 300
		// needed.
		var shown = Run("click play", "tap 1", "tap enemy1", "tap ground", "tap ground", "tap ground", "tap ground");
		Assert.Equal("LevelFail", Last(shown, "screen"));
		Assert.Equal("level_fail \"Level Failed\" killed \"1\"", Last(shown, "texts"));
		Assert.Equal("levelFail looping, sound on", Last(shown, "music"));
		Assert.Contains("Answers: DisplayLevelFail DisplayLevelFail CATEGORY=, Faild Level=1", shown);
	}

	[Fact]
	public void NextLoadsAndUnlocksTheNextLevelUntilLevel36() {
		// Next opens level 2 with the bombs and score back at 5 and 0.
		Assert.Equal("bombs \"5\" score \"0\" level \"2\"", Last(Run(["click play", "tap 1", .. win, "click next"]), "texts"));
		Assert.EndsWith("unlocked: 1 2", Last(Run("click back"), "levels"));
		File.WriteAllText(PlayerPrefs.path, "LEVEL_PLAYED=36");
		game = new Game();
		// After the last level the next button is not listed.
		Assert.Equal("menu replay googleReviewMainButton", Last(Run(["click play", "click nextPage", "click nextPage", "tap 36", .. win]), "buttons"));
		// The menu button is expected to have moved on the last level's complete screen.
		Assert.Equal(new Vector3(-0.23f, -3.5f, 0), GameObject.Find("menu").transform.localPosition);
	}

	[Fact]
	public void Level20NeedsTwoKillsAndTheLevelAfterItThreeAgain() {
		File.WriteAllText(PlayerPrefs.path, "LEVEL_PLAYED=20");
		game = new Game();
		// Level 20 completes after two kills.
		Assert.Equal("LevelComplete", Last(Run("click play", "click nextPage", "tap 20", "tap enemy1", "tap enemy2"), "screen"));
		// Level 21 needs three kills again, so two leave it in play.
		Assert.Equal("GamePlay", Last(Run("click next", "tap enemy1", "tap enemy2"), "screen"));
	}

	[Fact]
	public void MenuFromCompleteUnlocksTheNextLevelAndFromFailDoesNot() {
		// Menu after a failed level keeps the same unlocked set.
		var shown = Run(["click play", "tap 1", .. lose, "click menu"]);
		Assert.Equal("LevelSelection", Last(shown, "screen"));
		Assert.EndsWith("unlocked: 1", Last(shown, "levels"));
		Assert.EndsWith("unlocked: 1 2", Last(Run(["tap 1", .. win, "click menu"]), "levels"));
	}

	[Fact]
	public void ReplayFromCompleteOrFailPlaysTheSameLevelAgain() {
		Assert.Equal(levelOne, Last(Run(["click play", "tap 1", .. win, "click replay"]), "texts"));
		Assert.Equal(levelOne, Last(Run([.. lose, "click replay"]), "texts"));
	}

	[Fact]
	public void RestartDuringPlayResetsTheLevelAndEverySecondCountsTowardAnAd() {
		// The restart count is 1 here, and no ad is shown yet.
		var shown = Run("click play", "tap 1", "tap enemy1", "click restart");
		Assert.Equal(levelOne, Last(shown, "texts"));
		Assert.Contains("Answers: On Game Play Restart Button Play Restart CATEGORY=, Play Restart=1", shown);
		Assert.DoesNotContain("ad shown", shown);
		// A second restart shows a StartApp ad.
		Assert.Contains("StartApp: ad shown", Run("tap enemy1", "click restart"));
	}

	[Fact]
	public void BackDuringPlayRemovesTheLevelAndReturnsToLevelSelection() {
		var shown = Run("click play", "tap 1", "click back");
		Assert.Equal("LevelSelection", Last(shown, "screen"));
		// Leaving the level is expected to remove its copy from the scene.
		Assert.Null(GameObject.Find("Level1(Clone)"));
		// The menu animations are expected to show again on level selection.
		Assert.DoesNotContain("hidden", Last(shown, "animations"));
		Assert.Equal("mainMenu looping, sound on", Last(shown, "music"));
	}

	[Fact]
	public void EscapeGoesBackFromEachScreen() {
		// Escape is expected to lead back one screen from each of these.
		Assert.Equal("MainScreen", Last(Run("click play", "key escape"), "screen"));
		Assert.Equal("MainScreen", Last(Run("click instructions", "key escape"), "screen"));
		Assert.Equal("LevelSelection", Last(Run("click play", "tap 1", "key escape"), "screen"));
		Assert.Equal("LevelSelection", Last(Run(["tap 1", .. lose, "key escape"]), "screen"));
	}

	[Fact]
	public void SoundToggleOffMutesAndOnPlaysAgain() {
		// The toggle flips before the message, so the first click turns sound off and the second
		// turns it back on.
		Assert.Equal("mainMenu looping, sound off", Last(Run("click sound"), "music"));
		Assert.Equal("mainMenu looping, sound on", Last(Run("click sound"), "music"));
	}

	[Fact]
	public void LeaderboardSignsInReportsTheScoreAndShowsTheBoard() {
		// The board starts at 0 before any level is played.
		Assert.Contains("PlayGames: activated\nSocial: signed in\nSocial: leaderboard YOUR_LEADERBOARD_ID 0\n", Run("click leaderboard"));
		// A first level won with no bonus counted reports 300, the kill score.
		Assert.Contains("Social: leaderboard YOUR_LEADERBOARD_ID 300\n", Run(["click play", "tap 1", .. win, "click menu", "click home", "click leaderboard"]));
	}

	[Fact]
	public void FacebookLinkOpensThePageAndCountsInAnalytics() {
		// Two clicks: the analytics count is expected to read 0 on the first and 1 on the second.
		var shown = Run("click facebook", "click facebook");
		Assert.Contains("Application: open https://www.facebook.com/example.game.page/", shown);
		Assert.Contains("Answers: Facebook Link Facebook Link CATEGORY=, Facebook Link=0", shown);
		Assert.Contains("Facebook Link=1", shown);
	}

	[Fact]
	public void AnInterstitialFollowsEachCompleteOrFailAdMobAndStartAppInTurn() {
		// The first complete shows an AdMob interstitial, and the next fail shows a StartApp ad.
		Assert.Contains("AdMob: interstitial shown", Run(["click play", "tap 1", .. win]));
		Assert.Contains("StartApp: ad shown", Run(["click replay", .. lose]));
	}

	[Fact]
	public void ReviewButtonOpensTheRateDialogAndDismissBringsTheButtonsBack() {
		// The rate dialog's buttons are expected to replace the complete screen's buttons.
		Assert.Equal("1 2 3 4 5 rate dismiss", Last(Run(["click play", "tap 1", .. win, "click googleReviewMainButton"]), "buttons"));
		Assert.Equal("menu next replay googleReviewMainButton", Last(Run("click dismiss"), "buttons"));
	}

	[Fact]
	public void RateFillsTheHoveredStarsAndOpensMailOrTheStore() {
		Run(["click play", "tap 1", .. win, "click googleReviewMainButton"]);
		Assert.Contains("Application: open mailto:feedback@gamestudio.example?subject=Tank+Wars+Feedback&body=Please+share+your+valuable+feedback", Run("click rate"));
		var shown = Run("click 2");
		// Clicking star 2 fills stars 1 and 2.
		Assert.Equal("1 filled 2 filled 3 empty 4 empty 5 empty rate feedback", Last(shown, "sprites"));
		Assert.Equal("label \"Rate\"", Last(shown, "texts"));
		shown = Run("click 4", "click rate");
		Assert.Equal("1 filled 2 filled 3 filled 4 filled 5 empty rate rate", Last(shown, "sprites"));
		// Four stars are expected to open the store page rather than mail.
		Assert.Contains("Application: open market://details?id=com.example.tankwars", shown);
	}

	[Fact]
	public void MenuAnimationsTurnEveryFewSecondsAndHelicoptersFaceAheadAtTheEnd() {
		// After eight seconds, the tanks and the cloud are expected to face 180 and the choppers
		// to face ahead.
		Assert.Equal("TankAnimation1 at (-4, -3, 0) facing 180; TankAnimation2 at (4, -3, 0) facing 180; ChopperAnimation1 at (5, 0, 0) facing 0; "
			+ "ChopperAnimation2 at (-5, 0, 0) facing 180; Cloud at (0, 0, 0) facing 180", Last(Run("wait 8"), "animations"));
	}

	[Fact]
	public void EscapeOnTheMainMenuAsksToQuitCancelHidesItAndOkQuitsKeepingProgress() {
		// The panel is listed after the main screen, which stays shown under it.
		Assert.Equal("MainScreen ConformationPanel", Last(Run("key escape"), "screen"));
		Assert.Equal("MainScreen", Last(Run("click cancel"), "screen"));
		Assert.Contains("Application: quit", Run(["click play", "tap 1", .. win, "click menu", "click home", "key escape", "click ok"]));
		// Quit saved the prefs, so a new Game reads level 2 as unlocked.
		game = new Game();
		Assert.EndsWith("unlocked: 1 2", Last(Run("click play"), "levels"));
	}

	[Fact]
	public void RatingTwiceWithOneStarSendsTheSameMail() {
		// One star, then two rate clicks, are expected to open the same mail each time.
		Run(["click play", "tap 1", .. win, "click googleReviewMainButton", "click 1"]);
		var mail = "Application: open mailto:feedback@gamestudio.example?subject=Tank+Wars+Feedback&body=";
		Assert.Contains(mail, Run("click rate"));
		Assert.Contains(mail, Run("click rate"));
	}
}
