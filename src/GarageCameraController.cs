/*
 * Orbits the camera around CenterPointT on an ellipse in the XZ plane while easing it to face that
 * point. Each frame, Update first runs the touch handler, which may change positionParam. It then
 * eases rotation and position toward the ellipse point at that angle, in degrees, keeping the
 * current height. The touch handler has two states: with no tracked finger it claims the first
 * began touch and records its position, and while tracking it feeds that finger's moves into
 * positionParam until the touch ends.
 */
using UnityEngine;

public class GarageCameraController : MonoBehaviour {
	public Transform CenterPointT;
	public float Smoothness = 1f;
	public float Sensivity = 100f;
	public float EllipsA = 1f;
	public float EllipsB = 2f;
	public float positionParam;
	private int myFingerId = -1;
	public bool remoteTesting = false;

	private delegate void InputHandler();

	private InputHandler CurrentInputHandler;

	// Use this for initialization
	void Start () {
		CurrentInputHandler = TouchInputHandler;
		if (remoteTesting) {
			CurrentInputHandler = TouchInputHandler;
		}
	}

	// Update is called once per frame
	void Update () {
		CurrentInputHandler ();
		// The lerp factor is Smoothness * deltaTime, so at Smoothness 1 and 60 fps each frame
		// closes about 1/60 of the remaining gap, easing out instead of snapping.
		transform.rotation = Quaternion.Lerp (transform.rotation, Quaternion.LookRotation (CenterPointT.position - transform.position), Smoothness * Time.deltaTime);
		Vector3 newPosition = new Vector3 ();
		// With positionParam 90, EllipsA 1 and EllipsB 2, the target is the centre plus (0, y, 2).
		newPosition.x = EllipsA * Mathf.Cos(positionParam * Mathf.PI / 180) + CenterPointT.position.x;
		newPosition.z = EllipsB * Mathf.Sin(positionParam * Mathf.PI / 180) + CenterPointT.position.z;
		newPosition.y = transform.position.y;

		transform.position = Vector3.Lerp (transform.position, newPosition, Smoothness * Time.deltaTime);
	}


	Vector3 lastTouchPosition;
	bool isMoving = false;
	private void TouchInputHandler(){
		int i = 0;
		int touchCount = Input.touchCount;

		if (!isMoving) {
			if (myFingerId == -1) {
				for(i = 0; i < touchCount; ++i){
					Touch t = Input.GetTouch(i);
					if(t.phase == TouchPhase.Began && myFingerId == -1) {
						myFingerId = t.fingerId;
						TouchOccured(t.position);
					}
				}
			}
		}else{
			for(i = 0; i < touchCount; ++i){
				Touch t = Input.GetTouch(i);
				if(myFingerId == t.fingerId){
					MoveCamera(t.position);
					if(t.phase == TouchPhase.Ended){
						isMoving = false;
						myFingerId = -1;
					}
				}
			}
		}
	}

	private void TouchOccured(Vector3 touchPosition) {
		lastTouchPosition = touchPosition;
		isMoving = true;
	}
	
	private void MoveCamera(Vector3 newTouch) {
		// Drag is measured as a fraction of screen width: with Sensivity 100, a leftward drag
		// across the whole screen adds 100 degrees, and a rightward drag subtracts them.
		positionParam += Sensivity * ((lastTouchPosition.x - newTouch.x) / Screen.width);
		lastTouchPosition = newTouch;
	}
}
