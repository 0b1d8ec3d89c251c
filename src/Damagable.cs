/// <summary>
/// Something that takes damage and tells its listeners.
/// </summary>
public interface Damagable {

	void damage (float amount);

	void addDamageEvent (DamageEvent damageEvent);
}
