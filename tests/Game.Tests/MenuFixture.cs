using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Tests
{
    // The first scene as the example builds it (example/FirstScene.cs), on the test's own save folder.
    public abstract class MenuWorld : World
    {
        protected static HomeMenuManager Home => Object.FindObjectOfType<HomeMenuManager>();
        protected static SaveManager Saver => Object.FindObjectOfType<SaveManager>();
        protected string SlotFile(int slot) => Path.Combine(DataPath, "SaveFilesFolder", "Save " + slot);
        protected string MetaPath => Path.Combine(DataPath, "MetaFile");

        // The game starts: the first scene loads and runs its first frame.
        protected static void Launch() { FirstScene.Register(); Host.LoadScene(0); Host.Step(); }
        // The game ends as the engine ends it and starts again on the same data.
        protected void Relaunch() { Host.End(); Restart(); Launch(); }
        // As the example takes a typed line: one key or button for a frame, then a little over a second.
        protected static void Key(params string[] keys) { foreach (string k in keys) { Host.Tap(k); Host.Run(1.2f); } }
        protected static SchriftRolle_UI Slot(int slot) => Home.SaveSlotsButtons[slot - 1].GetComponent<SchriftRolle_UI>();
        protected static string Label(Button b) => b.transform.GetChild(1).GetComponent<TextMeshProUGUI>().text;
    }
}
