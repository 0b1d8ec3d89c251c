using UnityEngine;

/// <summary>
/// The race: starts the current level, and ends it once, won at the finish or lost, with the
/// finish popup.
/// </summary>
public class Game : MonoBehaviour {

	public static bool isCompleated;

	public LevelController[] levels;
	public PlayerController player;
	public MFinish finishPopup;
	public int score;

	void Start () {
		isCompleated = false;
		Time.timeScale = 1f;
		// The player's death loses the race.
		player.addDamageEvent (delegate(float amount, float hitPoints) {
			if (hitPoints < 1f) {
				loose ();
			}
		});
		levels [MApplication.instance.currentLevel].InitLevel ();
	}

	public void finishate () {
		showFinish (Mathf.CeilToInt (player.getHPRatio () * 3), true);
	}

	public void loose () {
		showFinish (0, false);
	}

	/// <summary>
	/// An opponent got to the finish first.
	/// </summary>
	public void enemyFinishiated (GameObject enemy) {
		loose ();
	}

	public void addScore (int points, Vector3 position) {
		score += points;
	}

	private void showFinish (int stars, bool complete) {
		if (isCompleated) {
			return;
		}
		isCompleated = true;
		MApplication.instance.pause = true;
		finishPopup.gameObject.SetActive (true);
		finishPopup.showStars (stars, complete);
	}

	/// <summary>
	/// Saves a screenshot under a new name each time.
	/// </summary>
	public static void screenShoote () {
		Application.CaptureScreenshot ("Screenshot" + System.DateTime.Now.Ticks + ".png");
	}
}
