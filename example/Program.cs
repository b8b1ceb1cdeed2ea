// The start: the engine's part when the game starts. It loads the first scene (FirstScene.cs) and runs
// the frame loop; each line on standard input is one key or named button pressed for one frame.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

static class Program
{
    static void Main()
    {
        string data = Environment.GetEnvironmentVariable("MAKI_DATA");
        if (string.IsNullOrEmpty(data))
            data = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "maki");
        Host.Reset(data);
        FirstScene.Register();
        Host.LoadScene(0);
        Host.Step();

        string line;
        while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
        {
            if (line.Trim() != "") Host.Tap(line.Trim());
            // After each key the game runs on for a little over a second, so the menus' short input
            // locks and Invokes and the intro's one-second page lock have passed before the next key.
            Host.Run(1.2f);
            HomeMenuManager menu = UnityEngine.Object.FindObjectOfType<HomeMenuManager>();
            // What the screen would show: the scene, the menu point, and the save slots when they are open.
            string shown = "[scene " + SceneManager.GetActiveScene().buildIndex + (menu ? ", menu point " + menu.MenuPoint : "");
            if (menu && menu.SaveSelection.activeSelf)
                foreach (Button slot in menu.SaveSlotsButtons)
                {
                    SchriftRolle_UI ui = slot.GetComponent<SchriftRolle_UI>();
                    shown += " | " + slot.name + ": " + (ui.UsedSaveUI.activeSelf ? "used, " + ui.PlaytimeText.text + ", " + ui.ProzentText.text : "empty");
                }
            Console.WriteLine(shown + "]");
        }
        Host.End();
    }
}
