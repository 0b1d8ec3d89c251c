/*
 * Spins the body from joystick input. Each physics step, the stored inverted joystick direction
 * becomes a torque, with y on negative local X and x on local Z, scaled by force and the body's
 * mass. Lifting the finger zeroes the stored direction, so no torque is added.
 */
using UnityEngine;

public class PlayerSpinController : MonoBehaviour {

	public CNJoystick joystick;
	Vector3 moveTorque;
	public float force = 1;
	
	void Start () {
		if (joystick != null) {
			joystick.JoystickMovedEvent += new JoystickMoveEventHandler(JoystickMove);
			joystick.FingerLiftedEvent += new FingerLiftedEventHandler(wheelDrop);
		}
	}
	
	void FixedUpdate () {
		Vector3 torqueVector = Vector3.zero;
		torqueVector.x = -moveTorque.y;
		torqueVector.z = moveTorque.x;
		torqueVector = gameObject.transform.rotation * torqueVector;
		gameObject.rigidbody.AddTorque (torqueVector * force * gameObject.rigidbody.mass);
	}
	
	private void JoystickMove(Vector3 dir) {
		moveTorque = -dir;
	}
	
	private void wheelDrop(){
		moveTorque = Vector3.zero;
	}
}
