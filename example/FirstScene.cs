// The engine's part for the first scene (build index 0, the home menu): its objects, made from the
// project's own classes, with the scene references they use. The example and the tests build it here.
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class FirstScene
{
    public static void Register()
    {
        Host.SceneBuilders[0] = Build;
        // The levels are not part of the start: each holds only the player, whose save SaveManager
        // reads when it writes the MetaFile. Disabled, so none of the level's own work runs.
        for (int i = 1; i <= 8; i++) Host.SceneBuilders[i] = () => new GameObject("Player").AddComponent<Player>().enabled = false;
    }

    public static void Build()
    {
        new GameObject("EventSystem").AddComponent<EventSystem>();
        SaveManager saver = new GameObject("SaveManager").AddComponent<SaveManager>();
        saver.gameObject.AddComponent<HighlightBtn>();
        new GameObject("AchievementManager").AddComponent<AchievementManager>();
        Host.Fill(new GameObject("SoundManager").AddComponent<SoundManager>());
        HomeMenuManager h = new GameObject("HomeMenuManager").AddComponent<HomeMenuManager>();
        saver.home = h;

        // Arrays as long as the longest index the menu uses: the intro's eleven pages (0..10).
        Host.Fill(h, 11);
        h.currentSelectedBtn = null;          // the menu's own state, not scene objects
        h.currentEinstellungElements = null;
        h.StartUIButtons = new[] { h.StartBtn, h.SettingsBtn, h.ExtrasBtn, h.QuitBtn };
        h.ExtrasBtns = new[] { h.VideoPlayerBtn, h.CreditsBtn, h.PatchnotesBtn, h.openAboutMeBtn };
        h.VideoUIBtns = new[] { h.WillkommensVideoBtn, h.SaveFileTutorialBtn, h.VideoUIBtns[2], h.VideoUIBtns[3], h.VideoUIBtns[4], h.closeVideoBtn };
        h.AboutMeBtns = new[] { h.SteamBtn, h.TiktokBtn, h.TwitterBtn, h.InstaBtn, h.WebsiteBtn, h.DiscordBtn, h.YTBtn, h.closeAboutMeBtn };
        h.SaveSlotsButtons = new[] { h.Save1Btn, h.Save2Btn, h.Save3Btn };
        h.StartWithSaveFileUI = new[] { h.StartWithSaveFileBtn, h.DeleteSaveFileBtn };
        // Settings rows: music, SFX, language, screen shake, pixelisation (each lit by an Image on
        // its first child), then the close button.
        h.SettingObjects = h.SettingObjects.Take(5).Append(h.closeSettingsBtn.gameObject).ToArray();
        foreach (GameObject row in h.SettingObjects.Take(5)) Child(row, "Highlight").AddComponent<Image>().enabled = false;
        h.CutsceneTexts_Eng = Enumerable.Range(1, 11).Select(i => "Intro page " + i).ToArray();
        h.CutsceneTexts_Ger = Enumerable.Range(1, 11).Select(i => "Intro Seite " + i).ToArray();

        // Buttons carry an icon and a label (the close-settings button only its label).
        foreach (Button b in h.GetComponentsInChildren<Button>(true))
            if (b == h.closeSettingsBtn) Child(b.gameObject, "Label").AddComponent<TextMeshProUGUI>();
            else { Child(b.gameObject, "Icon").AddComponent<Image>(); Child(b.gameObject, "Label").AddComponent<TextMeshProUGUI>(); }
        foreach (Button slot in h.SaveSlotsButtons) Host.Fill(slot.gameObject.AddComponent<SchriftRolle_UI>());
        foreach (GameObject panel in new[] { h.SchriftRolleUI, h.SaveSelection, h.SaveFileSelectionUI, h.SettingsUI, h.VideoUI,
                                             h.AboutMeUI, h.PatchnotesUI, h.WarningPanel, h.CutsceneImg.gameObject })
            panel.AddComponent<Animator>();
        Child(h.WarningPanel, "Window");
        GameObject ring = Child(h.gameObject, "SkipRing");
        h.CircleSkip.transform.SetParent(ring.transform, false);
        h.CircleSkip.fillAmount = 0;

        // Only the title is showing when the scene starts.
        foreach (GameObject hidden in new[] { h.SchriftRolleUI, h.SettingsUI, h.SaveSelection, h.SaveFileSelectionUI, h.VideoUI, h.CreditsUI,
                                              h.AboutMeUI, h.PatchnotesUI, h.WarningPanel, h.ConfirmSaveDeletionUI, h.LoadingScren,
                                              h.CutsceneImg.gameObject, ring })
            hidden.SetActive(false);
    }

    static GameObject Child(GameObject parent, string name)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        return go;
    }
}
