/*
 * Connects the on-screen wheel and buttons to the player car and gearbox. The wheel's steer event
 * feeds SetWheelMove. Throttle and brake buttons apply full value on press and zero on release or
 * cancel. The reverse button toggles a local flag and passes it on, and the gear buttons shift the
 * engine and show the resulting gear.
 */
using UnityEngine;

public class WheelControlAdapter : MonoBehaviour {

	public PlayerController player;
	public EngineController engine;
	public UIWheel uiWheel;
	public MButton throttleButton;
	public MButton breakButton; 
	public MButton reverseButton; 
	public MButton GearUpButton;
	public MButton GearDownButton;
	public tk2dTextMesh GearBoxLabel;

	private bool reverse = false;

	void Start () {
		if (uiWheel != null) {
			uiWheel.wheelMovedEvent += new UIWheel.UIWheelSteerAngleUpdate (SetWheelMove);
		}
		if (throttleButton != null) {
			throttleButton.onDown += (MButton target) => {
				player.SetThrottle (1);
			};
			throttleButton.onCancel += (MButton target) => {
				player.SetThrottle (0);
			};
			throttleButton.onClick += (MButton target) => {
				player.SetThrottle (0);
			};
		}
		if (breakButton != null) {
			breakButton.onDown += (MButton target) => {
				player.SetBreak(1);
			};
			breakButton.onCancel += (MButton target) => {
				player.SetBreak(0);
			};
			breakButton.onClick += (MButton target) => {
				player.SetBreak(0);
			};
		}
		if (reverseButton != null) {
			reverseButton.onClick += (MButton target) => {
				reverse = !reverse;
				player.SetReverse(reverse);
			};
		}

		if (GearUpButton != null) {
			GearUpButton.onClick += GearUp;
		}
		if (GearDownButton != null) {
			GearDownButton.onClick += GearDown;
		}
	}

	private void SetWheelMove(float steer) {
		player.SetWheelMove (steer);
	}

	private void UpdateGearBoxLabel(int gear){
		if (GearBoxLabel != null) {
			// The engine's gear -1 shows as R; other gears are zero-based, so gear 0 displays as
			// 1.
			if(gear == -1)
			{
				GearBoxLabel.text = "R";
			}else{
				GearBoxLabel.text = (gear+1) + "";
			}
		}
	} 
	
	private void GearUp(MButton button){
		int gear = engine.GearUp ();
		UpdateGearBoxLabel (gear);
	}
	
	private void GearDown(MButton button){
		int gear = engine.GearDown ();
		UpdateGearBoxLabel (gear);
	}

}
