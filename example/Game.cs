// The host's part, which Unity plays here: builds the scene that the scripts look up (what the scene
// file holds), runs frames, reads commands from standard input and prints what a player would see.
using UnityEngine;

public class Game {
	/// <summary>
	/// Each list keeps objects of one kind in the order they were made, so Report can print those
	/// active in the hierarchy. The screen line names more than one screen when several are shown,
	/// as in "MainScreen ConformationPanel".
	/// </summary>
	readonly List<GameObject> roots = new(), screens = new(), tiles = new(), animations = new(), buttons = new(), texts = new(), sprites = new();
	/// <summary>
	/// Kept so that Report can print the music source's clip, loop and mute after the scripts
	/// change them.
	/// </summary>
	readonly AudioSource music;

	static void Main() {
		var game = new Game();
		// Reading stops at the end of standard input, or once Application.Quit has set isQuitting.
		for (string line; !Application.isQuitting && (line = Console.ReadLine()) != null;)
			game.Run(line);
	}

	/// <summary>Builds the scene anew, with PlayerPrefs read again from their file, runs its first frame and prints it.</summary>
	public Game() {
		// Clear empties the scene roots, the pending InvokeRepeating calls, the cached PlayerPrefs
		// and the time. A second Game, as the tests make, therefore starts over and reads the
		// prefs file again.
		Engine.Clear();
		// Camera.main finds this camera. Its x and y are the origin of screen points, so a
		// target's screen point is its offset from (0, 0) times 100.
		Make("Main Camera", null).AddComponent<Camera>().transform.localPosition = new Vector3(0, 0, -10);

		var sound = Make("SoundManager", null).AddComponent<SoundManager>();
		music = sound.musicSource = sound.gameObject.AddComponent<AudioSource>();
		sound.effectsSource = sound.gameObject.AddComponent<AudioSource>();
		// Clips carry only a name, which Report prints on its music line.
		sound.mainMenuBGSound = new AudioClip { name = "mainMenu" };
		sound.gameBGSound = new AudioClip { name = "game" };
		sound.levelFailBGSound = new AudioClip { name = "levelFail" };
		sound.completeSound = new AudioClip { name = "complete" };
		sound.buttonClickedSound = new AudioClip { name = "click" };

		// Prefabs lie under an inactive root, so that only their copies take part.
		var prefabs = Make("Prefabs", null, false);
		var bomb = Make("bomb", prefabs);
		// Thirty-six level prefabs, each with its ground and three enemies; LevelSelection gets
		// them through picker.levels.
		var levels = new Transform[36];
		for (int i = 0; i < levels.Length; i++) {
			levels[i] = Make("Level" + (i + 1), prefabs).transform;
			// The ground box spans x -10..10 and y -5..-2 at z 0.
			Box(Make("ground", levels[i].gameObject), new Vector3(0, -3.5f, 0), new Vector3(20, 3, 1));
			for (int e = 1; e <= 3; e++) {
				var enemy = Make("enemy" + e, levels[i].gameObject);
				enemy.tag = "Enemy";
				// Enemies stand at x -4, 0 and 4 (for e = 1, 2, 3), y -2, z -1. Their boxes reach
				// down to y -2.5, into the ground box, and Raycast takes the lowest z, so a tap
				// there hits the enemy.
				Box(enemy, new Vector3(e * 4 - 8, -2, -1), new Vector3(1, 1, 1));
			}
		}

		var menuAnimations = Make("MainMenuAnimations", null);
		// Each tween runs for three seconds; the tanks move from x ±12 to ±4.
		Tween("TankAnimation1", menuAnimations, new Vector3(-12, -3, 0), new Vector3(-4, -3, 0)).AddComponent<RotateTank>();
		Tween("TankAnimation2", menuAnimations, new Vector3(12, -3, 0), new Vector3(4, -3, 0)).AddComponent<RotateTank>();
		Tween("ChopperAnimation1", menuAnimations, new Vector3(18, 2, 0), new Vector3(5, 0, 0)).AddComponent<RotateHeli>();
		var chopper2 = Tween("ChopperAnimation2", menuAnimations, new Vector3(-18, 2, 0), new Vector3(-5, 0, 0));
		chopper2.AddComponent<RotateHeli2>();
		// Turned half round about y, so Report shows it facing 180.
		chopper2.transform.localRotation = Quaternion.Euler(0, 180, 0);
		// The cloud has no tween; it is listed so that Report prints its position and facing.
		animations.Add(Make("Cloud", menuAnimations));
		animations.Last().AddComponent<RotateCloud>();

		var root = Make("GameManager", null);
		var game = root.AddComponent<GameManager>();
		// The main screen is the only screen made active; the others wait for the scripts to show
		// them.
		game.mainScreen = Screen("MainScreen", root, true);
		Button("play", game.mainScreen, root, "onPlayButtonClicked");
		Button("instructions", game.mainScreen, root, "onInstructionsButtonClicked");
		// The toggle on the sound button flips before GameManager gets the message.
		game.soundButton = Button("sound", game.mainScreen, root, "OnSoundButtonClicked").gameObject.AddComponent<tk2dUIToggleButton>();
		Button("leaderboard", game.mainScreen, root, "leader");
		Button("facebook", game.mainScreen, root, "facebookLink");

		var selection = game.levelSelectionScene = Screen("LevelSelection", root, false);
		var picker = selection.AddComponent<LevelSelection>();
		picker.levelSelectionScene = selection;
		picker.levels = levels;
		// One lock slot for each level after the first: slot i - 1 holds tile i + 1, so level 1
		// has no lock.
		picker.lockedLevels = new GameObject[35];
		// Three pages of twelve tiles; only the first page starts shown.
		var parts = new[] { game.LSPartOne = Make("PartOne", selection), game.LSPartTwo = Make("PartTwo", selection, false), game.LSPartTre = Make("PartTre", selection, false) };
		for (int i = 0; i < 36; i++) {
			// Tiles are named by level number, so "tap 7" finds tile 7. i / 12 picks the page, so
			// i = 13 lands on PartTwo.
			var tile = Make("" + (i + 1), parts[i / 12]);
			tile.tag = "Level";
			// Four columns at x -3, -1, 1, 3 and three rows at y 2, 0, -2. For i = 19 (level 20),
			// the column is 3 and i % 12 / 4 = 1, so the tile sits at (3, 0).
			Box(tile, new Vector3(i % 4 * 2 - 3, 2 - i % 12 / 4 * 2, 0), new Vector3(1.5f, 1.5f, 1));
			tiles.Add(tile);
			// The lock covers the whole tile at z -1, so a tap on a locked tile hits the nearer
			// lock. Report counts a tile as unlocked only while its lock is missing or inactive.
			if (i > 0)
				Box(Make("lock", picker.lockedLevels[i - 1] = tile), new Vector3(0, 0, -1), new Vector3(1.5f, 1.5f, 1));
		}
		game.LSPrevButton = Button("previousPage", selection, root, "onLevelSelectionPreviousButtonClicked").gameObject;
		// Hidden because the selection opens on its first page.
		game.LSPrevButton.SetActive(false);
		game.LSNextButton = Button("nextPage", selection, root, "onLevelSelectionNextButtonClicked").gameObject;
		Button("home", selection, root, "onHomeButtonClicked");

		game.instructionScene = Screen("Instructions", root, false);
		Text("howTo", game.instructionScene, "Tap the tanks to bomb them before your five bombs run out.");
		Button("home", game.instructionScene, root, "onHomeButtonClicked");

		var play = game.gamePlayData = Screen("GamePlay", root, false);
		var score = play.AddComponent<ScoreManager>();
		score.txtBomb = Text("bombs", play, "");
		score.txtScore = Text("score", play, "");
		score.txtLevel = Text("level", play, "");
		var shooter = play.AddComponent<Shooter>();
		shooter.bomb = bomb;
		// Set before the root is activated, so Shooter's Awake stores 3 as the scene value that
		// RestartLevel puts back.
		shooter.totalEnemies = 3;
		Button("restart", play, root, "OnGamePlayRestartButtonClicked");
		Button("back", play, root, "onBackButtonClicked");

		var complete = game.completeScene = Screen("LevelComplete", root, false);
		complete.AddComponent<ReviewPanelScript>();
		// The score texts are children of the title, so they show only while it does.
		var title = Text("level_complete", complete, "Level Complete").gameObject;
		game.txtBombBonus = Text("bombBonus", title, "");
		game.txtTotalScore = Text("totalScore", title, "");
		game.txtKilled = Text("killed", title, "");
		game.menuButton = Button("menu", complete, root, "OnLevelMenuButtonClicked");
		game.nextButton = Button("next", complete, root, "OnLevelNextButtonClicked");
		Button("replay", complete, root, "OnLevelRestartButtonClicked");
		// The review button messages the complete screen, which holds ReviewPanelScript. The star,
		// rate and dismiss buttons message the review object, which holds RateMe.
		Button("googleReviewMainButton", complete, complete, "ActiveReviewPanel");
		var review = Make("SendReview", complete);
		var rateMe = review.AddComponent<RateMe>();
		rateMe.ButtonSpries = new[] { new Sprite { name = "feedback" }, new Sprite { name = "rate" } };
		rateMe.StarButtonSpries = new[] { new Sprite { name = "empty" }, new Sprite { name = "filled" } };
		// Five star buttons named 1 to 5, each with a SpriteRenderer that RateMe gets.
		rateMe.StarSprites = Enumerable.Range(1, 5).Select(n => Sprite(Button("" + n, review, review, "OnStarHover"))).ToArray();
		rateMe.BTSprite = Sprite(Button("rate", review, review, "OnRate"));
		rateMe.RateButton = Text("label", rateMe.BTSprite.gameObject, "Rate").gameObject;
		Button("dismiss", review, review, "OnDismiss");

		game.failScene = Screen("LevelFail", root, false);
		Text("level_fail", game.failScene, "Level Failed");
		game.txtFailKilled = Text("killed", game.failScene, "");
		Button("menu", game.failScene, root, "OnLevelMenuButtonClicked");
		Button("replay", game.failScene, root, "OnLevelRestartButtonClicked");

		game.conformationPanel = Screen("ConformationPanel", root, false);
		Text("question", game.conformationPanel, "Quit the game?");
		Button("ok", game.conformationPanel, root, "OnOkButtonClicked");
		Button("cancel", game.conformationPanel, root, "hideConformationWindow");

		// Roots activate in the order they were made: camera, SoundManager, MainMenuAnimations,
		// then GameManager. The Prefabs root stays inactive.
		foreach (var made in roots)
			made.SetActive(true);
		// The first frame runs Start, then Update, for each active behaviour.
		Engine.RunFrame();
		Report();
	}

