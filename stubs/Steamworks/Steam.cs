// Stand-in for Steamworks.NET and its SteamManager sample script: Steam is never running here,
// so the game's achievement code, which checks SteamManager.Initialized first, is skipped.
using UnityEngine;

public class SteamManager : MonoBehaviour
{
    public static bool Initialized { get { return false; } }
}

namespace Steamworks
{
    public static class SteamUserStats
    {
        public static bool SetAchievement(string name) { return false; }

        public static bool StoreStats() { return false; }
    }
}
