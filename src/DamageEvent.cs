/// <summary>
/// The damage taken and the hit points left after it.
/// </summary>
public delegate void DamageEvent (float amount, float hitPoints);
