/*
 * Animates the on-screen steering wheel and reports its steering value. The profile's control mode
 * sets the target angle wheelRotation from device tilt, a horizontal joystick slide or a rotating
 * wheel joystick, and lifting the finger returns it to rest. Each physics step rotates the sprite
 * to currWheelState, raises the normalized steer to listeners, and moves currWheelState toward the
 * target by wheelSpeed, snapping within one step. Controls the current mode does not use are
 * hidden.
 */
using UnityEngine;

public class UIWheel : MonoBehaviour {
	public CNJoystick movementJoystick;
	public WheelJoystick WheelJoystick;
	public float wheelSpeed;

	/// <summary>
	/// The wheel sprite's rest angle in degrees; every target is offset from it, and steer is
	/// measured from it.
	/// </summary>
	private static float DEFAULT_DELTA = 15;
	private static float MAX_ROTATION = 180;

	public delegate void UIWheelSteerAngleUpdate(float steerAngle);
	public event UIWheelSteerAngleUpdate wheelMovedEvent;

	private float accX;
	private float accY;

	private float wheelRotation = DEFAULT_DELTA;
	private float currWheelState = DEFAULT_DELTA;

	void Start () {
		if (movementJoystick != null) {
			movementJoystick.JoystickMovedEvent += new JoystickMoveEventHandler(JoystickMove);
			movementJoystick.FingerLiftedEvent += new FingerLiftedEventHandler(wheelDrop);
		}
		HideUseLessControls ();
		if (WheelJoystick != null) {
			WheelJoystick.WheelMovedEvent += new WheelJoystick.WheelMoveEventHandler (WheelJoystickTurn);
		}
		// The tilt at start becomes the zero point, so the device's starting orientation counts as
		// straight.
		accX = Input.acceleration.x;
		accY = Input.acceleration.y;
	}

	private void HideUseLessControls() {
		switch (MApplication.instance.profile.controls) {
		case BaseProfile.Controls.ROTATE:
			gameObject.renderer.enabled = false;
			break;
		case BaseProfile.Controls.ACCELEROMETR:
		case BaseProfile.Controls.SLIDE:
			if (WheelJoystick != null) {
				WheelJoystick.gameObject.SetActive(false);
				WheelJoystick.enabled = false;
			}
			break;

		default:
			break;
		}
	}
	
	void FixedUpdate () {
		// Reapplies hiding whenever the wheel joystick's active state equals the renderer's
		// enabled state.
		if (WheelJoystick != null && WheelJoystick.gameObject.activeSelf == gameObject.renderer.enabled) {
			HideUseLessControls ();
		}
		gameObject.transform.rotation = Quaternion.Euler (new Vector3 (0, 0, currWheelState));
		if (wheelMovedEvent != null) {
			// At rest the steer is 0; a full right slide (x=1) sets the target to -165, giving
			// -(-165-15)/180 = 1.
			wheelMovedEvent.Invoke(-(currWheelState - DEFAULT_DELTA)/MAX_ROTATION);
		}
		if (currWheelState > wheelRotation) {
			currWheelState -= wheelSpeed;
		} else if (currWheelState < wheelRotation) {
			currWheelState += wheelSpeed;
		}
		// Stops oscillation around the target: with target 15, state 17 and speed 5, the state
		// drops to 12, lies within 5 of 15, and snaps to 15.
		if(currWheelState < wheelRotation + wheelSpeed && currWheelState > wheelRotation - wheelSpeed) {
			currWheelState = wheelRotation;
		}
	}

	void Update () {
		if (MApplication.instance.profile.controls == BaseProfile.Controls.ACCELEROMETR) {
			float upDown; float rightLeft;
			acceleratorInputsLimited(out upDown, out rightLeft);
			// Cubing keeps small tilts gentle, while the 0.45 clamp maps to 0.45³ × 10.97 ≈ 1, a
			// full turn.
			rightLeft = rightLeft * rightLeft * rightLeft * 10.97f;
			
			wheelRotation = -MAX_ROTATION * rightLeft + DEFAULT_DELTA;
		}
	}

	private void JoystickMove(Vector3 dir) {
		if (MApplication.instance.profile.controls == BaseProfile.Controls.SLIDE) {
			wheelRotation = -MAX_ROTATION * dir.x + DEFAULT_DELTA;
		}
	}
	
	void WheelJoystickTurn(float angle){
		if (MApplication.instance.profile.controls == BaseProfile.Controls.ROTATE) {
			float x = -angle/WheelJoystick.maxMinAngle;
			wheelRotation = -MAX_ROTATION * x + DEFAULT_DELTA;
		}
	}

	private void wheelDrop(){
		wheelRotation = DEFAULT_DELTA;
	}
	
	private void acceleratorInputsLimited(out float upDown, out float rightLeft){
		rightLeft = Input.acceleration.x - accX;
		upDown = Input.acceleration.y - accY;
		
		if(Mathf.Abs(upDown) < 0.005f){
			upDown = 0;
		}
		if(Mathf.Abs(rightLeft) < 0.005f){
			rightLeft = 0;
		}
		
		if(Mathf.Abs(upDown) > 0.45f){ // Set limits because user can't tilt mobile device at 360 degree angle
			upDown = 0.45f * Mathf.Sign(upDown);
		}
		if(Mathf.Abs(rightLeft) > 0.45f){
			rightLeft = 0.45f * Mathf.Sign(rightLeft);
		}
	}
}
