using UnityEngine;

public class Shooter : MonoBehaviour {

	public static Shooter instance;
	public GameObject bomb;
	public bool isComplete;
	// Kills that a level needs. LevelSelection sets 2 for level 20; RestartLevel puts the scene's value back.
	public int totalEnemies;
	private int sceneTotalEnemies;
	private RaycastHit hit;

	void Awake() {
		sceneTotalEnemies = totalEnemies;
	}

	void OnEnable() {
		instance = this;
		RestartLevel();
	}

	public void RestartLevel() {
		isComplete = false;
		totalEnemies = sceneTotalEnemies;
	}

	// Each tap on a collider spends a bomb there. An enemy hit is destroyed and scores 100.
	void Update() {
		if (!Input.GetMouseButtonUp(0) || !Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit))
			return;
		ScoreManager.instance.totalBombs--;
		Instantiate(bomb, hit.point, Quaternion.identity);
		if (hit.transform.CompareTag("Enemy")) {
			Destroy(hit.transform.gameObject);
			ScoreManager.instance.score += 100;
		}
		ScoreManager.instance.DisplayScore();

		if (ScoreManager.instance.score / 100 >= totalEnemies) {
			isComplete = true;
			GameManager.instance.displayLevelComplete();
		} else if (ScoreManager.instance.totalBombs <= 0) {
			GameManager.instance.displayLevelFail();
		}
	}
}
