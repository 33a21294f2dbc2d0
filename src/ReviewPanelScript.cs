/*
 * Switches the level-complete screen between its normal buttons and a review prompt.
 * ActiveReviewPanel shows SendReview, hides replay, next, stars and the level_complete group, and
 * points the googleReviewMainButton's click message at DeactivatateReviewButtonsFromDialogueBox,
 * which undoes each step and points the click back, so that one button toggles the two states.
 * Every object is found by its scene path.
 */
using UnityEngine;

public class ReviewPanelScript : MonoBehaviour {

		GameObject BackButton = null,RetryButton = null, NextLevelButton = null,stars = null, reviewStar1,reviewStar2,reviewStar3,reviewStar4,reviewStar5,SendReviewButton = null,dialogueBG,toggleReview;

		float yOfScore_Box,yOfGoogleRiviewMainButton;

		GameObject level_complete,menu,next,replay,googleReviewMainButton;

		void Awake()
		{
				// GameObject.Find only returns active objects, so SendReview has to be found here
				// before it is hidden; later calls reuse this reference.
				SendReviewButton = GameObject.Find("SendReview");
				if(SendReviewButton != null)
						SendReviewButton.SetActive (false);
		}

		void Start()
		{
			level_complete = GameObject.Find("GameManager/LevelComplete/level_complete");
			menu = GameObject.Find("GameManager/LevelComplete/menu");
			next = GameObject.Find("GameManager/LevelComplete/next");
			replay = GameObject.Find("GameManager/LevelComplete/replay");
			googleReviewMainButton = GameObject.Find("GameManager/LevelComplete/googleReviewMainButton");
		}

		private void mainReviewButtonToggle(){

		}

		public void DeactivatateReviewButtons()
		{
				// stars stays null, and both toggles skip it, until this lookup finds the effect
				// object.
				if(GameObject.Find("UIParent/LevelCompletePanel/Stars/LevelCompleteStarFilled2/CFX4 Secret Place Loop 1") != null)
				stars = GameObject.Find("UIParent/LevelCompletePanel/Stars/LevelCompleteStarFilled2/CFX4 Secret Place Loop 1");
		}

		public void DeactivatateReviewButtonsFromDialogueBox()
		{
				if(SendReviewButton != null)
						SendReviewButton.SetActive (false);

				if(RetryButton != null)
						RetryButton.SetActive (true);

				if(NextLevelButton != null)
					NextLevelButton.SetActive (true);

				if(stars != null)
					stars.SetActive (true);

				if(googleReviewMainButton != null)
				googleReviewMainButton.GetComponent<tk2dUIItem> ().SendMessageOnClickMethodName = "ActiveReviewPanel";

				// These five objects are used without null checks, so the paths searched in Start
				// must all resolve before either toggle runs.
				level_complete.SetActive(true);
				menu.SetActive(true);
				next.SetActive(true);
				replay.SetActive(true);
				googleReviewMainButton.SetActive(true);
		}

		public void ActiveReviewPanel()
		{
				//Dertctivating Others
				SendReviewButton.SetActive (true);
				// These are found while still visible; once hidden, Find can no longer return
				// them, so the fields keep them for the restore path.
				RetryButton = GameObject.Find("ReplayBtn");

				NextLevelButton = GameObject.Find("NextBtn");

				if(RetryButton != null)
				RetryButton.SetActive (false);

				if(NextLevelButton != null)
				NextLevelButton.SetActive (false);

				if(stars != null)
				stars.SetActive (false);

				if(googleReviewMainButton != null)
				googleReviewMainButton.GetComponent<tk2dUIItem> ().SendMessageOnClickMethodName = "DeactivatateReviewButtonsFromDialogueBox";

				level_complete.SetActive(false);
				menu.SetActive(false);
				next.SetActive(false);
				replay.SetActive(false);
				googleReviewMainButton.SetActive(false);
		}

	public void reactiveReviewDialogue()
	{
		if(SendReviewButton != null)
					SendReviewButton.SetActive (true);


	}

}
