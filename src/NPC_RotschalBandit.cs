/*
 * Runs an NPC conversation tied to a quest whose progress is stored in the player's save as
 * RotschalbanditTagebuchQuest, together with a "Tagebuch" entry in the item list. When the player
 * is in trigger range and presses interact, Ansprechen freezes the player, picks a line set from
 * the quest state and the Sprache preference, and queues it. Each continue input in Update
 * dequeues one line through DisplayNextSentence until the queue is empty, and then EndDialogue
 * fades the panel out. Certain displayed lines act as quest hooks: they open quest panels, advance
 * the state or grant the Boots item. The closing step restores player control either directly or,
 * after the reward popup, through closeFoundItemUI and closeUI.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class NPC_RotschalBandit : MonoBehaviour
{
    public GameObject DialogueUI;
    public TextMeshProUGUI dialogueText;
    public TextMeshProUGUI dialogueName;
    public Image dialogueIcon;
    public Sprite RotschalBanditSprite;

    public string[] dialogErstesTreffen;
    public string[] dialogErstesTreffen_Englisch;
    public string[] dialogOhneTagebuch;
    public string[] dialogOhneTagebuch_Englisch;
    public string[] dialogMitTagebuch;
    public string[] dialogMitTagebuch_Englisch;
    public string[] dialogNachQuest;
    public string[] dialogNachQuest_Englisch;

    public GameObject TypeIndicator;
    public Player p;

    public bool inRange;
    /// <summary>
    /// True only while a line is fully shown and waiting. Update requires it before advancing, and
    /// DisplayNextSentence clears it first, so one press advances exactly one line.
    /// </summary>
    public bool TapToContinue;
    /// <summary>
    /// Holds the lines of the current conversation. Ansprechen fills it, and each
    /// DisplayNextSentence call takes one line from it.
    /// </summary>
    public Queue<string> sentences;
    public UIManager ui;

    public Animator InteractionPrompt;


    public void Start()
    {
        sentences = new Queue<string>();
    }
    /// <summary>
    /// Starts a conversation. Setting inRange to false keeps Update from calling this again during
    /// the talk, and clearing the queue stops leftover lines from an earlier talk from showing.
    /// </summary>
    public void Ansprechen()
    {
        InteractionPrompt.SetTrigger("Close");
        Invoke("closePrompt", 0.1f);
        Cursor.visible = true;
        Camera.main.GetComponent<CamerFollow>().NPC = this.gameObject;
        inRange = false;
        dialogueIcon.sprite = RotschalBanditSprite;
        dialogueName.text = "...";
        p.canMove = false;
        p.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        sentences.Clear();
        GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;
        TapToContinue = false;
        DialogueUI.SetActive(true);

        // The quest state selects the line set. State 0 or 1 without Tagebuch gives ErstesTreffen
        // or OhneTagebuch, state 2 with Tagebuch gives MitTagebuch, and state 3 gives NachQuest.
        // Any other combination queues nothing, so DisplayNextSentence ends the dialogue at once.
        if (p.save.RotschalbanditTagebuchQuest == 0 && !p.save.Items.Contains("Tagebuch"))
        {
            // Sprache 1 picks the arrays without a suffix and Sprache 0 picks the _Englisch
            // arrays. Any other stored value enqueues nothing.
            if (PlayerPrefs.GetInt("Sprache", 0) == 1)
            {
                foreach (string sentence in dialogErstesTreffen)
                {
                    sentences.Enqueue(sentence);
                }
            }
            if (PlayerPrefs.GetInt("Sprache", 0) == 0)
            {
                foreach (string sentence in dialogErstesTreffen_Englisch)
                {
                    sentences.Enqueue(sentence);
                }
            }
        }

        else if (p.save.RotschalbanditTagebuchQuest == 1 && !p.save.Items.Contains("Tagebuch"))
        {
            if (PlayerPrefs.GetInt("Sprache", 0) == 1)
            {
                foreach (string sentence in dialogOhneTagebuch)
                {
                    sentences.Enqueue(sentence);
                }
            }
            if (PlayerPrefs.GetInt("Sprache", 0) == 0)
            {
                foreach (string sentence in dialogOhneTagebuch_Englisch)
                {
                    sentences.Enqueue(sentence);
                }
            }
        }

        else if(p.save.RotschalbanditTagebuchQuest == 2 && p.save.Items.Contains("Tagebuch"))
        {
            if (PlayerPrefs.GetInt("Sprache", 0) == 1)
            {
                foreach (string sentence in dialogMitTagebuch)
                {
                    sentences.Enqueue(sentence);
                }
            }
            if (PlayerPrefs.GetInt("Sprache", 0) == 0)
            {
                foreach (string sentence in dialogMitTagebuch_Englisch)
                {
                    sentences.Enqueue(sentence);
                }
            }
            // The MitTagebuch step is committed when the talk starts: the state moves to 3 and
            // Tagebuch leaves the item list before any line is read. Reopening the talk therefore
            // shows the NachQuest lines.
            p.save.RotschalbanditTagebuchQuest = 3;

            p.save.Items.Remove("Tagebuch");

        }

        else if(p.save.RotschalbanditTagebuchQuest == 3)
        {
            if (PlayerPrefs.GetInt("Sprache", 0) == 1)
            {
                foreach (string sentence in dialogNachQuest)
                {
                    sentences.Enqueue(sentence);
                }
            }
            if (PlayerPrefs.GetInt("Sprache", 0) == 0)
            {
                foreach (string sentence in dialogNachQuest_Englisch)
                {
                    sentences.Enqueue(sentence);
                }
            }
        }
        DisplayNextSentence();
    }

    public void DisplayNextSentence()
    {
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Dialog_Tippen(1f);
        TapToContinue = false;
        TypeIndicator.SetActive(false);
        // An empty queue means the last line has already been read, so the dialogue closes instead
        // of showing more text.
        if (sentences.Count == 0 || sentences == null)
        {
            EndDialogue();
            return;
        }
        string sentence = sentences.Dequeue();
        // The third MitTagebuch line, in either language, opens the quest-complete panel. The
        // match is by text rather than position, and it reads index 2 of both arrays, so each
        // needs at least three entries.
        if (sentence == dialogMitTagebuch_Englisch[2] || sentence == dialogMitTagebuch[2])
        {
            ui.StartCoroutine(ui.openTagebuchQuestErledigtUI());
            p.save.RotschalbanditTagebuchQuest = 3;
        }
        dialogueText.text = sentence;
        TypeIndicator.SetActive(true);
        TapToContinue = true;

    }

    float pitchVoice = 1;
 
    /// <summary>
    /// Interact opens a talk only when the player is in range, the panel is hidden and the player
    /// can move. Continue (Space, controller jump or left click) advances only when a line is
    /// waiting.
    /// </summary>
    private void Update()
    {
        if (inRange && Input.GetKeyDown(p.save.InteractKey) && !DialogueUI.activeInHierarchy && p.canMove || inRange && Input.GetButtonDown("ControllerInteract") && !DialogueUI.activeInHierarchy && p.canMove)
        {
            Ansprechen();
        }
        if (TapToContinue && Input.GetKeyDown(KeyCode.Space) && DialogueUI.activeInHierarchy || TapToContinue && Input.GetButtonDown("ControllerJump") && DialogueUI.activeInHierarchy || TapToContinue && Input.GetMouseButtonDown(0) && DialogueUI.activeInHierarchy)
        {
            TapToContinue = false;
            DisplayNextSentence();
        }

    }


    /// <summary>
    /// Runs after the last line has been shown. If the text still on the panel is the fourth
    /// ErstesTreffen line, the quest panel opens and the state becomes 1. The panel then plays its
    /// Out animation and is switched off 0.3 seconds later.
    /// </summary>
    public void EndDialogue()
    {

        if (dialogueText.text == dialogErstesTreffen[3] || dialogueText.text == dialogErstesTreffen_Englisch[3])
        {
            ui.StartCoroutine(ui.openTagebuchQuestUI());
            p.save.RotschalbanditTagebuchQuest = 1;
        }

        Camera.main.GetComponent<CamerFollow>().NPC = null;
        Cursor.visible = false;
        DialogueUI.GetComponent<Animator>().SetTrigger("Out");
        Invoke("deactivateDialogueUI", 0.3f);
    }
    public void deactivateDialogueUI()
    {
        // Checks the text still on the panel. If it is the final MitTagebuch line, the Boots popup
        // is shown and its OK button is rewired to closeFoundItemUI, which restores control later;
        // otherwise control is restored here.
        if (dialogueText.text == dialogMitTagebuch[dialogMitTagebuch.Length -1] || dialogueText.text == dialogMitTagebuch_Englisch[dialogMitTagebuch_Englisch.Length-1])
        {
            p.save.Items.Add("Boots");
            ui.ShowBootsItemPopUp();
            // Removing the old listeners first stops earlier handlers on the shared OK button from
            // firing together with this one.
            ui.OKButton.onClick.RemoveAllListeners();
            ui.OKButton.onClick.AddListener(closeFoundItemUI);
        }
        else
        {
            // Stops any pending closePrompt call so it cannot hide the prompt that is shown again
            // right after.
            CancelInvoke("closePrompt");
            // Turning the prompt object off and on restarts its Animator from the default state,
            // so the prompt reappears while the player is still in range.
            InteractionPrompt.gameObject.SetActive(false);
            InteractionPrompt.gameObject.SetActive(true);
            GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().interactMat;
            inRange = true;
            DialogueUI.SetActive(false);
            p.Save();
            p.canMove = true;
        }
    }
    public void closeFoundItemUI()
    {
        // Invoke counts scaled time, so the time scale is set back to 1 before closeUI is
        // scheduled 0.5 seconds later.
        Time.timeScale = 1;
        ui.FoundItemPanelAnim.SetTrigger("Close");
        Invoke("closeUI", 0.5f);
    }
    /// <summary>
    /// Hides the found-item panel, then performs the same restoration as the non-reward branch of
    /// deactivateDialogueUI.
    /// </summary>
    public void closeUI()
    {
        ui.amountText.gameObject.SetActive(false);
        ui.FoundItemPanel.SetActive(false);
        Cursor.visible = false;

        CancelInvoke("closePrompt");
        InteractionPrompt.gameObject.SetActive(false);
        InteractionPrompt.gameObject.SetActive(true);
        GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().interactMat;
        inRange = true;
        DialogueUI.SetActive(false);
        p.Save();
        p.canMove = true;
    }

    /// <summary>
    /// Entering the trigger makes the NPC interactable: the prompt is shown again and the sprite
    /// switches to the interact material.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            CancelInvoke("closePrompt");
            InteractionPrompt.gameObject.SetActive(false);
            InteractionPrompt.gameObject.SetActive(true);
            inRange = true;
            GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().interactMat;
        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            // The prompt plays its Close animation, and closePrompt deactivates it 0.1 seconds
            // later.
            InteractionPrompt.SetTrigger("Close");
            Invoke("closePrompt", 0.1f);
            inRange = false;
            GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;
        }
    }

    public void closePrompt()
    {
        InteractionPrompt.gameObject.SetActive(false);
    }

}
