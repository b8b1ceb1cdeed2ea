/*
 * Handles a wall fish the player can steal once. Entering its trigger shows a prompt; interact
 * opens a dialogue whose question types out and then offers steal and leave buttons. Stealing
 * hides the fish, sets geklaut and adds Goldbarsch to the player's items; closing the dialogue
 * saves the player and, after a theft, disables this component. On load a stolen fish stays
 * hidden.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// geklaut becomes true once the fish is stolen.
/// </summary>
[System.Serializable]
public class LudolfsWandFischSaveData
{
    public bool geklaut;
}


public class LudolfsWandFisch : SaveableMonoBehaviour<LudolfsWandFischSaveData>
{
    public GameObject Wandfisch;
    public GameObject DialogueUI;
    public TextMeshProUGUI dialogueText, dialogueName;
    public Image dialogueIcon;
    public Sprite FischSprite;
    public Button ÖffnenButton, VerlassenButton;
    public string KlauenFrage, KlauenFrage_Englisch;
    public GameObject TypeIndicator;
    public Player p;
    public bool inRange, TapToContinue;
    [Range(-3,3)]
    public float pitchVoice = 1;

    public Animator InteractionPrompt;


    protected override void StartPostSaveLoad()
    {
        if (save.geklaut)
        {
            Wandfisch.SetActive(false);
        }
    }

    /// <summary>
    /// PlayerPrefs Sprache picks the texts: 1 gives the German name and question, 0 the English;
    /// any other value leaves the name unchanged and types no question.
    /// </summary>
    public void interagiereMitFisch()
    {
        InteractionPrompt.SetTrigger("Close");
        Invoke(nameof(closePrompt), 0.1f);
        dialogueIcon.sprite = FischSprite;
        if (PlayerPrefs.GetInt("Sprache", 0) == 1)
        {
            dialogueName.text = "Gold Barsch";
        }
        if (PlayerPrefs.GetInt("Sprache", 0) == 0)
        {
            dialogueName.text = "Gold perch";
        }

        DialogueUI.SetActive(true);
        p.canMove = false;
        p.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        // Clearing listeners first keeps repeated interactions from stacking handlers on the
        // buttons.
        ÖffnenButton.onClick.RemoveAllListeners();
        VerlassenButton.onClick.RemoveAllListeners();
        ÖffnenButton.onClick.AddListener(klaueFisch);
        VerlassenButton.onClick.AddListener(DialogSchließen);
        // Once stolen or hidden, the dialogue opens with no question typed.
        if (!save.geklaut && Wandfisch.activeInHierarchy)
        {
            if (PlayerPrefs.GetInt("Sprache", 0) == 1)
            {
                StartCoroutine(TypeSentence(KlauenFrage));
            }
            if (PlayerPrefs.GetInt("Sprache", 0) == 0)
            {
                StartCoroutine(TypeSentence(KlauenFrage_Englisch));
            }
        }

    }

    /// <summary>
    /// Reveals three characters per fixed-update step: a ten-character sentence shows 3, 6, 9, then
    /// 10 characters. An empty sentence never brings in the answers.
    /// </summary>
    public IEnumerator TypeSentence(string sentence)
    {
        TypeIndicator.SetActive(false);
        dialogueText.text = "";
        TapToContinue = false;
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Dialog_Tippen(pitchVoice);
        var textEnumerator = sentence.GetEnumerator();
        bool haveCharacters = textEnumerator.MoveNext();
        while (haveCharacters)
        {
            string word = "";
            for (int i = 0; i < 3 && haveCharacters; i++)
            {
                word = word + textEnumerator.Current.ToString();
                haveCharacters = textEnumerator.MoveNext();
            }

            dialogueText.text += word;

            // Only the two steal questions bring in the answer buttons, once the typed text equals
            // the whole sentence.
            if (sentence == KlauenFrage_Englisch || sentence == KlauenFrage)
            {
                if (dialogueText.text == sentence)
                {
                    DialogueUI.GetComponent<Animator>().SetTrigger("AnswersIn");
                    if (PlayerPrefs.GetInt("Sprache", 0) == 1)
                    {

                        ÖffnenButton.GetComponentInChildren<TextMeshProUGUI>().text = "Fisch Klauen";
                        VerlassenButton.GetComponentInChildren<TextMeshProUGUI>().text = "Verlassen";

                    }
                    if (PlayerPrefs.GetInt("Sprache", 0) == 0)
                    {

                        ÖffnenButton.GetComponentInChildren<TextMeshProUGUI>().text = "Steal fish";
                        VerlassenButton.GetComponentInChildren<TextMeshProUGUI>().text = "Leave";
                    }
                }
            }
            yield return new WaitForFixedUpdate();
        }
    }

    void Update()
    {
        // && binds tighter than ||, so either input needs inRange and canMove; canMove is false
        // while the dialogue is open, blocking re-entry.
        if(inRange == true && Input.GetKeyDown(p.save.InteractKey) && p.canMove == true || inRange == true && Input.GetButtonDown("ControllerInteract") && p.canMove == true)
        {
            interagiereMitFisch();
        }

        // TypeSentence clears TapToContinue at its start.
        if (TapToContinue && Input.GetKeyDown(KeyCode.Space) || TapToContinue && Input.GetButtonDown("ControllerJump"))
        {
            TapToContinue = false;
            DialogueUI.GetComponent<Animator>().SetTrigger("Out");
            Invoke(nameof(deactivateDialogueUI), 0.3f);
        }
    }

    public void DialogSchließen()
    {
        DialogueUI.GetComponent<Animator>().SetTrigger("Out");
        Invoke(nameof(deactivateDialogueUI), 0.3f);
    }

    /// <summary>
    /// Runs 0.3 seconds after the Out trigger. If the fish remains, the prompt is re-shown as on
    /// trigger entry; otherwise disabling the component stops Update polling input.
    /// </summary>
    public void deactivateDialogueUI()
    {
        p.canMove = true;
        DialogueUI.SetActive(false);
        p.Save();
        if (!save.geklaut)
        {
            // Cancelling the pending closePrompt keeps it from hiding the prompt just re-shown;
            // toggling the object off and on restarts its Animator.
            CancelInvoke(nameof(closePrompt));
            InteractionPrompt.gameObject.SetActive(false);
            InteractionPrompt.gameObject.SetActive(true);
            inRange = true;
            Wandfisch.GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().interactMat;
        }
        else
        {
            inRange = false;
            Wandfisch.GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;
            enabled = false;
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player") && Wandfisch.activeInHierarchy)
        {
            CancelInvoke(nameof(closePrompt));
            InteractionPrompt.gameObject.SetActive(false);
            InteractionPrompt.gameObject.SetActive(true);
            inRange = true;
            Wandfisch.GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().interactMat;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            InteractionPrompt.SetTrigger("Close");
            Invoke(nameof(closePrompt), 0.1f);
            inRange = false;
            Wandfisch.GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;
            // Leaving also drops every listener on the UI Manager's OK button.
            GameObject.Find("UI Manager").GetComponent<UIManager>().OKButton.onClick.RemoveAllListeners();
        }
    }

    public void closePrompt()
    {
        InteractionPrompt.gameObject.SetActive(false);
    }

    /// <summary>
    /// Called by the steal button; the flag and item are set before DialogSchließen, so they are in
    /// place when deactivateDialogueUI calls p.Save.
    /// </summary>
    public void klaueFisch()
    {
        FindObjectOfType<AchievementManager>().ACH_Thief();
        Wandfisch.SetActive(false);
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Dart_PfeilWerfen();
        save.geklaut = true;
        p.save.Items.Add("Goldbarsch");
        DialogSchließen();

    }


}