	// Roots are activated once the scene is built, so that Awake and OnEnable find their fields set.
	GameObject Make(string name, GameObject parent, bool active = true) {
		var made = new GameObject(name, parent);
		// A root starts inactive, and only a root asked to be active goes into roots; a child
		// takes the active flag it was given.
		made.SetActive(active && parent != null);
		if (active && parent == null)
			roots.Add(made);
		return made;
	}

	GameObject Screen(string name, GameObject parent, bool active) {
		screens.Add(Make(name, parent, active));
		return screens.Last();
	}

	GameObject Tween(string name, GameObject parent, Vector3 from, Vector3 to) {
		animations.Add(Make(name, parent));
		var tween = animations.Last().AddComponent<TweenPosition>();
		tween.from = from;
		tween.to = to;
		tween.duration = 3;
		return tween.gameObject;
	}

	/// <summary>
	/// The click sends the method name to the target with this item as its argument.
	/// </summary>
	tk2dUIItem Button(string name, GameObject parent, GameObject target, string method) {
		var button = Make(name, parent).AddComponent<tk2dUIItem>();
		button.sendMessageTarget = target;
		button.SendMessageOnClickMethodName = method;
		buttons.Add(button.gameObject);
		return button;
	}

	tk2dTextMesh Text(string name, GameObject parent, string text) {
		var mesh = Make(name, parent).AddComponent<tk2dTextMesh>();
		mesh.text = text;
		texts.Add(mesh.gameObject);
		return mesh;
	}

