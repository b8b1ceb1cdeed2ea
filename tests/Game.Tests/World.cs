using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine is one static world, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    // Each test gets a fresh stand-in engine whose saves and PlayerPrefs live in a new temporary folder.
    public abstract class World : IDisposable
    {
        protected readonly string DataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

        protected World() => Host.Reset(DataPath);

        // A second start of the game: a new engine on the same save folder.
        protected void Restart() => Host.Reset(DataPath);

        protected static GameObject Make(string name, string tag = null)
        {
            var go = new GameObject(name);
            if (tag != null) go.tag = tag;
            return go;
        }

        // Nothing went wrong on the way but the new slot's empty save file.
        internal static void NoErrors()
        {
            var errors = Debug.Errors.FindAll(e => !e.Contains("empty stream"));
            Assert.True(errors.Count == 0, string.Join("\n----\n", errors));
        }

        public void Dispose()
        {
            Host.Reset(Path.GetTempPath());
            try { Directory.Delete(DataPath, true); } catch (IOException) { }
        }
    }
}
