/*
 * Turns joystick input into player driving commands each physics step: x steers, and y brakes when
 * its sign matches the main wheel's rpm, otherwise it throttles. Reverse is set whenever y is
 * negative, and lifting the finger zeroes the stored direction.
 */
using UnityEngine;

public class JoystickControlAdapter : MonoBehaviour {

	public PlayerController player;
	public WheelCollider mainWheel;
	public CNJoystick movementJoystick;
	
	private bool reverse = false;

	void Start () {
		if (movementJoystick != null) {
			movementJoystick.JoystickMovedEvent += new JoystickMoveEventHandler(JoystickMove);
			movementJoystick.FingerLiftedEvent += new FingerLiftedEventHandler(wheelDrop);
		}
	}

	Vector3 currDir;
	void FixedUpdate () {
		player.SetWheelMove (currDir.x);
		if ((mainWheel.rpm < 0 && currDir.y < 0) || (mainWheel.rpm > 0 && currDir.y > 0)) {
			player.SetBreak (Mathf.Abs (currDir.y));
		} else {
			player.SetBreak (0);
			player.SetThrottle (Mathf.Abs (currDir.y));	
		}
		player.SetReverse (currDir.y < 0);
	}

	private void JoystickMove(Vector3 dir) {
		currDir = dir;
	}
	
	private void wheelDrop(){
		currDir = Vector3.zero;
	}
}
