using System;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class QuestTests : Quests
    {
        NPC_Quentin quentin;

        void Library() => Start(() => quentin = Giver<NPC_Quentin>("Quentin"));

        void Say(string answer) => Answer(answer, quentin.Antwort1Btn, quentin.Antwort2Btn);

        // From Quentin's greeting to the question of his quiz.
        void UpToTheQuiz()
        {
            Talk(quentin);
            Next();
            Say("Yes!");
            Next(2);
            Say("Yes!");
            Host.Run(2.6f);
        }

        // The four questions answered right, Quentin's lines to the map.
        void WinTheQuiz()
        {
            foreach (string right in new[] { "Temu", "8", "9", "6" })
            {
                Say(right);
                Host.Run(1.1f);
                Next();
            }
            Next(4);
            Host.Run(0.6f);
        }

        // J16: Quentin's quiz won: the map pop-up holds the player still until its OK button (which Quentin
        // takes over) lets go; the map in the inventory, his phase saved; after a restart he greets his quiz pro.
        [Fact]
        public void QuentinsQuizWinsTheMap()
        {
            Library();
            UpToTheQuiz();
            Assert.Equal("Question 1: What is the name of one of the prisoners?", quentin.FrageTxt.text);
            Assert.Equal("Quiz Anfang", quentin.save.Phase);
            WinTheQuiz();
            Assert.True(UI.MapUpgradeUI.gameObject.activeSelf);
            Assert.Equal("Map unlocked!", UI.MapUpgradeÜberschriftText.text);
            Assert.True(Player.GetComponent<Rigidbody2D>().isKinematic);
            UI.OkMapUpgradedBtn.onClick.Invoke();
            Assert.False(Player.GetComponent<Rigidbody2D>().isKinematic);
            Host.Run(0.7f);
            Assert.False(UI.MapUpgradeUI.gameObject.activeSelf);
            Assert.True(Player.canMove);
            Assert.Contains("Karte", Player.save.Items);

            Restart();
            Library();
            Assert.Equal("Quiz Gewonnen", quentin.save.Phase);
            Assert.True(Player.save.gotDungeon1Map);
            Talk(quentin);
            Assert.StartsWith("Welcome back! There is my quiz pro!", quentin.FrageTxt.text);
            NoErrors();
        }

        // Each answer that ends the talk leaves Quentin in the phase his next greeting starts from, and
        // the save keeps it.
        [Theory]
        [InlineData("No!", "Buch Frage falsch", "Oh, no! The idiot again...")]
        [InlineData("Yes! . . No!", "Quiz abgelehnt", "Welcome back! I have been waiting for you...")]
        [InlineData("Yes! . . Yes! Angrus", "Quiz verloren", "Oh, there you are again! I hope you are better prepared for the quiz this time...")]
        public void QuentinRemembersHowTheTalkEnded(string answers, string phase, string greeting)
        {
            Library();
            Talk(quentin);
            Next();
            foreach (string a in answers.Split(' '))
            {
                if (a == ".") Next();
                else Say(a);
                Host.Run(2.6f);
            }
            Next();
            Host.Run(0.6f);
            Assert.Equal(phase, quentin.save.Phase);
            Assert.True(Player.canMove);

            Restart();
            Library();
            Talk(quentin);
            Assert.Equal(greeting, quentin.FrageTxt.text);
            NoErrors();
        }
    
        static int Quest(PlayerSaveData save, string quest) => (int)typeof(PlayerSaveData).GetField(quest).GetValue(save);

        // A giver's first talk, E and Space through its lines in the chosen language, gives its quest;
        // the player moves again and the save keeps the quest after a restart.
        [Theory]
        [InlineData(typeof(NPC_Pirat), "PiratenFluchQuest", 0, "dialogErstesTreffen_Englisch", 5)]
        [InlineData(typeof(NPC_Raupe), "BeerenHungerQuestRaupe", 1, "dialogErstesTreffen", 3)]
        [InlineData(typeof(NPC_Gilbert), "WakeUpBenediktQuest", 0, "Strang_VorQuest_Englisch", 5)]
        [InlineData(typeof(NPC_RotschalBandit), "RotschalbanditTagebuchQuest", 1, "dialogErstesTreffen", 4)]
        [InlineData(typeof(NPC_SteinGolem), "VulkanBesiegeDracheQuest", 0, "dialogErstesTreffen_Englisch", 5)]
        [InlineData(typeof(NPC_SteinGolemEntdecker), "VulkanEntdeckerKristallQuest", 1, "dialogErstesTreffen", 5)]
        [InlineData(typeof(NPC_PelipeAufPlantania), "PelipesHungerQuest", 0, "dialogErstesTreffen_Englisch", 5)]
        public void FirstTalkGivesTheQuest(Type type, string quest, int language, string strand, int lines)
        {
            Component npc = null;
            Start(() => npc = Giver(type, lines: lines));
            PlayerPrefs.SetInt("Sprache", language);
            Talk(npc);
            Assert.Contains(strand + " 1", Texts(npc));
            Next(lines - 1);
            Assert.Contains(strand + " " + lines, Texts(npc));
            Next();
            Assert.Equal(1, Quest(Player.save, quest));
            Assert.True(Player.canMove);

            Restart();
            Start();
            Assert.Equal(1, Quest(Player.save, quest));
            NoErrors();
        }

        // Bringing what the quest asks for ends it: the item is taken and the reward given.
        [Theory]
        [InlineData(typeof(NPC_Raupe), 3, "BeerenHungerQuestRaupe", 1, "FullBerryBasket", null, 0)]
        [InlineData(typeof(NPC_SteinGolemEntdecker), 5, "VulkanEntdeckerKristallQuest", 1, "Kristall", "Magnet", 0)]
        [InlineData(typeof(NPC_PelipeAufPlantania), 5, "PelipesHungerQuest", 1, "Laubfisch", null, 1)]
        public void BringingTheItemEndsTheQuest(Type type, int lines, string quest, int state, string item, string reward, int coins)
        {
            Component npc = null;
            Start(() => npc = Giver(type, lines: lines));
            if (npc is NPC_SteinGolemEntdecker golem) golem.kristalleBenötigt = 1;
            typeof(PlayerSaveData).GetField(quest).SetValue(Player.save, state);
            Player.save.Items.Add(item);
            Talk(npc);
            Next(6);
            if (UI.FoundItemPanel.activeSelf) UI.OKButton.onClick.Invoke();
            Host.Run(0.6f);
            Assert.Equal(state + 1, Quest(Player.save, quest));
            Assert.DoesNotContain(item, Player.save.Items);
            if (reward != null) Assert.Contains(reward, Player.save.Items);
            Assert.Equal(coins, Player.save.coinsSaved);
            Assert.True(Player.canMove);
            NoErrors();
        }

        void Leave(Component npc) => Host.Trigger("OnTriggerExit2D", npc.GetComponent<Collider2D>(), Player.GetComponent<Collider2D>());

        // Ragnus the guard, the right answers: the supply drop for Angrus; Angrus takes it (and gives his
        // 100 coins for the first visit); Ragnus then thanks with two elevator keys.
        [Fact]
        public void SupplyDropForAngrus()
        {
            WacheDialogue guard = null;
            NPC_Angrus angrus = null;
            Start(() =>
            {
                guard = Giver<WacheDialogue>("Ragnus");
                guard.DialogueAnim = guard.DialogueUI.GetComponent<Animator>();
                angrus = Giver<NPC_Angrus>("Angrus");
            });
            Talk(guard);
            Next(4);
            Answer("Strang1Antwort1_Englisch", guard.Option1Btn, guard.Option2Btn);
            Next(4);
            Answer("Strang2Antwort1_Englisch", guard.Option1Btn, guard.Option2Btn);
            Next(5);
            Assert.Equal(1, Player.save.BringFoodDeliveryToAngrus);
            Assert.Contains("SupplyDrop", Player.save.Items);
            Leave(guard);

            Talk(angrus);
            Next(5);
            Assert.Equal(2, Player.save.BringFoodDeliveryToAngrus);
            Assert.DoesNotContain("SupplyDrop", Player.save.Items);
            Assert.Equal(100, Player.save.coinsSaved);
            UI.OKButton.onClick.Invoke();
            Host.Run(0.6f);
            Leave(angrus);

            Talk(guard);
            Next(5);
            Assert.Equal(3, Player.save.BringFoodDeliveryToAngrus);
            Assert.Equal(2, Player.save.Dungeon1Keys);
            UI.OKButton.onClick.Invoke();
            Host.Run(0.6f);
            Assert.True(Player.canMove);
            NoErrors();
        }

        // A wrong answer to Ragnus ends the talk; after a restart his next talk starts from the question it ended on.
        [Theory]
        [InlineData("Strang1Antwort2_Englisch", 3, "Strang4_Englisch 1")]
        [InlineData("Strang1Antwort1_Englisch Strang2Antwort2_Englisch", 4, "Strang5_Englisch 1")]
        public void GuardRemembersTheWrongAnswer(string answers, int phase, string greeting)
        {
            WacheDialogue guard = null;
            void Ragnus() => Start(() =>
            {
                guard = Giver<WacheDialogue>("Ragnus");
                guard.DialogueAnim = guard.DialogueUI.GetComponent<Animator>();
            });
            Ragnus();
            Talk(guard);
            foreach (string a in answers.Split(' '))
            {
                Next(4);
                Answer(a, guard.Option1Btn, guard.Option2Btn);
            }
            Next();
            Assert.Equal(phase, guard.save.Phase);
            Assert.True(Player.canMove);

            Restart();
            Ragnus();
            Talk(guard);
            Assert.Equal(greeting, guard.NachrichtTxt.text);
            NoErrors();
        }

        // With the wake-up potion bought, E at Benedikt pours it: he wakes (quest 3), Gilbert moves to his bar
        // and pays 100 coins (quest 4).
        [Fact]
        public void WakingBenediktPaysGilbertsReward()
        {
            NPC_Gilbert gilbert = null;
            NPC_Benedikt benedikt = null;
            Start(() =>
            {
                gilbert = Giver<NPC_Gilbert>("Gilbert");
                benedikt = Giver<NPC_Benedikt>("Benedikt");
                benedikt.gilbert = gilbert;
                Make("Glow").transform.SetParent(benedikt.AufweckTrank.transform);
                benedikt.AufweckTrank.SetActive(false);
            });
            Player.save.WakeUpBenediktQuest = 2;
            Player.save.Items.Add("WakeupPotion");
            Talk(benedikt);
            Assert.DoesNotContain("WakeupPotion", Player.save.Items);
            Host.Run(6.5f);
            Assert.Equal("Strang_Aufgewacht_Englisch 1", benedikt.text.text);
            Assert.Equal(gilbert.BarPosition.position, gilbert.transform.position);
            Next(5);
            Assert.Equal(3, Player.save.WakeUpBenediktQuest);
            Leave(benedikt);

            Talk(gilbert);
            Assert.Equal("Strang_DankenNachAufwachen_Englisch 1", gilbert.text.text);
            Next(5);
            Assert.Equal(4, Player.save.WakeUpBenediktQuest);
            Assert.Equal(100, Player.save.coinsSaved);
            UI.OKButton.onClick.Invoke();
            Host.Run(0.6f);
            Assert.True(Player.canMove);
            NoErrors();
        }

        // The skeleton boys: their first talk shows the key in a camera ride; the talk after it moves them
        // on (phase 2); with all four elevator keys they thank Maki (phase 4), kept after a restart.
        [Fact]
        public void SkeletonBoysShowTheKey()
        {
            NPC_SkeletBoys boys = null;
            void Crypt() => Start(() =>
            {
                boys = Giver<NPC_SkeletBoys>("Skelet Boys");
                boys.Player = Player.gameObject;
                boys.cam = Cam.transform.parent.gameObject;
            });
            Crypt();
            Talk(boys);
            Next(5);
            Host.Run(1.1f);
            Assert.False(Cam.followPlayer);
            Host.AnimationEvent(boys.gameObject, "KameraBeiKeyAngekommen");
            Host.Run(1.1f);
            Host.AnimationEvent(boys.gameObject, "AfterKameraFahrt");
            Host.Run(0.6f);
            Assert.Equal("sentencesWhenFirstMeetNachCutscene_Englisch 1", boys.DialogueText.text);
            Next(5);
            Assert.Equal(2, boys.save.Phase);
            Assert.True(Player.canMove);

            Player.save.Dungeon1Keys = 4;
            Leave(boys);
            Talk(boys);
            Assert.Equal("sentencesWhenKeyFound_Englisch 1", boys.DialogueText.text);
            Next(5);
            Assert.Equal(4, boys.save.Phase);

            Restart();
            Crypt();
            Assert.Equal(4, boys.save.Phase);
            NoErrors();
        }

        // Ludolf, locked out: his talk gives the quest; the key lies in the bush; it opens his door; his
        // thanks give the fishing rod and he stands up by his fishing spot; the gold perch on his wall can be
        // stolen. After a restart all of it stays so.
        [Fact]
        public void LudolfLockedOut()
        {
            NPC_Ludolf ludolf = null;
            SchlüsselImBusch bush = null;
            LudolfTür door = null;
            LudolfsWandFisch wallFish = null;
            void House() => Start(() =>
            {
                door = Giver<LudolfTür>("Ludolfs Tür");
                door.tür = Host.Fill(door.gameObject.AddComponent<RoomDorTrigger>());
                ludolf = Giver<NPC_Ludolf>("Ludolf");
                ludolf.ludolfDoor = door;
                ludolf.TürSkriptVomHaus = door.tür;
                ludolf.standingPos.position = new Vector3(3, 0);
                ludolf.Strang_ZweitesTreffenMitSchlüssel_Englisch = new[] { "My key!",
                    "Since you have fulfilled my wish, you shall get your well-deserved reward!",
                    "You'll have to wait a bit before fishing! I still want to enjoy the moment! Come back when else!" };
                bush = Giver<SchlüsselImBusch>("Busch");
                wallFish = Giver<LudolfsWandFisch>("Wandfisch");
                wallFish.Wandfisch.AddComponent<SpriteRenderer>();
            });
            House();
            Talk(ludolf);
            Next(5);
            Assert.Equal(1, Player.save.AusgesperrtQuestLudolf);
            Leave(ludolf);

            Talk(bush);
            Assert.Equal(2, Player.save.AusgesperrtQuestLudolf);
            Assert.Contains("LudolfKey", Player.save.Items);
            UI.OKButton.onClick.Invoke();
            Host.Run(0.6f);
            Leave(bush);

            Talk(door);
            Answer("Use Key", door.ÖffnenButton, door.VerlassenButton);
            Host.Run(0.4f);
            Assert.True(door.save.geöffnet);
            Assert.True(door.tür.enabled);
            Leave(door);

            Talk(ludolf);
            Next(3);
            Assert.Equal(3, Player.save.AusgesperrtQuestLudolf);
            Assert.DoesNotContain("LudolfKey", Player.save.Items);
            Assert.Contains("FishingRod", Player.save.Items);
            UI.OKButton.onClick.Invoke();
            Host.Run(2.4f);
            Assert.True(ludolf.Fishingspot.activeSelf);
            Assert.Equal(new Vector3(3, 0), ludolf.transform.position);
            Assert.True(Player.canMove);
            Leave(ludolf);

            Talk(wallFish);
            Host.Run(1f);
            Answer("Steal fish", wallFish.ÖffnenButton, wallFish.VerlassenButton);
            Host.Run(0.4f);
            Assert.Contains("Goldbarsch", Player.save.Items);
            Assert.True(Player.canMove);

            Restart();
            House();
            Assert.True(ludolf.Fishingspot.activeSelf);
            Assert.False(wallFish.Wandfisch.activeSelf);
            Assert.True(bush.save.found);
            Assert.Contains("Goldbarsch", Player.save.Items);
            NoErrors();
        }

        // Kalamarius: his first talk teaches the scythe throw; the next gives his letter for Andreju; once
        // Andreju has it, Kalamarius ends the quest with a heart upgrade, and the save keeps it.
        [Fact]
        public void KalamariusLetterForAndreju()
        {
            NPC_Kalamarius kalamarius = null;
            NPC_Andreju andreju = null;
            Start(() =>
            {
                kalamarius = Giver<NPC_Kalamarius>("Kalamarius");
                andreju = Giver<NPC_Andreju>("Andreju");
                Make("Fill").AddComponent<Image>().transform.SetParent(UI.ScytheStrikeCooldownBar.transform);
            });
            Talk(kalamarius);
            Next(5);
            Host.Run(5.2f);
            Assert.True(Player.save.hasScytheThrow);
            Assert.True(kalamarius.GetFähigkeitUI.activeSelf);
            Assert.Equal("SensenWurfName_Englisch", kalamarius.FähigkeitNameText.text);
            Host.Tap("Space");
            Host.Run(0.6f);
            Assert.False(kalamarius.GetFähigkeitUI.activeSelf);
            Assert.True(Player.canMove);

            Leave(kalamarius);
            Talk(kalamarius);
            Next(5);
            Assert.Equal(1, Player.save.AlteBekannteQuest);
            Assert.Contains("Brief", Player.save.Items);
            UI.OKButton.onClick.Invoke();
            Host.Run(0.6f);
            Leave(kalamarius);

            Talk(andreju);
            Assert.Equal("Strang_MitBrief_Englisch 1", andreju.dialogueText.text);
            Next(5);
            Assert.DoesNotContain("Brief", Player.save.Items);
            Leave(andreju);

            int hearts = Player.save.maxLife;
            Talk(kalamarius);
            Next(5);
            Assert.Equal(2, Player.save.AlteBekannteQuest);
            Assert.True(UI.LebenBekommenUI.activeSelf);
            Assert.Equal(hearts + 2, Player.save.maxLife);

            Restart();
            Start(() => Make("Fill").AddComponent<Image>().transform.SetParent(UI.ScytheStrikeCooldownBar.transform));
            Assert.Equal(2, Player.save.AlteBekannteQuest);
            Assert.True(Player.save.hasScytheThrow);
            NoErrors();
        }

        // The pirate with his three pearl necklaces brought: the curse is lifted in a cutscene, the quest
        // ends, the necklaces are his, the ship is Maki's and the screen fades out to the sea with Maki aboard.
        [Fact]
        public void PearlsLiftThePiratesCurse()
        {
            NPC_Pirat pirate = null;
            Start(() =>
            {
                Make("Scene Transition").AddComponent<SceneTrans>().gameObject.AddComponent<Animator>();
                pirate = Giver<NPC_Pirat>("Pirat");
                pirate.PerlenKettenBenötigt = 3;
            });
            Player.save.PiratenFluchQuest = 1;
            Player.save.Items.AddRange(new[] { "Perlenkette", "Perlenkette", "Perlenkette", "Perlenkette" });
            Talk(pirate);
            Host.Run(6.1f);
            Assert.Equal("dialogMitKristallen_Englisch 1", pirate.dialogueText.text);
            Next(5);
            Assert.Equal(2, Player.save.PiratenFluchQuest);
            Assert.Single(Player.save.Items, "Perlenkette");
            Assert.True(Player.save.MakiBesitzteSchiff);
            Assert.True(Player.save.MakiFährtImSchiff);
            Assert.Contains("FadeOut", Object.FindObjectOfType<SceneTrans>().GetComponent<Animator>().Triggered);
            NoErrors();
        }

        // Once the dragon is beaten (quest 2, saved), Bröckli by the shaft thanks Maki and ends the quest.
        [Fact]
        public void GolemThanksAfterTheDragon()
        {
            Start();
            Player.save.VulkanBesiegeDracheQuest = 2;
            Player.Save();
            Restart();
            NPC_SteinGolemNachQuest golem = null;
            Start(() => golem = Giver<NPC_SteinGolemNachQuest>("Bröckli"));
            Assert.True(golem.GetComponent<BoxCollider2D>().enabled);
            Talk(golem);
            Next(5);
            Assert.Equal(3, Player.save.VulkanBesiegeDracheQuest);
            Assert.True(Player.canMove);
            Host.Tap("E");
            Assert.Equal("dialog_NachQuestBeendung_Englisch 1", golem.dialogueText.text);
            NoErrors();
        }

        // The red jackal bandit's diary: with his quest taken, E at the book takes the diary (quest 2); the
        // bandit takes it back for his boots (quest 3), and after a restart the book stays gone.
        [Fact]
        public void TheBanditsDiaryForHisBoots()
        {
            Buch book = null;
            NPC_RotschalBandit bandit = null;
            void Camp() => Start(() =>
            {
                book = Giver<Buch>("Tagebuch");
                book.DiaryUI.SetActive(false);
                bandit = Giver<NPC_RotschalBandit>("Rotschal", lines: 4);
            });
            Camp();
            Player.save.RotschalbanditTagebuchQuest = 1;
            Talk(book);
            Assert.Equal(2, Player.save.RotschalbanditTagebuchQuest);
            Assert.Contains("Tagebuch", Player.save.Items);
            UI.OKButton.onClick.Invoke();
            Host.Run(0.6f);
            Assert.False(book.gameObject.activeSelf);
            Assert.True(Player.canMove);

            Talk(bandit);
            Assert.Equal("dialogMitTagebuch_Englisch 1", bandit.dialogueText.text);
            Next(4);
            Assert.Equal(3, Player.save.RotschalbanditTagebuchQuest);
            Assert.DoesNotContain("Tagebuch", Player.save.Items);
            Assert.Contains("Boots", Player.save.Items);
            UI.OKButton.onClick.Invoke();
            Host.Run(0.6f);
            Assert.True(Player.canMove);

            Restart();
            Camp();
            Assert.Equal(3, Player.save.RotschalbanditTagebuchQuest);
            Assert.Contains("Boots", Player.save.Items);
            Assert.False(book.gameObject.activeSelf);
            NoErrors();
        }
}
}
