/*
 * Plays one crash sound picked at random from CrashSounds.
 */
using UnityEngine;

public class CrashSoundController : MonoBehaviour
{
    public MSound[] CrashSounds;

    public void PlayChrashSound()
    {
        // The integer overload of Range excludes its maximum, so i never equals
        // CrashSounds.Length.
        int i = Random.Range(0, CrashSounds.Length);
        CrashSounds[i].play();
    }

}
