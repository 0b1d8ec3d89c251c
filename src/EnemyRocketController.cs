/*
 * Rocket that, after activate, flies in a fixed direction: it starts with a set velocity and keeps
 * gaining force. It damages and explodes on touching a Player-tagged object, explodes when it is
 * damaged itself, and removes itself beyond 1000 units from the world origin.
 */
using UnityEngine;

public class EnemyRocketController : MonoBehaviour, Damagable {

    public float speed;
    public ExplosionController explosion;
    public float impactDamage;
    private bool isActivated = false;
    private Vector3 direction;

    private DamagableFeature damagableFeature = new DamagableFeature();

	// Use this for initialization
	void Start () {
	}

    public void activate(Vector3 direction)
    {

        isActivated = true; 
        this.direction = direction;
        // Initial speed is set directly; Update then keeps accelerating the rocket along the same
        // direction.
        this.rigidbody.velocity = direction * speed;

    }
	
	// Update is called once per frame
	void Update () {
        if (!isActivated) return;
        
        this.rigidbody.AddForce(direction * speed);

        if (this.transform.position.magnitude > 1000)
        {
            Destroy(gameObject);
        }	
	}

    void OnTriggerEnter(Collider other)
    {
        if (!"Player".Equals(other.gameObject.tag))
        {
            return;
        }
        // Only the first MonoBehaviour on the hit object is checked for Damagable.
        Damagable anotherDamageable = other.gameObject.GetComponent<MonoBehaviour>() as Damagable;
        if (anotherDamageable != null)
        {
            anotherDamageable.damage(impactDamage);
        }
        blowUp();

    }

    private void blowUp()
    {
        GameObject explosionObj = (GameObject)Instantiate(explosion.gameObject, gameObject.transform.position,
                                                                gameObject.transform.rotation);
        explosionObj.particleSystem.Play();
        // The explosion copy is destroyed once its particle system's duration has passed.
        Destroy(explosionObj, explosionObj.particleSystem.duration);
        Destroy(gameObject);

    }

    public void damage(float amount)
    {
        blowUp();
        // Listeners receive 0 hit points left, since a single hit destroys the rocket.
        damagableFeature.fireEvent(amount, 0);
    }

    public void addDamageEvent(DamageEvent damageEvent)
    {
        damagableFeature.addDamageEvent(damageEvent);
    }
}
