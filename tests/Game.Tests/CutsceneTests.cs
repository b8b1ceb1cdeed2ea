using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class CutsceneTests : Across
    {
        // J50: the credits after the final fight run faster while jump is held, and their closing
        // animation event takes the game back to the menu (scene 0) with time running again.
        [Fact]
        public void CreditsRunFasterOnJumpAndEndAtTheMenu()
        {
            Animator credits = null;
            Host.SceneBuilders[7] = () =>
            {
                credits = Make("CreditsUI").AddComponent<Animator>();
                credits.gameObject.AddComponent<Credits_Functions>();
            };
            Host.LoadScene(7);
            Host.Press("Space");
            Host.Step();
            Assert.Equal(3f, credits.speed);
            Host.Release("Space");
            Host.Step();
            Assert.Equal(1f, credits.speed);

            Time.timeScale = 0f;
            Host.AnimationEvent(credits.gameObject, "CreditsEnd");
            Host.Step();
            Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
            Assert.Equal(1f, Time.timeScale);
        }

        // The other credits' last animation event also goes home.
        [Fact]
        public void BackHomeAfterCreditsLoadsTheMenu()
        {
            Host.SceneBuilders[3] = () => Make("Credits").AddComponent<BackHomeAfterCredits>();
            Host.LoadScene(3);
            Host.AnimationEvent(GameObject.Find("Credits"), "BackHome");
            Host.Step();
            Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        }

        // A picture cutscene started by its button shows the first picture with the text in the
        // chosen language ("Sprache" 1 German, 0 English), and the next button turns the page.
        [Theory]
        [InlineData(1, "Der Vulkan bricht aus", "Alles ist Asche")]
        [InlineData(0, "The volcano erupts", "All is ash")]
        public void ButtonsTurnTheCutscenePagesInTheChosenLanguage(int sprache, string first, string second)
        {
            PlayerPrefs.SetInt("Sprache", sprache);
            var cutscenes = Host.Fill(Make("CutsceneManager").AddComponent<CutsceneManager>(), 2);
            cutscenes.cutsceneTextsNachVulkanausbruch = new[] { "Der Vulkan bricht aus", "Alles ist Asche" };
            cutscenes.cutsceneTextsNachVulkanausbruch_Englisch = new[] { "The volcano erupts", "All is ash" };
            var start = Make("StartCutscene").AddComponent<Button>();
            start.onClick.AddListener(() => cutscenes.StartCutscene("NachVulkan"));
            var next = Make("Next").AddComponent<Button>();
            next.onClick.AddListener(cutscenes.NextCutscene);

            start.onClick.Invoke();
            Assert.Equal(first, cutscenes.CutsceneText.text);
            Assert.Same(cutscenes.cutsceneImgsNachVulkanausbruch[0], cutscenes.CutsceneImg.sprite);

            next.onClick.Invoke();
            Assert.Equal(second, cutscenes.CutsceneText.text);
            Assert.Same(cutscenes.cutsceneImgsNachVulkanausbruch[1], cutscenes.CutsceneImg.sprite);
        }
    }
}
