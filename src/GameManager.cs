using UnityEngine;
using UnityEngine.UI;
using Fabric.Answers;
using GoogleMobileAds.Api;
using System.Collections.Generic; //to create a list and disctionary for crashlytics data.


public class GameManager : MonoBehaviour {
	//---------Start-OneSignal-and-admob-Id-----------//
	public static GameManager instance;
	public static string leaderBoardId = "YOUR_LEADERBOARD_ID";
	public static string AppID = "YOUR_APP_ID";
	public static string admobInterstitiaID = "YOUR_ADMOB_INTERSTITIAL_ID";
	public static int showAdAfterDeathTimes = 1;
	//----------End-OneSignal-and-admob---Id-----------//
	public GameObject LSPrevButton ;
	public GameObject LSNextButton ;
	public GameObject LSPartOne ;
	public GameObject LSPartTwo ;
	public GameObject LSPartTre ;
	public tk2dUIToggleButton soundButton;
	public tk2dTextMesh txtTotalScore ;
	public tk2dTextMesh txtBombBonus ;
	public tk2dTextMesh txtKilled ;
	public tk2dTextMesh txtFailKilled ;
	public GameObject mainScreen,levelSelectionScene,completeScene,failScene,gamePlayData,instructionScene,conformationPanel;
	private int s =1;
	GameObject tank1Background = null;
	GameObject tank2Background = null;
	GameObject heli1 = null;
	GameObject heli2 = null;
	private InterstitialAd interstitial;
	private int fb=0,ad=0,ap=0,n=0,r=0;
	public tk2dUIItem nextButton ;
	public tk2dUIItem menuButton ;
	private Vector3 menuButtonPosition, menuButtonScale;
	
	void Start()
	{

		instance = this;
		menuButtonPosition = menuButton.transform.localPosition;
		menuButtonScale = menuButton.transform.localScale;
		mainScreen.SetActive(true);
		SoundManager.instance.playmainMenuBGSound();
		//tank and heli movement
		tank1Background = GameObject.Find("MainMenuAnimations/TankAnimation1");
		tank2Background = GameObject.Find("MainMenuAnimations/TankAnimation2");
		heli1 = GameObject.Find("MainMenuAnimations/ChopperAnimation1");
		heli2 = GameObject.Find("MainMenuAnimations/ChopperAnimation2");
		tank1Background.SetActive(true);
		tank1Background.GetComponent<TweenPosition>().ResetToBeginning();
		tank1Background.GetComponent<TweenPosition>().PlayForward();
		tank2Background.SetActive(true);
		tank2Background.GetComponent<TweenPosition>().ResetToBeginning();
		tank2Background.GetComponent<TweenPosition>().PlayForward();
		//---------Start-setting-up-OneSignal-and-ads-----------//
		OneSignal.Init(
			"YOUR_ONESIGNAL_APP_ID",
			"YOUR_GOOGLE_PROJECT_NUMBER",
			HandleNotification);
		
		//-----------------Start-Loading-Ads------------------//
		StartApp.StartAppWrapper.init ();
		StartApp.StartAppWrapper.loadAd ();
		RequestInterstitial ();
		//-----------------End-Loading-Ads--------------------//
		//---------End-setting-up-OneSignal-and-ads-----------//
	}
	
	//-------------for-ads-------------//
	
	private void RequestInterstitial()
	{
		#if UNITY_ANDROID
		string adUnitId = admobInterstitiaID;
		#elif UNITY_IPHONE
		string adUnitId = "INSERT_IOS_INTERSTITIAL_AD_UNIT_ID_HERE";
		#else
		string adUnitId = "unexpected_platform";
		#endif        
		// Initialize an InterstitialAd.
		this.interstitial = new InterstitialAd(adUnitId);
		// Create an empty ad request.
		AdRequest request = new AdRequest.Builder()
			.AddTestDevice("SIMULATOR")      // Simulator.
				.AddTestDevice("63E0919BD95AB22A7FEFB9A64C672D7F")  // My test device.
				.AddTestDevice("916FDCE7AE7B39CB591E2BA5FAEE8BDD")  // My test device.
				.AddTestDevice("639880E9D43217F0039A335FB855871A")  // My test device.
				.AddTestDevice("8CE5FF45AB7E8274E304ECAF6104AF7D")  // My test device.
				.AddTestDevice("7B3A5FA810C223F725EE16A3F5E5F5B4")  // My test device.
				.AddTestDevice("6865F21246786470BF78315453AF7F20")  // My test device.
				.Build();
		// Load the interstitial with the request.
		this.interstitial.LoadAd(request);
	}	
	//------------------------------------------//
	//---------end of-ads-----------------------//
	//------------------------------------------//
	
	
	static void HandleNotification(string message, Dictionary<string, object> additionalData, bool isActive) {
	}
	
