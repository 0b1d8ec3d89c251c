/*
 * On-screen steering wheel driven by touch. A touch that begins inside tapZone claims that finger
 * and moves the base, knob and wheel to the touch point. Each frame after that, the finger's
 * angular motion around the wheel centre is turned into a clamped steering angle. On lift
 * everything snaps back to its corner, and the angle eases toward zero. Every Update publishes the
 * angle through WheelMovedEvent. Units come from the parent's orthographic camera.
 */
using UnityEngine;

public class WheelJoystick : MonoBehaviour {

    public bool remoteTesting;
    public enum PlacementSnap
    {
        leftTop,
        leftBottom,
        rightTop,
        rightBottom
    }

    /// <summary>
    /// ±540 degrees, one and a half turns each way.
    /// </summary>
    public float maxMinAngle = 30.0f*18;

    public delegate void WheelMoveEventHandler(float turnAngle);
    public delegate void FingerLiftedEventHandler();
    public delegate void FingerTouchedEventHandler();

    public event WheelMoveEventHandler WheelMovedEvent;
    public event FingerLiftedEventHandler FingerLiftedEvent;
    public event FingerTouchedEventHandler FingerTouchedEvent;

    public PlacementSnap placementSnap = PlacementSnap.leftBottom;
    public Rect tapZone;
    public float wheelMoveSmoothness = 1f;

    public Camera CurrentCamera { get; set; }

    private float currWheelAngle = 0;
    private float angleNew;
    private float angleOld;
    private float currentTouchAngleZero;

    private bool isSteering = false;

    private int myFingerId = -1;
    private float distanceToCamera = 0.5f;

    private GameObject joystickBase;
    private GameObject joystick;
    private GameObject wheel;

    private float wheelRadius;
    private float joystickBaseRadius;
    private float frustumHeight;
    private float frustumWidth;

    private Vector3 invokeTouchPosition;
    private Vector3 joystickRelativePosition;
    private Vector3 screenPointInUnits;
    private Vector3 relativeExtentSummand;

    private bool isTweaking;

    private delegate void InputHandler();

    private InputHandler CurrentInputHandler;

    private float halfScreenHeight;
    private float halfScreenWidth;
    private float screenHeight;
    private float screenWidth;

    private Vector3 snapPosition;
    private Vector3 cleanPosition;

    private Transform joystickBaseTransform;
    private Transform joystickTransform;
    private Transform transformCache;



    private void Awake()
    {
        // The parent must carry the camera; its orthographic size and aspect set every unit used
        // below.
        CurrentCamera = transform.parent.camera;
        //Maintaining variables
        transformCache = transform;
        joystickBase = transformCache.FindChild("Base").gameObject;
        joystickBaseTransform = joystickBase.transform;
        joystick = transform.FindChild("Joystick").gameObject;
        joystickTransform = joystick.transform;
        wheel = transform.FindChild("Wheel").gameObject;
        //Updating on-screen position
        InitialCalculations();

        CurrentInputHandler = TouchInputHandler;
        if (remoteTesting)
        {
            CurrentInputHandler = TouchInputHandler;
        }
    }

    void Update()
    {
        CurrentInputHandler();
        // TurnWheel runs every frame, so the angle is published even when no finger is down.
        TurnWheel();
    }

    void TurnWheel()
    {

        if (!isSteering)
        {
            // A released wheel eases back, covering deltaTime×smoothness of the remaining angle
            // per frame; e.g. 100° at 60 fps with smoothness 1 becomes about 98.3°.
            currWheelAngle = Mathf.Lerp(currWheelAngle, 0, Time.deltaTime * wheelMoveSmoothness);
        }
       
        wheel.transform.rotation = Quaternion.Euler(0, 0, currWheelAngle);
        if (WheelMovedEvent != null)
            WheelMovedEvent(currWheelAngle);
    }

