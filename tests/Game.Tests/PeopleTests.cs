/*
 * Tests for the jobs that involve people and creatures: petting the dog, tutorial zones, the boar
 * event, villager dialogue, the input prompt and freeing Temu. Each test builds its objects inside
 * the callback passed to Start, so locals declared as null beforehand are only read after Start
 * returns. It then drives the scene with trigger messages, key taps, and stretches of play time
 * from Host. It checks the player's movement flag, UI objects, and save data. Villager and the two
 * fields it sets are shared set-up for the dialogue tests and must run before those tests touch
 * the villager or the manager.
 */
using System.Collections.Generic;
using Steamworks;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class PeopleTests : People
    {
        // J18: the dog's trigger shows the prompt, E pets it (achievement, hearts), then the player moves
        // again; leaving closes the prompt.
        [Fact]
        public void PettingTheDog()
        {
            Hund_Movement dog = null;
            PetDog_Trigger near = null;
            Start(() =>
            {
                GameObject go = Make("Hund");
                go.transform.position = new Vector3(2, 0);
                go.AddComponent<Rigidbody2D>();
                go.AddComponent<AudioSource>();
                dog = Host.Fill(go.AddComponent<Hund_Movement>());
                // The dog follows the player's transform, and its walking range of -10 to 10
                // contains its start at x = 2.
                dog.Player = Player.transform;
                dog.xLeftLimit = -10;
                dog.xRightLimit = 10;
                near = Make("Pet Trigger").AddComponent<PetDog_Trigger>();
                near.gameObject.AddComponent<BoxCollider2D>();
                near.hund = dog;
            });
            Host.Trigger("OnTriggerEnter2D", near.GetComponent<Collider2D>(), Player.GetComponent<Collider2D>());
            Assert.True(dog.InteractionPrompt.gameObject.activeSelf);
            Host.Tap("E");
            Assert.False(Player.canMove);
            Assert.True(dog.pettingDog);
            // Two seconds of play are enough for the petting to finish and give movement back.
            Host.Run(2f);
            Assert.True(Player.canMove);
            // Only the out flag is checked, not the call's return value, so the achievement must
            // be set by the time petting ends.
            SteamUserStats.GetAchievement("ACH_Pet_The_Dog", out bool petted);
            Assert.True(petted);
            Host.Trigger("OnTriggerExit2D", near.GetComponent<Collider2D>(), Player.GetComponent<Collider2D>());
            // A short run of play lets the prompt close before the check.
            Host.Run(0.2f);
            Assert.False(dog.InteractionPrompt.gameObject.activeSelf);
            NoErrors();
        }
    
        // J19: walking into a tutorial zone shows its video and text once; after 2 s Space closes it.
        [Fact]
        public void TutorialShowsOnce()
        {
            TutorialTrigger zone = null;
            Start(() =>
            {
                zone = Host.Fill(Make("Dash Tutorial").AddComponent<TutorialTrigger>());
                zone.gameObject.AddComponent<BoxCollider2D>();
                // The English ability name is the text the tutorial heading is expected to show.
                zone.FähigkeitName_Englisch = "Dash";
            });
            Host.Trigger("OnTriggerEnter2D", zone.GetComponent<Collider2D>(), Player.GetComponent<Collider2D>());
            Assert.True(UI.TutorialAnim.gameObject.activeSelf);
            Assert.Equal("Dash", UI.tutorialName.text);
            // Assert.Same compares references, so the scene's video player must hold the zone's
            // own clip object.
            Assert.Same(zone.video, GameObject.Find("Tutorial Video Player").GetComponent<UnityEngine.Video.VideoPlayer>().clip);
            Assert.False(Player.canMove);
            // Space cannot close the tutorial before two seconds, so the run goes just past that
            // mark. The 40 frames afterwards let the panel finish closing.
            Host.Run(2.1f);
            Host.Tap("Space");
            Host.Step(40);
            Assert.False(UI.TutorialAnim.gameObject.activeSelf);
            Assert.True(Player.canMove);
            // A second entry into the same zone leaves the panel shut, which is what makes the
            // tutorial show only once.
            Host.Trigger("OnTriggerEnter2D", zone.GetComponent<Collider2D>(), Player.GetComponent<Collider2D>());
            Assert.False(UI.TutorialAnim.gameObject.activeSelf);
            NoErrors();
        }

        // Closing the Hammerhai tutorial starts the boar event: a boar runs in and the player moves again.
        [Fact]
        public void HammerhaiTutorialBringsTheBoar()
        {
            WildschweinManager boars = null;
            Start(() =>
            {
                boars = Host.Fill(Make("Wildschwein Manager").AddComponent<WildschweinManager>());
                boars.Wildschwein.AddComponent<Rigidbody2D>();
                boars.Wildschwein.AddComponent<MoveInDirection>();
                Prefab(boars.Wildschwein);
                // The direction is set on the manager, and the spawned boar is later expected to
                // carry the same value.
                boars.moveRight = false;
            });
            // The Hammerhai tutorial is opened directly on the UI, with no trigger zone involved.
            UI.openHammerHeadSharkTutorial();
            Host.Run(2.1f);
            Host.Tap("Space");
            Host.Step(40);
            // This file does not import System, so Object is UnityEngine.Object. FindObjectOfType
            // returns only an object that is active in the scene.
            MoveInDirection boar = Object.FindObjectOfType<MoveInDirection>();
            Assert.NotNull(boar);
            Assert.False(boar.moveRight);
            Assert.True(Player.canMove);
            NoErrors();
        }
    
        /// <summary>
        /// xUnit creates a new instance of the class for each test, so these fields never carry
        /// over from one test to another.
        /// </summary>
        DialogueTrigger villager;
        DialogueManager talk;

        void Villager() => Start(() =>
        {
            talk = Host.Fill(Make("Dialogue Manager").AddComponent<DialogueManager>());
            // The dialogue box gets an Animator and starts closed, because starting a talk is what
            // opens it.
            talk.dialogueUI.AddComponent<Animator>();
            talk.dialogueUI.SetActive(false);
            villager = Host.Fill(Make("Villager").AddComponent<DialogueTrigger>());
            villager.gameObject.AddComponent<BoxCollider2D>();
            // Both languages hold the same two lines in the same order, so a line's index means
            // the same sentence in either language.
            villager.dialogue = new Dialogue
            {
                charName = "Ludwig",
                sentencesEnglisch = new[] { "Hello!", "Nice weather." },
                sentencesDeutsch = new[] { "Hallo!", "Schönes Wetter." },
            };
        });

        // J15: E beside a villager starts the talk, Space turns the lines, the last one ends it and the
        // prompt comes back.
        [Fact]
        public void TalkingToAVillager()
        {
            Villager();
            Host.Trigger("OnTriggerEnter2D", villager.GetComponent<Collider2D>(), Player.GetComponent<Collider2D>());
            Host.Tap("E");
            Assert.Equal("Ludwig", talk.nameText.text);
            Assert.Equal("Hello!", talk.dialogueText.text);
            Assert.False(Player.canMove);
            // Each Space press moves to the next line.
            Host.Tap("Space");
            Assert.Equal("Nice weather.", talk.dialogueText.text);
            Host.Step();
            Host.Tap("Space");
            // The tap on the last line ends the talk. 0.6 s of play lets the box close before
            // movement and the prompt are checked.
            Host.Run(0.6f);
            Assert.False(talk.dialogueUI.activeSelf);
            Assert.True(Player.canMove);
            Assert.True(villager.InteractionPrompt.gameObject.activeSelf);
            NoErrors();
        }

        // The lines come in the language chosen in the menu (PlayerPrefs "Sprache": 0 English, 1 German).
        [Theory]
        [InlineData(0, "Hello!")]
        [InlineData(1, "Hallo!")]
        public void DialogueSpeaksTheChosenLanguage(int language, string line)
        {
            Villager();
            // The language is written after the scene is built but before E is pressed, so it only
            // needs to be in PlayerPrefs by the time the talk starts.
            PlayerPrefs.SetInt("Sprache", language);
            Host.Trigger("OnTriggerEnter2D", villager.GetComponent<Collider2D>(), Player.GetComponent<Collider2D>());
            Host.Tap("E");
            Assert.Equal(line, talk.dialogueText.text);
        }

        // The interaction prompt shows the pad's button once the pad is used, and the key again after a key press.
        [Fact]
        public void PromptFollowsTheInputInUse()
        {
            InteractPrompt prompt = null;
            Start(() =>
            {
                prompt = Host.Fill(Make("Prompt").AddComponent<InteractPrompt>());
            });
            // The axis is held for two frames so the prompt switches to the pad's sprite. The axis
            // is then zeroed before the key press, so that only the keyboard counts as used.
            Host.SetAxis("Horizontal", 1);
            Host.Step(2);
            Assert.Same(prompt.controllerSprite, prompt.img.sprite);
            Host.SetAxis("Horizontal", 0);
            Host.Tap("E");
            Host.Step();
            Assert.Same(prompt.keyboardSprite, prompt.img.sprite);
            NoErrors();
        }
    
        // J17: the key from the locked room opens Temu's cell: the cutscene plays, the key is spent and
        // Temu's thanks finish the quest.
        [Fact]
        public void CellKeyFreesTemu()
        {
            NPC_Temu temu = null;
            TemuTrigger cell = null;
            GameObject key = null;
            Start(() =>
            {
                temu = Host.Fill(Make("Temu Manager").AddComponent<NPC_Temu>());
                temu.Player = Player.gameObject;
                temu.ui = UI;
                temu.TextPhase1_Englisch = temu.TextPhase1_Deutsch = new[] { "Help me!" };
                temu.TextPhase3_Englisch = new[] { "You found the key!", "Thank you!" };
                temu.TextPhase3_Deutsch = new[] { "Du hast den Schlüssel!", "Danke!" };
                // Builds one room trigger. Each trigger has a plain BoxCollider2D plus a second
                // BoxCollider2D used as its EventCollider. All seven rooms are wired, even though
                // the test only enters the cell.
                TemuTrigger Trigger(string name, TemuTrigger.Raum room)
                {
                    TemuTrigger t = Host.Fill(Make(name).AddComponent<TemuTrigger>());
                    t.gameObject.AddComponent<BoxCollider2D>();
                    t.TemuManager = temu;
                    t.currentRoom = room;
                    t.EventCollider = t.gameObject.AddComponent<BoxCollider2D>();
                    return t;
                }
                temu.ZellentraktTrigger = Trigger("Zellentrakt", TemuTrigger.Raum.Zellentrakt);
                temu.TemusZelleTrigger = cell = Trigger("Zelle", TemuTrigger.Raum.TemusZelle);
                temu.AufzugRaumTrigger = Trigger("Aufzug", TemuTrigger.Raum.AufzugRaum);
                temu.WasserraumTrigger = Trigger("Wasser", TemuTrigger.Raum.WasserRaum);
                temu.VorBossTrigger = Trigger("VorBoss", TemuTrigger.Raum.VorBoss);
                temu.NachBossTrigger = Trigger("NachBoss", TemuTrigger.Raum.NachBoss);
                temu.StrandTrigger = Trigger("Strand", TemuTrigger.Raum.AmStrand);
                key = Make("Cell Key");
                key.AddComponent<SpriteRenderer>();
                key.AddComponent<BoxCollider2D>();
                // Host.Fill returns the component, so its item type can be set in the same
                // statement.
                Host.Fill(key.AddComponent<Item_PickUp>()).item = Item_PickUp.itemType.CellKey;
            });
            cell.save.heared = true; // Maki has talked to Temu in his cell before
            // A value of 1 puts the quest at the key-hunting stage. The final check expects 2 once
            // Temu has thanked the player.
            Player.save.FindTemusCellKey = 1;

            Host.Trigger("OnTriggerEnter2D", key.GetComponent<Collider2D>(), Player.GetComponent<Collider2D>());
            // Pressing OK closes the found-item panel that picking up the key opened. The
            // following run gives that panel time to close.
            UI.OKButton.onClick.Invoke();
            Host.Run(0.6f);
            Host.Trigger("OnTriggerEnter2D", cell.GetComponent<Collider2D>(), Player.GetComponent<Collider2D>());
            // The key is spent as soon as the cell is entered, before the cutscene ends.
            Assert.DoesNotContain("CellKey", Player.save.Items);
            Assert.False(Player.canMove);
            // Just over three seconds of play cover the cutscene, after which Temu's phase-three
            // lines are on screen.
            Host.Run(3.1f);
            Assert.Equal("You found the key!", temu.DialogueText.text);
            Host.Tap("Space");
            Assert.Equal("Thank you!", temu.DialogueText.text);
            Assert.Equal(2, Player.save.FindTemusCellKey);
            NoErrors();
        }
    }
}
