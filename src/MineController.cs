/*
 * A mine that damages objects tagged Player or Enemy entering its trigger, when the MonoBehaviour
 * that GetComponent returns implements Damagable. It can take damage itself: while its hp is above
 * zero, damage is subtracted and reported to listeners. Once hp is below 1, it spawns its
 * explosion effect, removed after the particle duration, and destroys itself.
 */
using UnityEngine;

public class MineController : MonoBehaviour, Damagable {

	public float impactDamage;

	public ExplosionController explosion;
	public float hp = 100;
	private DamagableFeature damagableFeature = new DamagableFeature ();
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter(Collider other) {
		if (!other.gameObject.tag.Equals ("Player") && !other.gameObject.tag.Equals ("Enemy")) {
			return;
		}
		
		Damagable toDamage = other.gameObject.GetComponent<MonoBehaviour>() as Damagable;
		if (toDamage != null) {
			toDamage.damage (impactDamage);
		}
	}

	private void blowUp() { 
		if (explosion != null) {
			GameObject obj = (GameObject)Instantiate(explosion.gameObject, gameObject.transform.position, gameObject.transform.rotation);
			obj.particleSystem.Play();
			Destroy(obj, obj.particleSystem.duration);
		}
		Destroy (gameObject);
	}
	
	public void damage(float amount) {
		if (hp > 0) {
			hp -= amount;
			damagableFeature.fireEvent (amount, hp);
		}
		if (hp < 1) {
			blowUp ();
		}
	}
	
	public void addDamageEvent(DamageEvent damageEvent) {
		damagableFeature.addDamageEvent (damageEvent);
	}
}