    private void TouchInputHandler()
    {

        Debug.Log(myFingerId);
        int tCount = Input.touchCount;
        if (!isTweaking)
        {
            if (myFingerId == -1)
            {
                for (int i = 0; i < tCount; i++)
                {
                    Touch t = Input.GetTouch(i);
                    // Only a touch in its Began phase that lands in tapZone can claim the
                    // joystick; once a finger is claimed, other touches are ignored.
                    if (t.phase == TouchPhase.Began && myFingerId == -1 && TouchOccured(t.position))
                    {
                        myFingerId = t.fingerId;

                        if (FingerTouchedEvent != null)
                            FingerTouchedEvent();
                    }
                }
            }
        }
        else
        {
            bool isLifted = false;
            for (int i = 0; i < tCount; i++)
            {
                Touch t = Input.GetTouch(i);
                if (myFingerId == t.fingerId && (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled))
                {
                    ResetJoystickPosition();
                    isLifted = true;

                    if (FingerLiftedEvent != null)
                        FingerLiftedEvent();
                }
            }
            if (!isLifted)
            {
                if (myFingerId != -1)
                {
                    Debug.Log(myFingerId);
                    // The finger's index among current touches is looked up each frame, since
                    // indices can change as other fingers touch or lift, while fingerId stays
                    // stable.
                    TweakJoystick(Input.GetTouch(FindMyFingerId()).position);
                }
            }
        }
    }

    private void InitialCalculations()
    {
        // orthographicSize is half the view height in world units, and the width follows from the
        // aspect ratio.
        halfScreenHeight = CurrentCamera.orthographicSize;
        halfScreenWidth = halfScreenHeight * CurrentCamera.aspect;

        screenHeight = halfScreenHeight * 2;
        screenWidth = halfScreenWidth * 2;

        snapPosition = new Vector3();
        // The bottom-left corner of the view. While a touch is active, the root sits here, so
        // child local positions line up with the units from ScreenPointToRelativeFrustumPoint.
        cleanPosition = new Vector3(-halfScreenWidth, -halfScreenHeight);

        // Each case centres the joystick in its corner, shifted by tapZone.x and y, then moves
        // tapZone to that corner in bottom-left-origin units. E.g. half height 5, aspect 1.6,
        // rightBottom and width 4 put the zone at x 12 to 16.
        switch (placementSnap)
        {
            case PlacementSnap.leftBottom:
                snapPosition.x = -halfScreenWidth + tapZone.width / 2 - tapZone.x;
                snapPosition.y = -halfScreenHeight + tapZone.height / 2 - tapZone.y;

                tapZone.x = 0;
                tapZone.y = 0;
                break;
            case PlacementSnap.leftTop:
                snapPosition.x = -halfScreenWidth + tapZone.width / 2 - tapZone.x;
                snapPosition.y = halfScreenHeight - tapZone.height / 2 - tapZone.y;

                tapZone.x = 0;
                tapZone.y = screenHeight - tapZone.height;
                break;
            case PlacementSnap.rightBottom:
                snapPosition.x = halfScreenWidth - tapZone.width / 2 - tapZone.x;
                snapPosition.y = -halfScreenHeight + tapZone.height / 2 - tapZone.y;

                tapZone.x = screenWidth - tapZone.width;
                tapZone.y = 0;
                break;
            case PlacementSnap.rightTop:
                snapPosition.x = halfScreenWidth - tapZone.width / 2 - tapZone.x;
                snapPosition.y = halfScreenHeight - tapZone.height / 2 - tapZone.y;

                tapZone.x = screenWidth - tapZone.width;
                tapZone.y = screenHeight - tapZone.height;
                break;
        }

        //Updating and adding new position value
        transformCache.localPosition = snapPosition;

        //Initial local variable calculation
        SpriteRenderer baseSprite = joystickBase.renderer as SpriteRenderer;
        // extents.x is half the sprite's width; it limits how far the knob can leave the base
        // centre.
        joystickBaseRadius = baseSprite.bounds.extents.x;
        SpriteRenderer wheelSprite = wheel.renderer as SpriteRenderer;
        // Without a wheel sprite, wheelRadius stays 0 and the wheel is centred on the touch point.
        if(wheelSprite != null)
        {
            wheelRadius = wheelSprite.bounds.extents.x;
        }
    }

