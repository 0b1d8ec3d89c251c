/*
 * Eases a gauge needle toward an angle taken from wheel speed, or from normalized engine rpm when
 * an engine is set. It adds ±3 degrees of random jitter.
 */
using UnityEngine;

public class VelocityMeter : MonoBehaviour {

    public GameObject meterArrow;
    public float maxAngle;
    public float minAngle;
    public float ValuePerDegree;
    public float smooth = 1f;

    public WheelCollider wheel;
    public EngineController engine;

	void Start () {
	
	}
	
	void FixedUpdate () {
        if (meterArrow != null)
        {
            float angle = minAngle;
            if (wheel != null)
            {

                // Rpm times circumference times 60/1000 gives km/h for a radius in metres; e.g.
                // 100 rpm at radius 0.5 gives about 18.8.
                float speed = wheel.rpm * wheel.radius * 2 * 3.14f * 60 * 0.001f;
                speed = Mathf.Abs(speed);
                angle = speed * ValuePerDegree + minAngle;
            }

            if (engine != null)
            {
                // When both are set, the engine reading overrides the wheel one.
                float rpmVal = Mathf.Abs(engine.CalcRPMValue());
                angle = rpmVal * (maxAngle - minAngle) + minAngle;
            }
            angle = Mathf.Min(angle, maxAngle) + Random.Range(-3f, 3f);
            meterArrow.transform.rotation = Quaternion.Lerp(meterArrow.transform.rotation,
                Quaternion.Euler(0, 0, -angle), Time.deltaTime*smooth);
        }


	}
}
