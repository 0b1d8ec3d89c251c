/*
 * Drives the end-of-race popup. Start wires the menu, resume and replay buttons to scene loads and
 * puts the popup on the "popup" sorting layer. showStars sets how many stars to reveal, clamped to
 * 0..3, or hides all stars when the race was not completed. Update reveals one filled star with
 * its effect per second, then freezes the game by setting timeScale to 0 once none remain.
 * OnDestroy clears the pause flag.
 */
using UnityEngine;

public class MFinish : MonoBehaviour {

	public tk2dTextMesh label;
	public GameObject back;
	public MButton menuBtn;
	public MButton resumeBtn;
	public MButton replayBtn;
	public GameObject[] stars;
	public GameObject[] starsFill;

	private int countStar;
	private int setStarNumber;
	private float timer;

	void Start () {
		menuBtn.onClick = (MButton target) => {
			Application.LoadLevel("Menu");
		};
		resumeBtn.onDown = (MButton target) => {
		};
		resumeBtn.onClick = (MButton target) => {
			MApplication.instance.pause = false;
			Application.LoadLevel("Levels");
		};
		replayBtn.onDown = (MButton target) => {
		};
		replayBtn.onClick = (MButton target) => {
			Application.LoadLevel("Game");
		};

		back.renderer.sortingLayerName = "popup";
		menuBtn.renderer.sortingLayerName = "popup";
		resumeBtn.renderer.sortingLayerName = "popup";
		replayBtn.renderer.sortingLayerName = "popup";

		MSprite backSprite = back.GetComponent(typeof(MSprite)) as MSprite;
		backSprite.scaleX = backSprite.scaleY = 1f;
		backSprite.alpha = 0.5f;
	}

	public void showStars(int count, bool complete) {
		if (complete) {
			// timeScale is reset to 1 because the timer in Update sums the scaled deltaTime, which
			// stays 0 while time is frozen.
			Time.timeScale = 1f;
			Debug.Log ("aa");
			countStar = count;
			if (countStar > 3) {
				countStar = 3;
			}
			if (countStar < 0) {
				countStar = 0;
			}
		} else {
			foreach (GameObject star in stars) {
				star.SetActive(false);
			}
		}
	}

	void Update () {
		timer += Time.deltaTime;
		if (timer >= 1f) {
			if (countStar > 0) {
				timer = 0f;
				Debug.Log ("Count stars left: " + countStar);
				countStar--;
				if (starsFill[setStarNumber] != null) {
					starsFill[setStarNumber].SetActive(true);
				}
				stars[setStarNumber].transform.GetChild(0).GetComponent<CFX_MyScript>().play();
				setStarNumber++;
			} else {
				Time.timeScale = 0f;
			}
		}
	}

	void OnDestroy () {
		MApplication.instance.pause = false;
	}
}
