using UnityEngine;

/// <summary>
/// Destroys any object that enters its trigger.
/// </summary>
public class CleaningController : MonoBehaviour {

    
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter(Collider other)
    {
        if (other == null || other.gameObject == null) return;
        Destroy(other.gameObject);
    }
}
