using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    public class MenuTests : MenuWorld
    {
        static int Scene => SceneManager.GetActiveScene().buildIndex;

        // J1: the first start makes the slot files, takes the system language, sets the mixers, shows
        // three empty slots; any key opens the start scroll.
        [Fact]
        public void FirstStartPreparesTheMenuAndAnyKeyOpensTheScroll()
        {
            Host.Language = SystemLanguage.German;
            Launch();
            Assert.All(new[] { 1, 2, 3 }, i => Assert.Equal(0, new FileInfo(SlotFile(i)).Length));
            Assert.Equal(1, PlayerPrefs.GetInt("Sprache"));
            Assert.Equal("Einstellungen", Label(Home.SettingsBtn));
            Assert.True(Home.musicAudioMixer.GetFloat("volume", out float music) && music == -13f);
            Assert.All(new[] { 1, 2, 3 }, i => Assert.True(Slot(i).EmtpySaveUI.activeSelf));
            Key("Return");
            Assert.True(Home.SchriftRolleUI.activeSelf);
            Assert.Equal(1, Home.MenuPoint);
        }

        // J2: an empty slot plays the intro pages, turned with Space, and then loads scene 1.
        [Fact]
        public void AnEmptySlotPlaysTheIntroAndLoadsSceneOne()
        {
            Launch();
            Key("Space", "ControllerJump", "ControllerJump", "ControllerJump");
            Assert.Equal("Intro page 1", Home.CutsceneUntertitel.text);
            Key("Space", "Space", "Space", "Space", "Space", "Space", "Space", "Space", "Space", "Space");
            Assert.Equal("Intro page 11", Home.CutsceneUntertitel.text);
            Key("Space");
            Assert.Equal(1, Scene);
        }

        // Holding attack on the intro fills the skip ring; once full, the level loads.
        [Fact]
        public void HoldingAttackSkipsTheIntro()
        {
            Launch();
            Key("Space", "ControllerJump", "ControllerJump", "ControllerJump");
            Host.Press("ControllerAttack");
            Host.Run(1.1f);
            Assert.True(Home.LoadingScren.activeSelf);
            Host.Run(1f);
            Assert.Equal(1, Scene);
        }

        // J3: a slot deleted in its dialog is empty again; deleting all game data removes it and quits.
        [Fact]
        public void DeletingASlotEmptiesItAndDeletingAllDataQuits()
        {
            Launch();
            Saver.meta.Save1.empty = false;
            Saver.SaveMetaFile();
            Relaunch();
            Assert.True(Slot(1).UsedSaveUI.activeSelf);
            Key("Space", "ControllerJump", "ControllerJump", "DownArrow", "ControllerJump");
            Assert.False(File.Exists(SlotFile(1)));
            Assert.True(Slot(1).EmtpySaveUI.activeSelf);
            Key("Escape", "Controller Menu Button", "ControllerJump");
            Assert.True(Host.QuitRequested);
            Assert.False(File.Exists(MetaPath) || Directory.Exists(Path.GetDirectoryName(SlotFile(1))) || PlayerPrefs.HasKey("FirstTime"));
            Relaunch();
            Assert.True(Slot(1).EmtpySaveUI.activeSelf);
        }

        // J4: sliders, language, toggles, credits and social links.
        [Fact]
        public void SettingsAndExtrasTakeEffect()
        {
            Launch();
            Key("Space", "S", "ControllerJump");
            Assert.True(Home.SettingsUI.activeSelf);
            Home.sfxSlider.value = 0.25f;
            Assert.True(Home.sfxAudioMixer.GetFloat("volume", out float sfx) && sfx == -22.5f);
            Assert.Equal(0.25f, PlayerPrefs.GetFloat("SFX"));
            Home.SwitchLanguageBtn.onClick.Invoke();
            Assert.Equal("Einstellungen", Label(Home.SettingsBtn));
            Home.ScreenshakeToggle.isOn = false;
            Assert.Equal(1, PlayerPrefs.GetInt("ScreenShake"));
            Key("Escape");
            Home.CreditsBtn.onClick.Invoke();
            Assert.True(Home.CreditsUI.activeSelf);
            Home.DiscordBtn.onClick.Invoke();
            Assert.Contains(Application.OpenedUrls, u => u.Contains("discord"));
        }

        // J5: a save in a level marks the slot used with its scene, room and teeth, and leaving the
        // level adds the time played; the menu shows it.
        [Fact]
        public void TheMetaFileRecordsTheLevelAndThePlayTime()
        {
            Launch();
            Player player = null;
            Host.SceneBuilders[1] = () =>
            {
                Make("AwakeCaller").AddComponent<AwakeCallerS>();
                Make("ElevatorKey").AddComponent<AufzugKey>();
                player = Make("Player").AddComponent<Player>();
                player.enabled = false;
            };
            Home.Save1Btn.onClick.Invoke();
            Home.LoadGameScene();
            Host.Step(2);
            player.save.Items.Add("ReefSharkTeeth");
            player.save.currentSavedRoom = 4;
            Saver.save();
            Host.Run(65f);
            Saver.RestartScene();
            Host.Step(2);
            Relaunch();
            Metadata slot = Saver.meta.Save1;
            Assert.False(slot.empty);
            Assert.Equal((1, 4, true, false), (slot.currentScene, slot.currentRaum, slot.riffhaiZahn, slot.makoHaiZahn));
            Assert.Equal("0h 1min 5sec", Slot(1).PlaytimeText.text);
        }

        // Each slot button picks its own slot's metadata: name and file.
        [Theory]
        [InlineData(1)]
        [InlineData(2)]
        [InlineData(3)]
        public void ASlotButtonPicksItsSlot(int slot)
        {
            Launch();
            Home.SaveSlotsButtons[slot - 1].onClick.Invoke();
            Assert.Equal("Save " + slot, Home.SaveFileName.text);
            Assert.Equal(DataPath + "/SaveFilesFolder/Save " + slot, Saver.currentSaveFilePath);
        }

        // A used slot shows its time and teeth, and starting it loads its saved scene after the loading screen.
        [Fact]
        public void AUsedSlotShowsItsRecordAndLoadsItsScene()
        {
            Launch();
            Saver.meta.Save2.empty = false;
            Saver.meta.Save2.playTime = 3725;
            Saver.meta.Save2.currentScene = 3;
            Saver.meta.Save2.hammerHaiZahn = true;
            Saver.SaveMetaFile();
            Relaunch();
            Assert.False(Slot(1).UsedSaveUI.activeSelf);
            Assert.False(Slot(2).EmtpySaveUI.activeSelf);
            Assert.Equal(("1h 2min 5sec", "0%"), (Slot(2).PlaytimeText.text, Slot(2).ProzentText.text));
            Assert.Equal((Color.white, Color.black), (Slot(2).HammerhaiZahn.color, Slot(2).RiffhaiZahn.color));
            Home.Save2Btn.onClick.Invoke();
            Home.StartWithSaveFileBtn.onClick.Invoke();
            Assert.True(Home.LoadingScren.activeSelf);
            Host.Run(1.1f);
            Assert.Equal(3, Scene);
        }

        // The very first run ("DemoSave" unset) wipes saves left from before; later runs keep them.
        [Fact]
        public void OnlyTheFirstRunWipesOlderSaves()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(SlotFile(1)));
            File.WriteAllText(SlotFile(1), "old");
            File.WriteAllText(MetaPath, "old");
            Launch();
            Assert.Equal(0, new FileInfo(SlotFile(1)).Length);
            Assert.False(File.Exists(MetaPath));
            File.WriteAllText(SlotFile(1), "kept");
            Relaunch();
            Assert.Equal("kept", File.ReadAllText(SlotFile(1)));
        }

        // A slot file that can't be read (as a new slot's empty file) gives new save data.
        [Fact]
        public void AnUnreadableSlotFileGivesNewSaveData()
        {
            Launch();
            Host.SceneBuilders[1] = () => Make("AwakeCaller").AddComponent<AwakeCallerS>();
            Home.Save1Btn.onClick.Invoke();
            Home.LoadGameScene();
            Host.Step(2);
            Assert.NotNull(Saver.saveData);
            Assert.Empty(Saver.saveData);
        }

        // A MetaFile from an older version opens the warning; its answers unlock after five seconds.
        [Fact]
        public void AnOutdatedMetaFileOpensTheWarning()
        {
            Launch();
            Saver.version = 0;
            Saver.SaveMetaFile();
            Relaunch();
            Assert.True(Home.WarningPanel.activeSelf);
            Assert.False(Home.KeepGameDataBtn.interactable);
            Host.Run(5.1f);
            Home.KeepGameDataBtn.onClick.Invoke();
            Host.Run(0.6f);
            Assert.False(Home.WarningPanel.activeSelf);
            Assert.True(File.Exists(MetaPath));
        }

        // Screen shake and pixelisation switched off stay off after a restart.
        [Fact]
        public void SwitchedOffTogglesStayOffAfterARestart()
        {
            Launch();
            Home.ScreenshakeToggle.isOn = false;
            Host.Run(0.6f);
            Home.PixelizationToggle.isOn = false;
            Relaunch();
            Assert.False(Home.ScreenshakeToggle.isOn || Home.PixelizationToggle.isOn);
            Assert.Equal((1, 1), (PlayerPrefs.GetInt("ScreenShake"), PlayerPrefs.GetInt("Pixelize3D")));
        }

        // Back in the menu twice (a second SaveManager each time), the play time adds up in slot 1 and
        // no other slot is touched.
        [Fact]
        public void PlayTimeAddsUpOverReturnsToTheMenu()
        {
            Launch();
            Home.Save1Btn.onClick.Invoke();
            for (int visit = 0; visit < 2; visit++)
            {
                Home.LoadGameScene();
                Host.Step();
                Host.Run(10f);
                Saver.RestartScene();
                Host.Step(2);
            }
            Relaunch();
            Assert.InRange(Saver.meta.Save1.playTime, 20f, 20.2f);
            Assert.Equal(0f, Saver.meta.Save3.playTime);
        }
    }
}
