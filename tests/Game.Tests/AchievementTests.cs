using Steamworks;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so the Across constructor gives every test an
    /// empty achievement set and a StoreCount of zero.
    /// </summary>
    public class AchievementTests : Across
    {
        // J48: the scythe strike cuts a tuft of grass; the 1000th cut unlocks the lawn mower achievement.
        [Fact]
        public void TheThousandthCutGrassUnlocksLawnMower()
        {
            Make("AchievementManager").AddComponent<AchievementManager>();
            var grass = Make("Grass", "Grass");
            var grassCollider = grass.AddComponent<BoxCollider2D>();
            grass.AddComponent<SpriteRenderer>();
            Host.Fill(grass.AddComponent<Grass>());
            var strike = Make("ScytheStrike").AddComponent<BoxCollider2D>();
            strike.gameObject.AddComponent<Maki2D_ScytheStrikeHitBox>();
            // Starting at 999 means one cut reaches the threshold: 999 + 1 = 1000, which unlocks
            // ACH_Lawn_Mower.
            PlayerPrefs.SetInt("GräserZerhackt", 999);

            // Trigger sends OnTriggerEnter2D to the scripts on both objects, each getting the
            // other collider, so the strike hitbox and the Grass both see the contact.
            Host.Trigger("OnTriggerEnter2D", strike, grassCollider);

            Assert.True(Unlocked("ACH_Lawn_Mower"));
            Assert.Equal(1000, PlayerPrefs.GetInt("GräserZerhackt"));
            // Besides counting, the cut also has to switch the grass's own collider off.
            Assert.False(grassCollider.enabled);
        }

        // Each counted event adds one; the achievement unlocks on the call that reaches its threshold.
        [Theory]
        [InlineData("ACH_LawnMower", "GräserZerhackt", 1000, "ACH_Lawn_Mower")]
        [InlineData("ACH_ShoppingQueen", "TränkeGekauft", 50, "ACH_ShoppingQueen")]
        [InlineData("ACH_Reaper", "SensenKills", 300, "ACH_Reaper")]
        [InlineData("ACH_Maneater", "HaiKills", 300, "ACH_Maneater")]
        [InlineData("ACH_Kangaroo", "Jumps", 1000, "ACH_Kangaroo")]
        public void ACounterUnlocksAtItsThreshold(string method, string counter, int threshold, string achievement)
        {
            var manager = Make("AchievementManager").AddComponent<AchievementManager>();
            // Two below the threshold makes the first call land one short (for ACH_Reaper, 298
            // becomes 299 and stays locked), and the second call reaches it (300).
            PlayerPrefs.SetInt(counter, threshold - 2);

            // The method is looked up by its name in the InlineData and invoked with no arguments;
            // the method name need not match the achievement's name, as ACH_LawnMower and
            // ACH_Lawn_Mower show.
            typeof(AchievementManager).GetMethod(method).Invoke(manager, null);
            Assert.Equal(threshold - 1, PlayerPrefs.GetInt(counter));
            Assert.False(Unlocked(achievement));

            typeof(AchievementManager).GetMethod(method).Invoke(manager, null);
            Assert.True(Unlocked(achievement));
        }

        // Achievements checked against a kept value: the coins total, and never having died or lost a life.
        [Theory]
        [InlineData("ACH_Millionaire", "CoinsCollectedOverall", 999999, 1000000, "ACH_Millionaire")]
        [InlineData("ACH_Reckless", "Gestorben", 1, 0, "ACH_Reckless")]
        [InlineData("ACH_Demonic", "LebenVerloren", 1, 0, "ACH_Demonic")]
        public void AKeptValueDecidesTheUnlock(string method, string key, int failing, int passing, string achievement)
        {
            var manager = Make("AchievementManager").AddComponent<AchievementManager>();
            // The failing value is tried first, so the unlock can only come from the passing one;
            // for example, Gestorben 1 keeps ACH_Reckless locked and 0 unlocks it.
            PlayerPrefs.SetInt(key, failing);
            typeof(AchievementManager).GetMethod(method).Invoke(manager, null);
            Assert.False(Unlocked(achievement));

            PlayerPrefs.SetInt(key, passing);
            typeof(AchievementManager).GetMethod(method).Invoke(manager, null);
            Assert.True(Unlocked(achievement));
        }

        // Calls past the threshold find the achievement set and store nothing more.
        [Fact]
        public void AnAchievementIsSetAndStoredOnce()
        {
            var manager = Make("AchievementManager").AddComponent<AchievementManager>();
            PlayerPrefs.SetInt("SensenKills", 299);
            // From 299, the first call reaches 300 and sets the achievement; the next two find it
            // already set.
            manager.ACH_Reaper();
            manager.ACH_Reaper();
            manager.ACH_Reaper();

            Assert.True(Unlocked("ACH_Reaper"));
            // StoreCount counts StoreStats calls, so 1 means only the unlocking call stored stats.
            Assert.Equal(1, SteamUserStats.StoreCount);
        }

        // Every quest at the final state its quest-list entry shows as done (the golem quest is never handed out).
        static PlayerSaveData AllQuestsDone()
        {
            // The save of a freshly made Player is filled in and returned, so callers can then
            // move single quests away from done.
            PlayerSaveData save = Make("Player").AddComponent<Player>().save;
            save.FindTemusCellKey = 2; save.WakeUpBenediktQuest = 4; save.BringFoodDeliveryToAngrus = 3;
            save.AusgesperrtQuestLudolf = 3; save.BeerenHungerQuestRaupe = 2; save.PelipesHungerQuest = 2;
            save.RotschalbanditTagebuchQuest = 3; save.VulkanEntdeckerKristallQuest = 2; save.VulkanBesiegeDracheQuest = 3;
            save.FangeAlleFischeQuest = 2; save.PiratenFluchQuest = 2; save.AlteBekannteQuest = 2;
            return save;
        }

        // Power of Friendship wants every quest as its completion banner finds it; one short keeps it
        // locked. Gilbert's banner shows before his reward moves the quest from 3 to 4.
        [Theory]
        [InlineData("VulkanBesiegeDracheQuest", 2, 3)]
        [InlineData("WakeUpBenediktQuest", 2, 3)]
        public void PowerOfFriendshipWantsEveryQuestDone(string quest, int shortOfIt, int done)
        {
            var manager = Make("AchievementManager").AddComponent<AchievementManager>();
            PlayerSaveData save = AllQuestsDone();
            // The quest is picked by field name through reflection, so one theory covers any
            // quest.
            typeof(PlayerSaveData).GetField(quest).SetValue(save, shortOfIt);
            manager.ACH_Power_Of_Friendship();
            Assert.False(Unlocked("ACH_Power_Of_Friendship"));

            typeof(PlayerSaveData).GetField(quest).SetValue(save, done);
            manager.ACH_Power_Of_Friendship();
            Assert.True(Unlocked("ACH_Power_Of_Friendship"));
        }

        // The diary handed in as the last quest: its completion banner finds every quest done.
        [Fact]
        public void TheLastQuestHandedInUnlocksPowerOfFriendship()
        {
            MakeSound();
            Make("AchievementManager").AddComponent<AchievementManager>();
            PlayerSaveData save = AllQuestsDone();
            // Quest state 2 with the diary in the items is the state before handing in; the dialog
            // should move it to 3.
            save.RotschalbanditTagebuchQuest = 2;
            save.Items.Add("Tagebuch");
            NPC_RotschalBandit bandit = null;
            // Host.Build delays Awake and OnEnable until the references below are set, as scene
            // content would have them.
            Host.Build(() =>
            {
                Make("Main Camera", "MainCamera").AddComponent<Camera>().gameObject.AddComponent<CamerFollow>();
                Host.Fill(Make("MaterialHolder").AddComponent<MaterialHolderObject>());
                bandit = Host.Fill(Make("Rotschalbandit").AddComponent<NPC_RotschalBandit>());
                bandit.gameObject.AddComponent<SpriteRenderer>();
                bandit.ui = Host.Fill(Make("UI Manager").AddComponent<UIManager>());
                // The only Player is the one AllQuestsDone made, so the bandit works on that save.
                bandit.p = Object.FindObjectOfType<Player>();
                bandit.p.gameObject.AddComponent<Rigidbody2D>();
            });
            bandit.dialogMitTagebuch = new[] { "Mein Tagebuch!", "Danke.", "Nimm diese Stiefel." };
            bandit.dialogMitTagebuch_Englisch = new[] { "My diary!", "Thank you.", "Take these boots." };
            // Start is called directly instead of stepping a frame, after the dialog arrays are in
            // place.
            bandit.Start();

            bandit.Ansprechen();
            // Ansprechen opens the three-line dialog, and two more sentences reach its end, where
            // the quest is handed in.
            for (int i = 0; i < 2; i++) bandit.DisplayNextSentence();

            Assert.Equal(3, save.RotschalbanditTagebuchQuest);
            Assert.True(Unlocked("ACH_Power_Of_Friendship"));
        }
    }
}
