using UnityEngine;
using Globals;

namespace Sound
{
    /// <summary>
    /// Sound effects on a caller's own AudioSource, at the given volume times the player's sfx
    /// setting, GlobalVariables.sfxVolume.
    /// </summary>
    public static class sfx
    {
        /// <summary>
        /// Plays the clip once over whatever the source is playing.
        /// </summary>
        public static void playOneShotFx(AudioSource source, AudioClip clip, float volume = 1f)
        {
            source.volume = GlobalVariables.sfxVolume;
            source.PlayOneShot(clip, volume);
        }

        /// <summary>
        /// Plays the clip on the source over and over until stopFx.
        /// </summary>
        public static void playLoopFx(AudioSource source, AudioClip clip, float volume = 1f)
        {
            source.clip = clip;
            source.loop = true;
            source.volume = volume * GlobalVariables.sfxVolume;
            source.Play();
        }

        public static void stopFx(AudioSource source)
        {
            source.Stop();
        }
    }
}
