/*
 * An enemy that does nothing until activateEnemy assigns its target. It then turns toward the
 * target each frame and pushes its rigidbody there. It switches to attack within
 * minimumDistanceToTarget or on touching the target, and enters the die state once hit points fall
 * below one. Hits on the target and rocket launches come from animation events, and animState on
 * the Animator follows the state each frame while the enemy is alive. Damage listeners are kept in
 * a DamagableFeature.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// класс, реализующий движения противника
/// </summary>
public class EnemyController : MonoBehaviour, Damagable
{

	public GameObject target;
	public EnemyRocketController rocket;
	public GameObject rocketStart;
	private enum State { WALK = 1, ATACK = 2, DIE = 3 }

	public float baseDamage = 5f;
	public float speed = 0.5f;
	private static float GROUND_SPEED_MULT = 800f;
	private static float TURN_MULT = 10f;
	public float hitPoints = 100f;
	public float minimumDistanceToTarget = 3f;
	public Rigidbody movingObject;
	public GameObject mainHips;
	private Damagable targetDamagable;
	private List<GameObject> nestedObjects = new List<GameObject>();
	private State enemyState = State.WALK;
	private bool isAlive;
	private Animator animator;
	private DamagableFeature damagableFeature = new DamagableFeature();

	public void activateEnemy()
	{
		// target must be set before this call; its first MonoBehaviour is cast to Damagable, which
		// gives null if that component doesn't implement it.
		targetDamagable = target.GetComponent<MonoBehaviour>() as Damagable;
		isAlive = true;
		walk();
	}

	void Start()
	{
		animator = GetComponent<Animator>();
		animator.SetInteger("animState", (int)enemyState);

		Invoke("afterInit", 1f);
	}

	void Update()
	{
		// Before activateEnemy runs, the enemy neither moves nor updates its animation state.
		if (!isAlive) return;
		if (hitPoints < 1f && enemyState != State.DIE)
		{
			killEnemy();
		}
		if (enemyState == State.WALK)
		{
			Utils.turnAToB(gameObject.transform, target.transform.position, Time.deltaTime * speed * TURN_MULT);
			Vector3 direction = getTargetDirection();
			// The force is multiplied by mass, so the resulting acceleration depends on speed and
			// not on the rigidbody's mass.
			movingObject.AddForce(direction * GROUND_SPEED_MULT * Time.deltaTime * speed * movingObject.mass);
			if (distanceToTarget() < minimumDistanceToTarget)
			{
				enemyState = State.ATACK;
				movingObject.velocity = Vector3.zero;
			}

		}
		animator.SetInteger("animState", (int)enemyState);

	}


	void afterInit()
	{

	}

	private Vector3 getTargetDirection()
	{
		return (target.transform.position - gameObject.transform.position).normalized;
	}

	private float distanceToTarget()
	{
		return Vector3.Distance(gameObject.transform.position, target.transform.position);
	}

	public void addNestedObject(GameObject nestedObject)
	{
		nestedObjects.Add(nestedObject);
		// Attached objects are parented to the hips and made kinematic, so they ride along with
		// the animated body instead of being simulated on their own.
		nestedObject.transform.parent = mainHips.transform;
		nestedObject.rigidbody.isKinematic = true;
	}

	public void killEnemy()
	{
		enemyState = State.DIE;
		//should not work any more
		gameObject.rigidbody.velocity = Vector3.zero;
	}

	public void removeObject()
	{
		Destroy(gameObject);
	}


	public void walk()
	{
		Utils.turnAToB(gameObject.transform, target.transform.position, 1f);
		enemyState = State.WALK;
	}

	public void reinc()
	{
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.Equals(target))
		{
			Debug.Log("Riched target");
			// Setting the threshold just above the current gap makes the stop distance match the
			// point of contact.
			minimumDistanceToTarget = distanceToTarget() + 0.2f;
			enemyState = State.ATACK;
			gameObject.rigidbody.velocity = Vector3.zero;
		}

	}

	/// <summary>
	/// Called by the attack animation's event.
	/// </summary>
	void damageTarget()
	{
		targetDamagable.damage(baseDamage);
	}

	/// <summary>
	/// Driven by the attack animation's event, like damageTarget.
	/// </summary>
	void launchRocket()
	{
		EnemyRocketController newRocket = (EnemyRocketController)Instantiate(rocket, rocketStart.transform.position, rocketStart.transform.rotation);
		newRocket.activate((target.transform.position - rocketStart.transform.position).normalized);
	}

	public void damage(float amount)
	{
		// Once hit points are below one, later hits are ignored and fire no events, so death
		// listeners are called only once.
		if (hitPoints < 1f) return; 
		hitPoints -= amount;
		Debug.Log("enemy HP: " + hitPoints);
		damagableFeature.fireEvent(amount, hitPoints);
	}

	public void addDamageEvent(DamageEvent damageEvent)
	{
		damagableFeature.addDamageEvent(damageEvent);
	}
}