	SpriteRenderer Sprite(Component on) {
		sprites.Add(on.gameObject);
		return on.gameObject.AddComponent<SpriteRenderer>();
	}

	/// <summary>
	/// The position is local, while the collider tests the world position, which Transform.position
	/// sums up through the parents.
	/// </summary>
	static void Box(GameObject on, Vector3 at, Vector3 size) {
		on.transform.localPosition = at;
		on.AddComponent<BoxCollider>().size = size;
	}

	/// <summary>click NAME, tap NAME, key escape or wait SECONDS: played out, then one more frame, and the screen printed.</summary>
	public void Run(string command) {
		var words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// Only a two-word command names a target. Find with a plain name takes the first active
		// object in hierarchy order, so "home" finds whichever screen's home button is shown.
		var target = words.Length == 2 ? GameObject.Find(words[1]) : null;
		switch (words.FirstOrDefault()) {
			// A click needs a tk2dUIItem on the object; otherwise the command falls through to
			// default.
			case "click" when target?.GetComponent<tk2dUIItem>() != null:
				target.GetComponent<tk2dUIItem>().Click();
				break;
			case "tap" when target != null:
				// A world point at (-4, -2) becomes the screen point (-400, -200). The frame that
				// follows lets Shooter's Update read the tap.
				Input.mousePosition = Camera.main.WorldToScreenPoint(target.transform.position);
				// Input is cleared at the end of each frame, so the tap lasts one frame.
				Input.mouseUp = true;
				break;
			case "key" when words.Length == 2 && words[1] == "escape":
				Input.keyDown = KeyCode.Escape;
				break;
			case "wait" when words.Length == 2 && float.TryParse(words[1], out var seconds):
				// Each frame adds deltaTime, 0.05, so "wait 3" runs about 60 frames.
				for (; seconds > 0; seconds -= Time.deltaTime)
					Engine.RunFrame();
				break;
			default:
				Console.WriteLine("can't do '" + command + "': try click NAME, tap NAME, key escape or wait SECONDS");
				// An unknown or ill-formed command runs no frame and prints no screen.
				return;
		}
		// The first frame plays out the input. The second gives objects activated during it their
		// Start and first Update before the report.
		Engine.RunFrame();
		Engine.RunFrame();
		Report();
	}

