/*
 * Keeps an arrow hovering at a fixed height above followObjcet and turns it gradually toward
 * targetObject. Following and turning both stop while the arrow is deactivated.
 */
using UnityEngine;

public class DirectionArrowController : MonoBehaviour {

    public GameObject followObjcet;
    public GameObject targetObject;
    public bool isActivated = true;

    
    private float relativeHeight;

    // Use this for initialization
    void Start()
    {
        if (followObjcet == null)
        {
            throw new System.Exception("Follow object is not set.");
        }
        // This vertical offset is captured once and kept; x and z snap to the followed object
        // every frame.
        relativeHeight = gameObject.transform.position.y - followObjcet.transform.position.y;

        setArrowActivated(isActivated);
    }

    // Update is called once per frame
    void Update()
    {
        if (isActivated)
        {
            gameObject.transform.position = followObjcet.transform.position + Vector3.up * relativeHeight;
        }
    }

    void FixedUpdate()
    {
        if (targetObject != null && isActivated)
        {
            // Inside FixedUpdate, Time.deltaTime equals the fixed timestep, so the turn step is
            // the same on every physics tick.
            Utils.turnAToB(gameObject.transform, targetObject.transform.position, 2*Time.deltaTime);
        }
        
    }

    public void setArrowActivated(bool isActivated)
    {
        this.isActivated = isActivated;
        gameObject.SetActive(isActivated);
    }
}
