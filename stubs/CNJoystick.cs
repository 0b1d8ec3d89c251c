// Replaces CN Controls' joystick: a touch that begins grabs it (one finger); while that finger is
// held, each frame tells the offset from where it began over the drag radius, at most length 1;
// lifting the finger tells that too.
using UnityEngine;

public delegate void JoystickMoveEventHandler(Vector3 relativeVector);
public delegate void FingerLiftedEventHandler();

public class CNJoystick : MonoBehaviour
{
    public float dragRadius = 100f;
    public event JoystickMoveEventHandler JoystickMovedEvent;
    public event FingerLiftedEventHandler FingerLiftedEvent;

    private int myFingerId = -1;
    private Vector3 startPosition;

    void Update()
    {
        for (int i = 0; i < Input.touchCount; i++)
        {
            Touch t = Input.GetTouch(i);
            if (myFingerId == -1 && t.phase == TouchPhase.Began)
            {
                myFingerId = t.fingerId;
                startPosition = t.position;
            }
            if (t.fingerId != myFingerId) continue;
            if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled)
            {
                myFingerId = -1;
                if (FingerLiftedEvent != null) FingerLiftedEvent();
            }
            else if (JoystickMovedEvent != null)
            {
                Vector3 offset = ((Vector3)t.position - startPosition) / dragRadius;
                JoystickMovedEvent(offset.magnitude > 1 ? offset.normalized : offset);
            }
        }
    }
}