	void Report() {
		Console.WriteLine("screen: " + Shown(screens, s => s.name));
		Console.WriteLine("buttons: " + Shown(buttons, b => b.name));
		Console.WriteLine("texts: " + Shown(texts, t => t.name + " \"" + t.GetComponent<tk2dTextMesh>().text + "\""));
		Console.WriteLine("sprites: " + Shown(sprites, s => s.name + " " + (s.GetComponent<SpriteRenderer>().sprite?.name ?? "blank")));
		// Level tiles are shown only for the current page, but the unlocked list spans all 36
		// tiles, and tile 1 always appears in it.
		Console.WriteLine("levels: " + Shown(tiles, t => t.name) + "; unlocked: "
			+ string.Join(" ", tiles.Where(t => t.transform.FindChild("lock")?.gameObject.activeSelf != true).Select(t => t.name)));
		Console.WriteLine("music: " + music.clip?.name + (music.loop ? " looping" : " once") + ", sound " + (music.mute ? "off" : "on"));
		// Uses activeSelf, so an animation reads as hidden only when its own object is turned off.
		Console.WriteLine("animations: " + string.Join("; ", animations.Select(a => a.activeSelf
			? a.name + " at " + a.transform.localPosition + " facing " + a.transform.localEulerAngles.y : a.name + " hidden")));
	}

	/// <summary>
	/// Only objects active in the hierarchy count, so items on hidden screens are left out.
	/// </summary>
	static string Shown(IEnumerable<GameObject> objects, Func<GameObject, string> describe) =>
		string.Join(" ", objects.Where(o => o.activeInHierarchy).Select(describe));
}
