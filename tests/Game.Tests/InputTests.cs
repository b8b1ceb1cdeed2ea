/*
 * Checks how the game tells pad from keyboard and mouse, and how the touch and dialogue controls
 * behave, all through the simulated host. LoadLevel registers a builder for scene 1, loads that
 * scene and steps one frame. Signal then feeds in one input and steps again, so the detectors have
 * seen it before anything is asserted. The switching tests read the SaveManager's aktuellerInput,
 * the indicator's enabled flag and the prompt's sprite. The dialogue, handheld and on-screen
 * button tests skip LoadLevel and build their own objects in the current scene.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Rendering;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class InputTests : Across
    {
        /// <summary>
        /// Assigned only inside the scene-1 builder, so they stay null until LoadLevel has loaded
        /// that scene.
        /// </summary>
        SaveManager saver;
        InteractPrompt prompt;
        Image indicator;

        // A level (scene 1) with the SaveManager, the input indicator and an interaction prompt.
        void LoadLevel()
        {
            // The builder runs when scene 1 loads, which is why the fields are filled by the time
            // LoadScene returns.
            Host.SceneBuilders[1] = () =>
            {
                saver = Make("SaveManager").AddComponent<SaveManager>();
                // No reference is kept here; the pad button test looks this detector up by type.
                Make("ControllerOderKeyboard").AddComponent<ControllerOderKeyboard>();
                indicator = Make("Controller Connected Indicator").AddComponent<Image>();
                // Hidden at the start, so an enabled indicator can only come from a switch to the
                // pad.
                indicator.enabled = false;
                prompt = Host.Fill(Make("Prompt").AddComponent<InteractPrompt>());
            };
            Host.LoadScene(1);
            // One frame runs the new scene's components before the first assertion.
            Host.Step();
        }

        void Signal(string kind, string name)
        {
            // An axis is held at 1 for one frame and then set back to 0. The extra step below
            // leaves the axis at rest when the assertions run.
            if (kind == "axis") { Host.SetAxis(name, 1f); Host.Step(); Host.SetAxis(name, 0f); }
            else Host.Tap(name);
            Host.Step();
        }

        // J51: moving the stick switches to the pad (indicator on, pad prompt); a key switches back.
        [Fact]
        public void PromptsFollowThePadAndTheKeyboard()
        {
            LoadLevel();
            // Before any input, the prompt shows the keyboard sprite.
            Assert.Same(prompt.keyboardSprite, prompt.img.sprite);

            Signal("axis", "Horizontal");
            // One pulse of the Horizontal axis is enough to switch the saved input kind to the
            // pad.
            Assert.Equal(SaveManager.input.gamepad, saver.aktuellerInput);
            Assert.Same(prompt.controllerSprite, prompt.img.sprite);
            Assert.True(indicator.enabled);

            // A single tap of E brings everything back to keyboard and mouse.
            Signal("key", "E");
            Assert.Equal(SaveManager.input.mausUndKeyboard, saver.aktuellerInput);
            Assert.Same(prompt.keyboardSprite, prompt.img.sprite);
            Assert.False(indicator.enabled);
        }

        /// <summary>
        /// Covers pad sticks, a trigger and pad buttons; every one of them must count as pad input.
        /// </summary>
        [Theory]
        [InlineData("axis", "ControllerRightStickX")]
        [InlineData("axis", "Left Trigger")]
        [InlineData("button", "ControllerJump")]
        [InlineData("button", "Controller Menu Button")]
        public void PadInputSwitchesToThePad(string kind, string name)
        {
            LoadLevel();
            Signal(kind, name);
            Assert.Equal(SaveManager.input.gamepad, saver.aktuellerInput);
            Assert.True(indicator.enabled);
        }

        [Theory]
        [InlineData("key", "Mouse0")]
        [InlineData("axis", "Mouse X")]
        public void MouseInputSwitchesBackToTheKeyboard(string kind, string name)
        {
            LoadLevel();
            // Switches to the pad first, so the mouse input has something to switch back from.
            Signal("button", "ControllerJump");
            Signal(kind, name);
            Assert.Equal(SaveManager.input.mausUndKeyboard, saver.aktuellerInput);
            Assert.False(indicator.enabled);
        }

        // To the engine a pad's button is also a joystick key: pressing one keeps the pad in use.
        [Fact]
        public void APadButtonSwitchesToThePadAndKeepsIt()
        {
            LoadLevel();
            // This test reads the detector's own aktuellerInput and enum, not the SaveManager's.
            var detector = Object.FindObjectOfType<ControllerOderKeyboard>();
            // Two passes: in each, the pad button and JoystickButton0 go down together and are
            // released. The second pass checks that the joystick key doesn't undo the switch once
            // the pad is already in use.
            for (int i = 0; i < 2; i++)
            {
                Host.Press("ControllerJump");
                Host.Press("JoystickButton0");
                Host.Step();
                Host.Release("ControllerJump");
                Host.Release("JoystickButton0");
                Host.Step();
                Assert.Equal(ControllerOderKeyboard.input.gamepad, detector.aktuellerInput);
            }
        }

        // W moves the Vertical axis too, but walking with the keys is no pad.
        [Fact]
        public void WalkingWithTheKeysStaysOnTheKeyboard()
        {
            LoadLevel();
            Host.Press("W");
            // W stays held for two frames and is never released.
            Host.Step(2);
            Assert.Equal(SaveManager.input.mausUndKeyboard, saver.aktuellerInput);
            Assert.False(indicator.enabled);
        }

        // With the answers up, the stick moves the selection to the right answer and jump clicks it.
        [Fact]
        public void TheStickSelectsADialogueAnswerAndJumpClicksIt()
        {
            // There is no level here; the sound, the EventSystem and the answer manager are built
            // in the current scene.
            MakeSound();
            Make("EventSystem").AddComponent<EventSystem>();
            var answers = Host.Fill(Make("Answers").AddComponent<ControllerAntwortManager>());
            // The revive button is moved under an inactive "GameOver" object, and the shop,
            // elevator and found-item panels are closed, leaving only the dialogue answers open.
            answers.ReviveBtn.transform.SetParent(Make("GameOver").transform);
            answers.ReviveBtn.transform.parent.gameObject.SetActive(false);
            answers.ShopUI.SetActive(false);
            answers.AufzugUI.SetActive(false);
            answers.FoundItemUI.SetActive(false);
            bool clicked = false;
            answers.AntwortBtnRechts.onClick.AddListener(() => clicked = true);

            // The first frame selects the left answer.
            Host.Step();
            Assert.Same(answers.AntwortBtnLinks.gameObject, EventSystem.current.currentSelectedGameObject);
            // One frame of Horizontal at 1 moves the selection to the right answer.
            Host.SetAxis("Horizontal", 1f);
            Host.Step();
            Host.SetAxis("Horizontal", 0f);
            Assert.Same(answers.AntwortBtnRechts.gameObject, EventSystem.current.currentSelectedGameObject);
            // The jump tap clicks whichever button is selected; the listener shows it was the
            // right one.
            Host.Tap("ControllerJump");
            Assert.True(clicked);
        }

        // Handheld only: the desktop-only objects hide, the camera's post-processing is off, and the
        // on-screen buttons click on touch-down.
        [Theory]
        [InlineData(DeviceType.Handheld, false)]
        [InlineData(DeviceType.Desktop, true)]
        public void HandheldHidesDesktopControlsAndEffects(DeviceType device, bool shown)
        {
            // The device is set before the objects exist, so their checks see it from their first
            // frame.
            Host.Device = device;
            var keyHints = Make("Key Hints");
            keyHints.AddComponent<DeactivateOnMobile>();
            var volume = Make("Main Camera").AddComponent<Volume>();
            volume.gameObject.AddComponent<CameraMobileChecker>();
            Host.Step();
            // On Handheld both expectations are false: the hints are inactive and the volume is
            // disabled.
            Assert.Equal(shown, keyHints.activeSelf);
            Assert.Equal(shown, volume.enabled);
        }

        [Fact]
        public void AnOnScreenButtonClicksOnTouchDown()
        {
            var button = Make("Jump Button").AddComponent<Button>();
            bool clicked = false;
            button.onClick.AddListener(() => clicked = true);
            // The handler is called directly with a fresh event. The click must come from
            // pointer-down alone, with no pointer-up.
            IPointerDownHandler touch = button.gameObject.AddComponent<customMobileButton>();
            touch.OnPointerDown(new PointerEventData(EventSystem.current));
            Assert.True(clicked);
        }
    }
}
