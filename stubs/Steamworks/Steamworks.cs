// Stand-in for the Steamworks.NET wrapper: SteamManager.Initialized is true and SteamUserStats keeps each
// achievement's state by name in memory.
using System.Collections.Generic;

public class SteamManager : UnityEngine.MonoBehaviour
{
    public static bool Initialized => true;
}

namespace Steamworks
{
    public static class SteamUserStats
    {
        static readonly HashSet<string> achieved = new HashSet<string>();
        public static int StoreCount { get; private set; }
        public static bool GetAchievement(string name, out bool achievedNow) { achievedNow = achieved.Contains(name); return true; }
        public static bool SetAchievement(string name) { achieved.Add(name); return true; }
        public static bool StoreStats() { StoreCount++; return true; }
        public static void ResetAll() { achieved.Clear(); StoreCount = 0; }
    }
}
