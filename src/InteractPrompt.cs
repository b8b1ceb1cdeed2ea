/*
 * Each frame, sets img to the keyboard or controller sprite to match SaveManager.aktuellerInput;
 * any other input value leaves the sprite unchanged. The SaveManager is looked up again on every
 * enable.
 */
using UnityEngine;
using UnityEngine.UI;

public class InteractPrompt : MonoBehaviour
{
    public Sprite controllerSprite;
    public Sprite keyboardSprite;
    public SaveManager save;
    public Image img;
    private void OnEnable()
    {
        save = FindObjectOfType<SaveManager>();
    }
    void Update()
    {
        if(save.aktuellerInput == SaveManager.input.mausUndKeyboard)
        {
            img.sprite = keyboardSprite;
        }
        else
        {
            if(save.aktuellerInput == SaveManager.input.gamepad)
            { img.sprite = controllerSprite; }
        }
    }
}
