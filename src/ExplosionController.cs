using UnityEngine;

public class ExplosionController : MonoBehaviour
{

	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}

	/// <summary>
	/// Runs every physics step while overlapping, so an enemy in range takes 100 damage each step.
	/// </summary>
	void OnTriggerStay(Collider other)
	{
		Debug.Log("explosion collided");
		if (other.gameObject.tag.Equals("Enemy"))
		{
			Damagable target = other.gameObject.GetComponent<MonoBehaviour>() as Damagable;
			if (target != null)
			{
				target.damage(100f);
			}
		}
	}
}
