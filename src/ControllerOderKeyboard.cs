/*
 * Tracks whether the player is using mouse and keyboard or a gamepad, and shows or hides the Image
 * on the GameObject named "Controller Connected Indicator" to match. In keyboard mode, the first
 * sign of gamepad input switches to gamepad: a movement axis that W, A, S or D do not explain, a
 * trigger, a bumper, the right stick or a controller button. In gamepad mode, a non-joystick key
 * press, mouse movement or a mouse button switches back. Each frame, Update checks only the branch
 * for the current mode.
 */
using UnityEngine;
using UnityEngine.UI;

public class ControllerOderKeyboard : MonoBehaviour
{
    /// <summary>
    /// Defaults to mausUndKeyboard, the first enum member, unless it is set in the Inspector. The
    /// indicator is not updated until the first switch happens.
    /// </summary>
    public input aktuellerInput;

    void Start()
    {
        // Keeps this object and its current mode alive across scene loads. Because the indicator
        // is looked up by name on every switch, the one in the newly loaded scene is found.
        DontDestroyOnLoad(gameObject);
    }

    
    void Update()
    {
        if (aktuellerInput == input.mausUndKeyboard)
        {
            // A nonzero Vertical value while neither W nor S is held is taken as stick input.
            // Horizontal below uses the same test with A and D.
            if (Input.GetAxis("Vertical") != 0 && !Input.GetKey(KeyCode.W) && !Input.GetKey(KeyCode.S))
            {
                SwitchToGamePad();
                aktuellerInput = input.gamepad;
            }

            if (Input.GetAxis("Horizontal") != 0 && !Input.GetKey(KeyCode.A) && !Input.GetKey(KeyCode.D))
            {
                SwitchToGamePad();
                aktuellerInput = input.gamepad;
            }

            // Right-stick, trigger and bumper axes have no keyboard exclusion, so any nonzero
            // reading counts as gamepad use.
            if (Input.GetAxis("ControllerRightStickX") != 0)
            {
                SwitchToGamePad();
                aktuellerInput = input.gamepad;
            }

            if (Input.GetAxis("Right Trigger") != 0)
            {
                SwitchToGamePad();
                aktuellerInput = input.gamepad;
            }

            if (Input.GetAxis("Left Trigger") != 0)
            {
                SwitchToGamePad();
                aktuellerInput = input.gamepad;
            }

            if (Input.GetAxis("Right Bumper") != 0)
            {
                SwitchToGamePad();
                aktuellerInput = input.gamepad;
            }

            if (Input.GetAxis("Left Bumper") != 0)
            {
                SwitchToGamePad();
                aktuellerInput = input.gamepad;
            }

            // Controller buttons are checked with GetButtonDown, so only the frame a button is
            // pressed triggers the switch.
            if (Input.GetButtonDown("ControllerJump"))
            {
                SwitchToGamePad();
                aktuellerInput = input.gamepad;
            }

            if (Input.GetButtonDown("ControllerAttack"))
            {
                SwitchToGamePad();
                aktuellerInput = input.gamepad;
            }

            if (Input.GetButtonDown("ControllerRoll"))
            {
                SwitchToGamePad();
                aktuellerInput = input.gamepad;
            }

            if (Input.GetButtonDown("ControllerInteract"))
            {
                SwitchToGamePad();
                aktuellerInput = input.gamepad;
            }

            if (Input.GetButtonDown("Controller Pause Button"))
            {
                SwitchToGamePad();
                aktuellerInput = input.gamepad;
            }

            if (Input.GetButtonDown("Controller Menu Button"))
            {
                SwitchToGamePad();
                aktuellerInput = input.gamepad;
            }
        }








        else if (aktuellerInput == input.gamepad)
        {
            // Any key press other than a controller button switches back to keyboard. This block is
            // skipped in a frame that just switched to gamepad, so that switch is not undone at once.
            if (Input.anyKeyDown && !JoystickButtonDown())
            {
                SwitchToKeyBoard();
                aktuellerInput = input.mausUndKeyboard;
            }

            // Any mouse movement on either axis, or a press of mouse buttons 0 to 2 below, returns
            // to keyboard mode.
            if (Input.GetAxis("Mouse Y") != 0)
            {
                SwitchToKeyBoard();
                aktuellerInput = input.mausUndKeyboard;
            }

            if (Input.GetAxis("Mouse X") != 0)
            {
                SwitchToKeyBoard();
                aktuellerInput = input.mausUndKeyboard;
            }

            if (Input.GetMouseButtonDown(0))
            {
                SwitchToKeyBoard();
                aktuellerInput = input.mausUndKeyboard;
            }


            if (Input.GetMouseButtonDown(1))
            {
                SwitchToKeyBoard();
                aktuellerInput = input.mausUndKeyboard;
            }


            if (Input.GetMouseButtonDown(2))
            {
                SwitchToKeyBoard();
                aktuellerInput = input.mausUndKeyboard;
            }
        }
    }

    public enum input
    {
        mausUndKeyboard,
        gamepad
    };

    /// <summary>
    /// Needs a GameObject named "Controller Connected Indicator" with an Image in the current
    /// scene; GameObject.Find returns null if no such object exists.
    /// </summary>
    public void SwitchToKeyBoard()
    {
        GameObject.Find("Controller Connected Indicator").GetComponent<UnityEngine.UI.Image>().enabled = false;
    }

    public void SwitchToGamePad()
    {
        GameObject.Find("Controller Connected Indicator").GetComponent<UnityEngine.UI.Image>().enabled = true;
    }

    /// <summary>
    /// Scans JoystickButton0 through JoystickButton19, which are consecutive KeyCode values, and
    /// reports whether any of them was pressed this frame. This keeps controller buttons from
    /// counting as keyboard presses under anyKeyDown.
    /// </summary>
    private bool JoystickButtonDown()
    {
        for (KeyCode k = KeyCode.JoystickButton0; k <= KeyCode.JoystickButton19; k++)
        {
            if (Input.GetKeyDown(k))
            {
                return true;
            }
        }
        return false;
    }
}
