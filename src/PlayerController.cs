/*
 * Holds the player car's driving inputs and hit points. Adapters call SetWheelMove, SetBreak,
 * SetThrottle and SetReverse. Steering and braking go straight to the wheel colliders, reverse
 * goes to the engine at once, and throttle is stored and passed to the engine every physics step.
 * damage subtracts from hit points and notifies listeners, but is ignored once hit points are
 * below 1.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour, AnimationProccedable, Damagable {

	public static float MAX_HIT_POINTS = 100f;

	public UIWheel uiWheel;
	public MButton throttleButton;
	public MButton breakButton;
	public MButton reverseButton;
	public WheelCollider[] steerWheels;
	public float maxSteerAngle;
	public EngineController engine;
	private float currentThrottle;

	public WheelCollider[] allWheels;
	public float maxBreakTorque;
	public Transform COM;

	private float currentHitPoints;

	private Vector3 attackingCoords;
	private bool reverse = false;

	private DamagableFeature damagableFeature = new DamagableFeature ();

	public void SetThrottle(float value) {
		currentThrottle = value;
	}

	public void SetReverse(bool reverse) {
		this.reverse = reverse;
		engine.setReverse (reverse);
	}

	// Use this for initialization
	void Start () {
		// The COM marker's local offset is multiplied component-wise by the car's local scale: an
		// offset of (0, -0.5, 0) at scale 2 gives (0, -1, 0).
		Vector3 com =	   new Vector3 (COM.localPosition.x * transform.localScale.x,
		                                COM.localPosition.y * transform.localScale.y,
		                                COM.localPosition.z * transform.localScale.z);
		rigidbody.centerOfMass = com;

		currentHitPoints = MAX_HIT_POINTS;
	}
	
	void FixedUpdate () {
		updateTorque (currentThrottle);
	}
	
	public float getHP(){
		return currentHitPoints;
	}
	
	public float getHPRatio(){
		return currentHitPoints/MAX_HIT_POINTS;
	}
	
	public void damage(float amount){
		if (currentHitPoints < 1) {
			return;
		}
		currentHitPoints -= amount;
		damagableFeature.fireEvent (amount, currentHitPoints);
	}

	public void addDamageEvent(DamageEvent damageEvent){
		damagableFeature.addDamageEvent (damageEvent);
	}

	public Vector3 getPosition () {
		return gameObject.transform.position;
	}
	
	public GameObject getPlayerObject () {
		return gameObject;
	}
	
	public void swordAttack () {
	}
	
	public void shoot (Vector3 attackCoords) {
	}
	
	public void doAttack () {
	}
	
	public void doReady () {
	}
	
	public void doDie () {}

	public void SetWheelMove(float steer) {
		foreach (WheelCollider wheel in steerWheels) {
			wheel.steerAngle = steer * maxSteerAngle;
		}
	}

	private void updateTorque (float throttle) {
		engine.setThrottle (throttle);
	}


	public void SetBreak(float breakValue) {
		foreach (WheelCollider wheel in allWheels) {
			// Total brake torque is split evenly: breakValue 1 with maxBreakTorque 400 over four
			// wheels gives 100 on each.
			wheel.brakeTorque = breakValue * maxBreakTorque / allWheels.Length;
		}
	}
}
