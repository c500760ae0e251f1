using UnityEngine;
using Globals;

namespace Sound
{
    /// <summary>
    /// The ship's music tracks. They play on the main camera's AudioSource, whose volume follows
    /// GlobalVariables.musicVolume.
    /// </summary>
    public static class music
    {
        private static AudioClip[] tracks;
        private static int currentTrack = 0;

        /// <summary>
        /// Loads every clip in the music folder, in the order Resources gives them.
        /// </summary>
        public static void LoadMusicTracks()
        {
            tracks = Resources.LoadAll<AudioClip>("Sound/Music");
            currentTrack = 0;
        }

        public static AudioClip GetTrack()
        {
            return tracks[currentTrack];
        }

        /// <summary>
        /// Moves to the next track; after the last one it starts again at the first.
        /// </summary>
        public static void ChangeTrack()
        {
            currentTrack = (currentTrack + 1) % tracks.Length;
        }

        /// <summary>
        /// Called every frame, so a change of the music setting is heard at once.
        /// </summary>
        public static void adjustVolume()
        {
            Camera.main.GetComponent<AudioSource>().volume = GlobalVariables.musicVolume;
        }
    }
}
