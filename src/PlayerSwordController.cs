using UnityEngine;

/// <summary>
/// An Enemy touching the sword takes 80 damage and shows a blood spark at the sword edge.
/// </summary>
public class PlayerSwordController : MonoBehaviour {

	public ParticleSystem bloodSpark;
	public GameObject swordEdge;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider other) {
		if (other == null 
		    || other.gameObject == null 
			|| !other.gameObject.tag.Equals("Enemy")) {
			return;
		}
		
		Damagable toDamage = other.gameObject.GetComponent<MonoBehaviour>() as Damagable;
		if (toDamage != null) {
			toDamage.damage (80);
			if (bloodSpark != null) {
				ParticleSystem obj = (ParticleSystem)Instantiate (bloodSpark, swordEdge.transform.position, gameObject.transform.rotation);
				obj.Play ();
				// The blood spark's object is removed after 2 seconds.
				Destroy (obj.gameObject, 2);
			}
		}
	}
	
}
