/*
 * While the player is inside the trigger, shows a panel with Name and a title in the language
 * stored under the PlayerPrefs key "Sprache". The panel is hidden again on exit.
 */
using UnityEngine;
using TMPro;

public class Statue_ShowMessage : MonoBehaviour
{
    public GameObject TextObject;
    public string Text_Ger;
    public string Text_Eng;
    public string Name;
    public TextMeshProUGUI TitelText;
    public TextMeshProUGUI NameText;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            // Eng
            if (PlayerPrefs.GetInt("Sprache") == 0)
            {
                TitelText.text = Text_Eng;
            }
            // Ger
            if (PlayerPrefs.GetInt("Sprache") == 1)
            {
                TitelText.text = Text_Ger;
            }
            // Any Sprache value other than 0 or 1 leaves the title unchanged. An unset key reads
            // as 0, so English is the default.
            NameText.text = Name;
            TextObject.SetActive(true);
        }

    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            TextObject.SetActive(false);
        }
    }
}