	public void facebookLink()
	{
		Application.OpenURL ("https://www.facebook.com/example.game.page/");
		var eventName = "Facebook Link";
		
		var dictionary = new Dictionary<string, object> ();
		dictionary.Add ("Facebook Link CATEGORY", null);
		dictionary.Add ("Facebook Link", fb++);
		
		Answers.LogCustom (eventName, dictionary);
	}
	
	public void leader(){

		if(PlayerPrefs.GetInt("playServicesLogin") == 0)
		{
			GooglePlayGames.PlayGamesPlatform.Activate ();
			
		}
		if(PlayerPrefs.GetInt("playServicesLogin") == 0)
		{
			Social.localUser.Authenticate((bool success) => {
				
				if (!success)
				{
					PlayerPrefs.SetInt("playServicesLogin",1);
					PlayerPrefs.Save();
				}
				else if (success)
				{
					PlayerPrefs.SetInt("playServicesLogin",0);
					PlayerPrefs.Save();
				}
			});
		}
		if(PlayerPrefs.GetInt("playServicesLogin") == 0)
		{
			Social.ReportScore(ScoreManager.instance != null ? ScoreManager.instance.score : 0, leaderBoardId, (bool success) => {
			});
			Social.ShowLeaderboardUI();
		}
	}
	
	public void disableBackgroundTanks()
	{
		tank1Background.SetActive(false);
		tank2Background.SetActive(false);
	}
	
	public void Update(){
		if (Input.GetKeyDown(KeyCode.Escape)) {
			if(mainScreen.activeSelf){
				showConformationwindow();
			}
			else if(levelSelectionScene.activeSelf || instructionScene.activeSelf)
			{
				onHomeButtonClicked();
			}
			else if(gamePlayData.activeSelf)
			{
				onBackButtonClicked();
			}
			else if(completeScene.activeSelf || failScene.activeSelf)
			{
				OnLevelMenuButtonClicked();
			}
		}
		
		if (PlayerPrefs.GetInt ("showAd")>= showAdAfterDeathTimes ){			
			if(s%2 == 0)
			{
				if (interstitial.IsLoaded ()) {
					interstitial.Show ();
					RequestInterstitial ();
					
				} 
			}
			else
			{
				StartApp.StartAppWrapper.showAd (); 
				StartApp.StartAppWrapper.loadAd ();
			}
			
			PlayerPrefs.SetInt("showAd",0);
			PlayerPrefs.Save();
		}
		
	}
	
	public void showConformationwindow(){
		conformationPanel.SetActive(true);
	}
	
	public void hideConformationWindow(){
		conformationPanel.SetActive(false);
	}
	
	public void OnOkButtonClicked()
	{
		Application.Quit ();
	}
	
	public void onPlayButtonClicked(){
		SoundManager.instance.playButtonClickedSound();
		mainScreen.SetActive(false);
		levelSelectionScene.SetActive(true);
	}
	
	public void onInstructionsButtonClicked(){
		SoundManager.instance.playButtonClickedSound();
		mainScreen.SetActive(false);
		instructionScene.SetActive(true);
	}
	public void onHomeButtonClicked(){
		SoundManager.instance.playButtonClickedSound();
		mainScreen.SetActive(true);
		levelSelectionScene.SetActive(false);
		instructionScene.SetActive(false);
	}
	
