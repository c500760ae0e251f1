using UnityEngine;

/// <summary>
/// The hyperdrive's sound on the "Hyperdrive System" particle object: it loops from the start of
/// a jump until the arrival.
/// </summary>
public class HyperdriveScript : MonoBehaviour
{
    public AudioClip HyperdriveSound;

    public void PlaySfx()
    {
        Sound.sfx.playLoopFx(GetComponent<AudioSource>(), HyperdriveSound);
    }

    public void StopSfx()
    {
        Sound.sfx.stopFx(GetComponent<AudioSource>());
    }
}
