/*
 * Holds the current level's score and bomb count, resets them to 0 and 5 each time it is enabled,
 * and writes them with the selected level into three text meshes.
 */
using UnityEngine;

public class ScoreManager : MonoBehaviour {

    public static ScoreManager instance;
    public tk2dTextMesh txtBomb;
    public tk2dTextMesh txtScore;
    public tk2dTextMesh txtLevel;

    public int score;
    public int totalBombs;

    void OnEnable() {
        instance = this;
        totalBombs = 5;
        score = 0;
        DisplayScore();
    }

	public void DisplayScore () {
        txtBomb.text = string.Empty + totalBombs;
        txtLevel.text = string.Empty + LevelSelection.instance.selectedLevel;
        txtScore.text = string.Empty + score;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
