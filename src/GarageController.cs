using UnityEngine;

/// <summary>
/// Garage scene: the back button returns to level selection.
/// </summary>
public class GarageController : MScene {
	
	// Use this for initialization
	void Start () {
		MButton buttonBack = getButton ("BackBtn");
		buttonBack.onClick = (MButton target) => {
			Application.LoadLevel("Levels"); 
		};
	}
	
	// Update is called once per frame
	void Update () {
		// Space takes a screenshot.
		if (Input.GetKeyDown (KeyCode.Space)) {
			Game.screenShoote();
		}
	}
	
}
