using System;
using System.Linq;
using UnityEngine;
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

        // J16: Quentin's quiz won: the map pop-up, the map in the inventory, his phase saved; after a
        // restart he greets his quiz pro.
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
            UI.OkMapUpgradedBtn.onClick.Invoke();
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

        // The map pop-up holds the player still (kinematic); its OK button, which Quentin takes over,
        // lets the player fall and move again.
        [Fact]
        public void QuentinsMapLetsThePlayerGo()
        {
            Library();
            UpToTheQuiz();
            WinTheQuiz();
            Assert.True(Player.GetComponent<Rigidbody2D>().isKinematic);
            UI.OkMapUpgradedBtn.onClick.Invoke();
            Assert.False(Player.GetComponent<Rigidbody2D>().isKinematic);
            Assert.Equal(1f, Time.timeScale);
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
    }
}
