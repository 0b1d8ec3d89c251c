/*
 * Holds damage callbacks that owners register through addDamageEvent; fireEvent calls each one in
 * registration order with the amount and the remaining hit points.
 */
using UnityEngine;
using System.Collections.Generic;

public class DamagableFeature : Damagable
{
    private List<DamageEvent> damageEvents = new List<DamageEvent>();

    public void damage(float amount)
    {
    }

    public void fireEvent(float amount, float hitPoints)
    {
        foreach (DamageEvent damageEvent in damageEvents)
        {
            damageEvent(amount, hitPoints);
        }
    }

    public void addDamageEvent(DamageEvent damageEvent)
    {
        damageEvents.Add(damageEvent);
    }
}
