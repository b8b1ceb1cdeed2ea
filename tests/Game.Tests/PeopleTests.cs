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
            Host.Run(2f);
            Assert.True(Player.canMove);
            SteamUserStats.GetAchievement("ACH_Pet_The_Dog", out bool petted);
            Assert.True(petted);
            Host.Trigger("OnTriggerExit2D", near.GetComponent<Collider2D>(), Player.GetComponent<Collider2D>());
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
                zone.FähigkeitName_Englisch = "Dash";
            });
            Host.Trigger("OnTriggerEnter2D", zone.GetComponent<Collider2D>(), Player.GetComponent<Collider2D>());
            Assert.True(UI.TutorialAnim.gameObject.activeSelf);
            Assert.Equal("Dash", UI.tutorialName.text);
            Assert.Same(zone.video, GameObject.Find("Tutorial Video Player").GetComponent<UnityEngine.Video.VideoPlayer>().clip);
            Assert.False(Player.canMove);
            Host.Run(2.1f);
            Host.Tap("Space");
            Host.Step(40);
            Assert.False(UI.TutorialAnim.gameObject.activeSelf);
            Assert.True(Player.canMove);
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
                boars.moveRight = false;
            });
            UI.openHammerHeadSharkTutorial();
            Host.Run(2.1f);
            Host.Tap("Space");
            Host.Step(40);
            MoveInDirection boar = Object.FindObjectOfType<MoveInDirection>();
            Assert.NotNull(boar);
            Assert.False(boar.moveRight);
            Assert.True(Player.canMove);
            NoErrors();
        }
    }
}
