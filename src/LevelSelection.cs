/*
 * Turns clicks on "Level"-tagged objects into level loads, instantiating the prefab for the level
 * number and keeping that one live copy in currentLoadedLevel until destroyLevel removes it. On
 * enable it reads the LEVEL_PLAYED preference, seeding 1 when it is missing, and hides the lock on
 * that many level icons. Each load also hides the menu tanks through GameManager and restarts both
 * helicopter animations.
 */
using UnityEngine;

public class LevelSelection : MonoBehaviour {
	public static LevelSelection instance;
	public GameObject[] lockedLevels;
	public Transform[] levels;
	public GameObject levelSelectionScene;
	public int level = 0;
	public GameObject currentLoadedLevel;
	private RaycastHit hit;
	private int totalLevelPlayed=0;
	public int selectedLevel;
	GameManager varOfGameManager;

	private RotateHeli resetItsAnimation;
	private RotateHeli2 resetItsAnimation2;

	void OnEnable(){
		instance = this;

		totalLevelPlayed = 0;
		setTotalUnlockedLevel();

		varOfGameManager = FindObjectOfType(typeof(GameManager)) as GameManager;
	}

	void Start()
	{
		// loadLevel calls both of these without a null check, so each helicopter script must be in
		// the scene when Start runs.
		resetItsAnimation =  FindObjectOfType(typeof(RotateHeli)) as RotateHeli;
		resetItsAnimation2 = FindObjectOfType(typeof(RotateHeli2)) as RotateHeli2;
	}

	private void setTotalUnlockedLevel(){
		if (PlayerPrefs.HasKey("LEVEL_PLAYED")) {
			totalLevelPlayed = PlayerPrefs.GetInt("LEVEL_PLAYED");
		} else {
			PlayerPrefs.SetInt ("LEVEL_PLAYED", 1);
			totalLevelPlayed = 1;
		}

		unLockLevels ();
	}

	void Update(){
		DetectTouch ();
	}

	void DetectTouch (){

		Vector3 mousePos = Input.mousePosition;
		Ray ray = Camera.main.ScreenPointToRay (mousePos);
		if( Physics.Raycast( ray, out hit))
		{
			if(Input.GetMouseButtonUp(0) && hit.transform.CompareTag("Level"))
			{
				SoundManager.instance.playGameBGSound();
				// The clicked object's name must be a plain level number such as "7", or int.Parse
				// throws.
				selectedLevel = int.Parse(hit.transform.name);
				loadLevel(selectedLevel);
				levelSelectionScene.SetActive(false);
				SoundManager.instance.playButtonClickedSound();
			}
		}
	}

	public void loadLevel(int levelNo){
		// level is copied from selectedLevel, not from levelNo; every caller shown passes
		// selectedLevel, so the two match.
		level = selectedLevel;
		varOfGameManager.disableBackgroundTanks();
		GameManager.instance.gamePlayData.SetActive(true);
		// levels is zero-based, so level 1 loads levels[0]; levelNo must be between 1 and
		// levels.Length.
		currentLoadedLevel = (GameObject)Instantiate(levels[levelNo-1].gameObject, new Vector3(0,0,0), Quaternion.identity);
		//reset animation when loading the level
		resetItsAnimation2.resetHeliAnimation();
		resetItsAnimation.resetHeliAnimation();

		if(level == 20)
			Shooter.instance.totalEnemies = 2;
	}

	public void destroyLevel(int levelNo){
		Destroy(currentLoadedLevel.gameObject);
	}

	public void unLockLevels(){
		// Level 1 has no lock entry, so the icon for level i is lockedLevels[i-2]; with
		// LEVEL_PLAYED at 4 this hides locks at indices 0 to 2, for levels 2 to 4.
		for(int i=2;i<=totalLevelPlayed;i++){
			lockedLevels[i-2].transform.FindChild("lock").gameObject.SetActive(false);
		}
	}
}