    private bool TouchOccured(Vector3 touchPosition)
    {
        //First we need to trancform screen position to relative frustum's position
        ScreenPointToRelativeFrustumPoint(touchPosition);

        if (tapZone.Contains(screenPointInUnits))
        {
            isTweaking = true;

            //Tweaking values
            invokeTouchPosition = screenPointInUnits;

            // The resting position in bottom-left-origin units, taken before the root is moved to
            // cleanPosition.
            Vector3 currRelativePos = transformCache.localPosition - cleanPosition;

            transformCache.localPosition = cleanPosition;
            joystickBaseTransform.localPosition = invokeTouchPosition;
            // The wheel centre is placed wheelRadius away from the touch, toward the resting
            // position, so the finger starts on the wheel's rim.
            wheel.transform.localPosition = invokeTouchPosition - wheelRadius * (invokeTouchPosition - currRelativePos).normalized;
            joystickTransform.localPosition = invokeTouchPosition;
            return true;
        }

        return false;
    }

    private void TweakJoystick(Vector3 desiredPosition)
    {

        ScreenPointToRelativeFrustumPoint(desiredPosition);

        Vector3 normalized = screenPointInUnits - wheel.transform.localPosition;
        Vector3 direction = normalized.normalized;
      
        // Atan of y over x yields -90 to 90 degrees, so crossing the vertical through the wheel
        // centre jumps by nearly 180.
        float angle = Mathf.Atan(direction.y / direction.x)*180/Mathf.PI;
        if (!isSteering)
        {
            // On the first tweak after a touch, old and new both start at the current angle, so
            // the wheel doesn't jump.
            currentTouchAngleZero = angle;
            isSteering = true;
            angleNew = angle;
            angleOld = angle;
        }
        

        angleOld = angleNew;
        angleNew = angle;

        float an = angleNew - angleOld;
        // Such jumps, e.g. 85 to -85, exceed 90 and are dropped instead of spinning the wheel.
        if (Mathf.Abs(an) > 90)
        {
            an = 0;
        }
        // The angle accumulates across frames, so repeated circling around the centre adds up
        // until the ±maxMinAngle clamp.
        currWheelAngle += an;
        currWheelAngle = Mathf.Clamp(currWheelAngle, -maxMinAngle, maxMinAngle);

        Debug.Log("Wheel angle = " + currWheelAngle);

        // The knob is placed from the base centre, where the touch began.
        normalized = screenPointInUnits - invokeTouchPosition;
        //Magnitude. We will use sqrMagnitude as it is faster and sufficient enough for our purpose
        if (normalized.sqrMagnitude <= joystickBaseRadius * joystickBaseRadius)
        {
            // Inside the base radius the knob follows the finger exactly; outside, it is pinned to
            // the rim in the finger's direction.
            joystickTransform.localPosition = screenPointInUnits;
            normalized /= joystickBaseRadius;
        }
        else
        {
            normalized.Normalize();
            joystickTransform.localPosition = invokeTouchPosition + normalized * joystickBaseRadius;
        }
      
    }

    private void ResetJoystickPosition()
    {

        // Clearing isTweaking, the finger id and isSteering lets the next Began touch claim the
        // joystick and restart angle tracking.
        isTweaking = false;

        transformCache.localPosition = snapPosition;
        wheel.transform.localPosition = Vector3.zero;
        joystickBaseTransform.localPosition = Vector3.zero;
        joystickTransform.localPosition = Vector3.zero;

        myFingerId = -1;

        isSteering = false;
    }

    private void ScreenPointToRelativeFrustumPoint(Vector3 point)
    {
        // Pixels become screen fractions, then view units with the origin at bottom-left; e.g. x
        // 800 on a 1600-pixel screen with screenWidth 16 gives 8.
        float relativeX = point.x / Screen.width;
        float relativeY = point.y / Screen.height;

        screenPointInUnits.x = relativeX * screenWidth;
        screenPointInUnits.y = relativeY * screenHeight;
        screenPointInUnits.z = 0;
    }

    private int FindMyFingerId()
    {
        int tCount = Input.touchCount;
        for (int i = 0; i < tCount; i++)
            if (Input.GetTouch(i).fingerId == myFingerId)
                return i;

        return -1;
    }
    void OnDrawGizmos()
    {

        Gizmos.color = Color.red;
        // tapZone's x and y are used as the cube's centre offset from this object, not as its
        // corner.
        Vector3 middle = new Vector3(transform.position.x + tapZone.x,
                                       transform.position.y + tapZone.y, transform.position.z);
        Gizmos.DrawWireCube(middle, new Vector3(tapZone.width, tapZone.height));
    }
}
