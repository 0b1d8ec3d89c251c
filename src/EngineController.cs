/*
 * Engine and gearbox that drive the throttle wheels. On each physics step it derives a normalized
 * rpm from the first wheel and the current gear, shifts automatically around 0.4 and 0.7, and sets
 * engine pitch and smoke. It then splits torque across the wheels. Throttle and reverse are set
 * from outside, and GearUp and GearDown shift manually.
 */
using UnityEngine;

public class EngineController : MonoBehaviour
{
	public bool GUIenabled;
    public float maxTorque;
    public float reverseGearRatio = 2.5f;
    public float maxRpm;
    public AnimationCurve engineTorqueCurve;
    public AnimationCurve gearBox;
    public WheelCollider[] throttleWheels;
    private WheelCollider mainWheel; //центральное колесо, по которому будет считаться rpm
    public AudioSource engineSource;
    public GameObject smoke;

    public bool isAutomaticGearBox = true;

    private bool reverse;
    private int currentGear;
    private float currentRpmValue;
    private float throttle;
    private float torque;
    private float torqueCoef = 1;
    private float gearCoef = 5;
    
    void Start()
	{
		if(throttleWheels.Length<1)
		{
			throw new System.Exception("Set throttle wheels");
		}
        mainWheel = throttleWheels[0];
        
    }

    public float CalcRPMValue()
    {
        // Wheel rpm times the gear ratio (or -reverseGearRatio in reverse) times gearCoef, over
        // maxRpm, negated; e.g. rpm -100, ratio 2 and maxRpm 1000 give 100*2*5/1000 = 1.0.
        return -(mainWheel.rpm * (reverse?-1 * reverseGearRatio : 1f * gearBox.keys[currentGear].value) * gearCoef) / maxRpm;
    }

	void FixedUpdate()
	{
        currentRpmValue = CalcRPMValue();

        // At most one gear step per physics tick; rpm is recomputed so that pitch and torque use
        // the new gear.
        if (currentRpmValue>0.7f && currentGear < gearBox.length-1 && isAutomaticGearBox)
        {
            currentGear++;
            currentRpmValue = CalcRPMValue();
        } else if (currentRpmValue < 0.4f && currentGear > 0 && isAutomaticGearBox)
        {
            currentGear--;
            currentRpmValue = CalcRPMValue();
        }
        
        if (engineSource != null)
        {
            // E.g. rpm 0.5 with full throttle gives 0.5*0.8 + 0.2 + 0.2 = 0.6; the pitch is
            // floored at 0.2 just below.
            engineSource.pitch = currentRpmValue * 0.8f + 0.2f + throttle*0.2f;
        }

        if (engineSource != null && engineSource.pitch < 0.2f)
        {
            engineSource.pitch = 0.2f;
        }

        if (smoke != null) {
			smoke.SetActive(throttle>0.5f);
		}


        // Total torque is divided by the wheel count so each wheel gets an equal share; its sign
        // is flipped when applied.
        torque = throttle * maxTorque * engineTorqueCurve.Evaluate(currentRpmValue) * torqueCoef * 
            (reverse?-1 * reverseGearRatio : 1f * gearBox.keys[currentGear].value) * (1.0f / throttleWheels.Length);
        foreach (WheelCollider wheel in throttleWheels)
	    {
            wheel.motorTorque = -torque;
	    }
	
	}

    public void setThrottle(float throttle)
    {
        this.throttle = throttle;
    }

    public void setReverse(bool isReverse)
    {
        this.reverse = isReverse;
    }

    void OnGUI()
	{
		if (GUIenabled) {

			GUI.color=Color.blue;
			GUI.Box(new Rect(48,10,500,30), "Engine rpm = "+mainWheel.rpm+"");
			GUI.Box(new Rect(48,48,500,30), "Gear ratio = "+(reverse?-1 * reverseGearRatio:1f*gearBox.keys[currentGear].value));
			
			GUI.color=Color.red;
			GUI.Box(new Rect(48,125,500,30), "Gear = "+(currentGear+1)+"");
			GUI.Box(new Rect(48,85,500,30), "Torque = "+torque+"");
		}
	}

    /// <summary>
    /// In reverse, the first GearUp only leaves reverse and returns 0, without changing
    /// currentGear.
    /// </summary>
    public int GearUp()
    {
        if (reverse)
        {
            reverse = !reverse;
            return 0;
        }
        if (currentGear < gearBox.length - 1)
        {
            currentGear++;
        }
        return currentGear;
    }

    public int GearDown()
    {
        // From the lowest gear, GearDown engages reverse and returns -1.
        if (currentGear > 0)
        {
            currentGear--;
        }
        else
        {
            reverse = true;
            return -1;
        }
        return currentGear;
    }

}