	public void onBackButtonClicked(){
		tank1Background.SetActive(true);
		tank1Background.GetComponent<TweenPosition>().ResetToBeginning();
		tank1Background.GetComponent<TweenPosition>().PlayForward();
		tank2Background.SetActive(true);
		tank2Background.GetComponent<TweenPosition>().ResetToBeginning();
		tank2Background.GetComponent<TweenPosition>().PlayForward();
		SoundManager.instance.playButtonClickedSound();
		SoundManager.instance.playmainMenuBGSound();
		gamePlayData.SetActive(false);
		Shooter.instance.RestartLevel(); 
		LevelSelection.instance.destroyLevel(LevelSelection.instance.selectedLevel);
		levelSelectionScene.SetActive(true);
	}
	
	public void OnGamePlayRestartButtonClicked(){
		SoundManager.instance.playButtonClickedSound();
		SoundManager.instance.playGameBGSound();
		gamePlayData.SetActive(false);
		gamePlayData.SetActive(true);
		completeScene.SetActive(false);
		if(failScene !=null)
			failScene.SetActive(false);
		
		if(GameObject.Find("bomb(Clone)"))
			Destroy(GameObject.Find("bomb(Clone)"));
		
		
		
		Shooter.instance.RestartLevel();
		LevelSelection.instance.destroyLevel(LevelSelection.instance.selectedLevel);
		LevelSelection.instance.loadLevel(LevelSelection.instance.selectedLevel);
		
		r++;
		if (r%2 == 0) {
			PlayerPrefs.SetInt ("showAd", PlayerPrefs.GetInt ("showAd") + 1);
			PlayerPrefs.Save ();
		}
		
		var eventName = "On Game Play Restart Button";
		
		var dictionary = new Dictionary<string, object> ();
		dictionary.Add ("Play Restart CATEGORY", null);
		dictionary.Add ("Play Restart", LevelSelection.instance.selectedLevel);
		
		Answers.LogCustom (eventName, dictionary);
	}
	
	public void displayLevelComplete(){
		SoundManager.instance.playCompleteSound();
		txtBombBonus.text = string.Empty + ScoreManager.instance.totalBombs +" X 1000";
		txtTotalScore.text = string.Empty + (ScoreManager.instance.score + (ScoreManager.instance.totalBombs *1000));
		txtKilled.text = string.Empty + (ScoreManager.instance.score /100);
		LevelSelection.instance.destroyLevel(LevelSelection.instance.selectedLevel);
		gamePlayData.SetActive(false);
		completeScene.SetActive(true);
		
		if(PlayerPrefs.GetInt("LevelPlayed") < LevelSelection.instance.selectedLevel)
		{
			PlayerPrefs.SetInt("LevelPlayed",LevelSelection.instance.selectedLevel);
			PlayerPrefs.Save();
		}
		
		if (LevelSelection.instance.selectedLevel == 36) {
			nextButton.gameObject.SetActive(false);
			
			menuButton.transform.localPosition = new Vector3 (-0.23f, -3.5f, 0);
			menuButton.transform.localScale = new Vector3 (1.2f, 1.2f, 0);
			
			
			
			var eventName = "Display Level Complete";
			
			var dictionary = new Dictionary<string, object> ();
			dictionary.Add ("Level Complete CATEGORY", null);
			dictionary.Add ("Level Complete", LevelSelection.instance.selectedLevel);
			
			Answers.LogCustom (eventName, dictionary);
			
			
		} else {
			nextButton.gameObject.SetActive(true);
			menuButton.transform.localPosition = menuButtonPosition;
			menuButton.transform.localScale = menuButtonScale;
		}
		
		s++;
		PlayerPrefs.SetInt("showAd",PlayerPrefs.GetInt("showAd") + 1);
		PlayerPrefs.Save();
	}
	
