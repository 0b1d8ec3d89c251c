/*
 * Plays a crash sound whenever a collider not tagged Player enters this trigger.
 */
using UnityEngine;

/// <summary>
/// Крашит автомобиль при ударе о препятствие
/// </summary>
public class CrashTrigger : MonoBehaviour
{
    public CrashSoundController CrashSoundController;

    void OnTriggerEnter(Collider other)
    {
        Debug.Log("Car damaged");
        if (other.CompareTag("Player"))
        {
            return;
        }

        Debug.Log("Car damaged1");
        CrashSoundController.PlayChrashSound();
    }
}
