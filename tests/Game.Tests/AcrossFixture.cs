using System.Linq;
using Steamworks;
using UnityEngine;

namespace Game.Tests
{
    // J48–J51: achievements start locked, and the scene's sound manager with its music source and effect prefab.
    public abstract class Across : World
    {
        protected Across() => SteamUserStats.ResetAll();

        protected static bool Unlocked(string achievement)
        {
            SteamUserStats.GetAchievement(achievement, out bool done);
            return done;
        }

        // The object tagged "Sound" as a level has it; every effect is a clone of SoundPrefab.
        protected static SoundManager MakeSound()
        {
            var sound = Make("Sound Manager", "Sound").AddComponent<SoundManager>();
            sound.SoundPrefab = Make("SoundPrefab");
            sound.SoundPrefab.AddComponent<AudioSource>();
            return Host.Fill(sound);
        }

        protected static AudioSource[] Effects() =>
            Object.FindObjectsOfType<AudioSource>().Where(a => a.name == "SoundPrefab(Clone)").ToArray();
    }
}