	public void displayLevelFail()
	{
		
		txtFailKilled.text = string.Empty + (ScoreManager.instance.score /100);
		SoundManager.instance.playLevelFailBGSound();
		
		LevelSelection.instance.destroyLevel(LevelSelection.instance.selectedLevel);
		gamePlayData.SetActive(false);
		failScene.SetActive(true);
		
		if (LevelSelection.instance.selectedLevel == 36) {
			nextButton.gameObject.SetActive(false);

			menuButton.transform.localPosition = new Vector3 (-0.23f, -3.5f, 0);
			menuButton.transform.localScale = new Vector3 (1.2f, 1.2f, 0);
		}

		s++;

		
		PlayerPrefs.SetInt("showAd",PlayerPrefs.GetInt("showAd") + 1);
		PlayerPrefs.Save();
		
		
		
		
		var eventName = "DisplayLevelFail";
		
		var dictionary = new Dictionary<string, object> ();
		dictionary.Add ("DisplayLevelFail CATEGORY", null);
		dictionary.Add ("Faild Level", LevelSelection.instance.selectedLevel);
		
		Answers.LogCustom (eventName, dictionary);
		
	}
	
	public void onLevelSelectionNextButtonClicked(){
		SoundManager.instance.playButtonClickedSound();
		n++;
		if (n == 1) {
			print(n);
			LSNextButton.SetActive(true);
			LSPrevButton.SetActive(true);
			LSPartOne.SetActive(false);
			LSPartTwo.SetActive(true);
			LSPartTre.SetActive(false);
		} else if (n == 2) {
			print(n);
			LSNextButton.SetActive(false);
			LSPrevButton.SetActive(true);
			LSPartOne.SetActive(false);
			LSPartTwo.SetActive(false);
			LSPartTre.SetActive(true);
		}
	}
	
	public void onLevelSelectionPreviousButtonClicked(){
		
		SoundManager.instance.playButtonClickedSound();
		n--;
		print(n);
		if (n == 0) {
			LSNextButton.SetActive(true);
			LSPrevButton.SetActive(false);
			LSPartOne.SetActive(true);
			LSPartTwo.SetActive(false);
			LSPartTre.SetActive(false);
		} else if (n == 1) {
			LSNextButton.SetActive(true);
			LSPrevButton.SetActive(true);
			LSPartOne.SetActive(false);
			LSPartTwo.SetActive(true);
			LSPartTre.SetActive(false);
		}
	}
	
	public void OnLevelNextButtonClicked(){
		SoundManager.instance.playButtonClickedSound();
		if(LevelSelection.instance.selectedLevel == 36)
			return;
		SoundManager.instance.playGameBGSound();
		LevelSelection.instance.selectedLevel++;
		completeScene.SetActive(false);
		failScene.SetActive(false);
		gamePlayData.SetActive(true);
		setLevelUnlocked();
		LevelSelection.instance.loadLevel(LevelSelection.instance.selectedLevel);
		
		
	}
	public void OnLevelMenuButtonClicked(){
		SoundManager.instance.isRestart = true;
		SoundManager.instance.playButtonClickedSound();
		SoundManager.instance.playmainMenuBGSound();
		LevelSelection.instance.selectedLevel ++;
		if(Shooter.instance.isComplete)
		{
			setLevelUnlocked();
		}
		completeScene.SetActive(false);
		failScene.SetActive(false);
		levelSelectionScene.SetActive(true);
		
	}
	public void OnLevelRestartButtonClicked(){
		SoundManager.instance.isRestart = true;
		SoundManager.instance.playButtonClickedSound();
		SoundManager.instance.playGameBGSound();
		completeScene.SetActive(false);
		failScene.SetActive(false);
		gamePlayData.SetActive(true);
		LevelSelection.instance.loadLevel(LevelSelection.instance.selectedLevel);
	}
	
	private void setLevelUnlocked(){
		if (PlayerPrefs.GetInt("LEVEL_PLAYED") <= LevelSelection.instance.selectedLevel && LevelSelection.instance.selectedLevel <= 36) {
			PlayerPrefs.SetInt("LEVEL_PLAYED", LevelSelection.instance.selectedLevel);
		}
	}
	
	public void OnSoundButtonClicked()
	{
		SoundManager.instance.SetSound (soundButton.IsOn);
	}
}
