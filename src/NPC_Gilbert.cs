/*
 * Runs one NPC's conversation. The saved WakeUpBenediktQuest value picks the set of lines, and the
 * PlayerPrefs "Sprache" value picks the language. Update watches for the interact input while the
 * player is in the trigger, and for advance inputs while a line is shown. StartDialogue locks the
 * player, fills the shared sentences queue and shows the first line; each DisplayNextSentence then
 * dequeues one more until the queue is empty. EndDialogue fades the panel, and 0.3 s later
 * DeactivateDialogueUI frees the player, moves the quest from 0 to 1 or from 3 to 4, and calls
 * p.Save(). The trigger callbacks and closePrompt manage the interaction prompt and the highlight
 * material.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.Collections.Generic;

public class NPC_Gilbert : MonoBehaviour
{
    /// <summary>
    /// Each strand comes as a pair: the plain array is used when PlayerPrefs "Sprache" is 1, and
    /// the _Englisch array when it is 0.
    /// </summary>
    [TextArea(3, 10)]
    public string[] Strang_VorQuest;
    [TextArea(3, 10)]
    public string[] Strang_VorQuest_Englisch;

    [TextArea(3, 10)]
    public string[] Strang_NachQuestGebenOhneTrank;
    [TextArea(3, 10)]
    public string[] Strang_NachQuestGebenOhneTrank_Englisch;

    [TextArea(3, 10)]
    public string[] Strang_NachQuestGebenMitTrank;
    [TextArea(3, 10)]
    public string[] Strang_NachQuestGebenMitTrank_Englisch;


    /// <summary>
    /// Played for quest value 3 through the "Nach Quest Belohnen" phase; when that dialogue closes,
    /// the value is raised to 4, so these lines play once.
    /// </summary>
    [TextArea(3, 10)]
    public string[] Strang_DankenNachAufwachen;
    [TextArea(3, 10)]
    public string[] Strang_DankenNachAufwachen_Englisch;

    [TextArea(3, 10)]
    public string[] Strang_NachQuest;
    [TextArea(3, 10)]
    public string[] Strang_NachQuest_Englisch;


    public Animator DialogueUI;
    public Player p;
    /// <summary>
    /// True only while the player is in the trigger and no dialogue is open; Update requires it
    /// before the interact input can start a talk.
    /// </summary>
    public bool inRange = false;
    /// <summary>
    /// Set only once a line is on screen, and cleared at the start of each DisplayNextSentence, so
    /// one press advances exactly one line.
    /// </summary>
    public bool TapToContinue = false;
    /// <summary>
    /// Lines still to show in the current talk; StartDialogue rebuilds it and DisplayNextSentence
    /// drains it.
    /// </summary>
    public Queue<string> sentences;

    public Sprite DialogueIcon;
    public TextMeshProUGUI nameText;
    public Image DialoguePortrait;
    public TextMeshProUGUI text;
    public UIManager ui;

    public Transform BarPosition;
    public GameObject TypeIndicator;
    public Animator InteractionPrompt;

    // Start is called before the first frame update
    void Start()
    {
        sentences = new Queue<string>();
        
        //Position Gilbert an der Bar, wenn er geweckt ist
        if(p.save.WakeUpBenediktQuest > 2)
        {
            // Quest values 3 and 4 move the NPC to BarPosition when the scene starts, instead of
            // leaving it where it was placed.
            gameObject.transform.position = BarPosition.position;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // A talk starts only when the player is in range and free to move; StartDialogue clears
        // both inRange and p.canMove, so pressing again mid-talk does nothing.
        if (inRange && Input.GetKeyDown(p.save.InteractKey) && p.canMove || inRange && Input.GetButtonDown("ControllerInteract") && p.canMove)
        {
            chooseAndStartDialog();
        }
        // Space, the controller jump button or a left click advances the talk, but only while a
        // line is fully shown.
        if (TapToContinue && Input.GetKeyDown(KeyCode.Space) || TapToContinue && Input.GetButtonDown("ControllerJump") || TapToContinue && Input.GetMouseButtonDown(0))
        {
            DisplayNextSentence();
        }
    }

    public void chooseAndStartDialog()
    {
        // Quest values 0 to 4 each map to one phase string, which StartDialogue compares
        // literally; any other value starts no dialogue.
        if(p.save.WakeUpBenediktQuest == 0)
        {
            StartDialogue("Vor Quest");
        }
        else if (p.save.WakeUpBenediktQuest == 1)
        {
            StartDialogue("Nach Quest geben ohne Trank");
        }
        else if (p.save.WakeUpBenediktQuest == 2)
        {
            StartDialogue("Nach Quest geben mit Trank");
        }
        else if (p.save.WakeUpBenediktQuest == 3)
        {
            StartDialogue("Nach Quest Belohnen");
        }
        else if (p.save.WakeUpBenediktQuest == 4)
        {
            StartDialogue("Nach Quest");
        }
    }

    public void StartDialogue(string Phase)
    {
        // The prompt gets its close trigger now, and closePrompt disables it 0.1 s later unless a
        // trigger enter or the end of the dialogue cancels that Invoke.
        InteractionPrompt.SetTrigger("Close");
        Invoke("closePrompt", 0.1f);

        Camera.main.GetComponent<CamerFollow>().NPC = this.gameObject;
        Cursor.visible = true;
        // The player is stopped outright: the running animation is turned off, velocity is zeroed
        // and movement stays locked until DeactivateDialogueUI.
        p.GetComponent<Movement>().TestAnim.SetBool("Running", false);
        p.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
        p.canMove = false;
        GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;

        // Cleared so that Update cannot restart the talk; DeactivateDialogueUI sets it again,
        // because trigger exits are ignored while the panel is active.
        inRange = false;



        sentences.Clear();

        if (!DialogueUI.gameObject.activeInHierarchy)
        {
            DialogueUI.gameObject.SetActive(true);
            nameText.text = "Gilbert";
            DialoguePortrait.sprite = DialogueIcon;
        }

        // Each phase copies its matching array into the queue by language. A "Sprache" value other
        // than 0 or 1, or an empty array, leaves the queue empty, so the DisplayNextSentence call
        // below ends the talk at once.
        if (Phase == "Vor Quest")
        {
            if (PlayerPrefs.GetInt("Sprache") == 1)
            {
                foreach (string sentence in Strang_VorQuest)
                {
                    sentences.Enqueue(sentence);
                }
            }
            if (PlayerPrefs.GetInt("Sprache") == 0)
            {
                foreach (string sentence in Strang_VorQuest_Englisch)
                {
                    sentences.Enqueue(sentence);
                }
            }
        }
        else if (Phase == "Nach Quest geben ohne Trank")
        {
            if (PlayerPrefs.GetInt("Sprache") == 1)
            {
                foreach (string sentence in Strang_NachQuestGebenOhneTrank)
                {
                    sentences.Enqueue(sentence);
                }
            }
            if (PlayerPrefs.GetInt("Sprache") == 0)
            {
                foreach (string sentence in Strang_NachQuestGebenOhneTrank_Englisch)
                {
                    sentences.Enqueue(sentence);
                }
            }
        }
        else if (Phase == "Nach Quest geben mit Trank")
        {
            if (PlayerPrefs.GetInt("Sprache") == 1)
            {
                foreach (string sentence in Strang_NachQuestGebenMitTrank)
                {
                    sentences.Enqueue(sentence);
                }
            }
            if (PlayerPrefs.GetInt("Sprache") == 0)
            {
                foreach (string sentence in Strang_NachQuestGebenMitTrank_Englisch)
                {
                    sentences.Enqueue(sentence);
                }
            }
        }
        else if (Phase == "Nach Quest Belohnen")
        {
            if (PlayerPrefs.GetInt("Sprache") == 1)
            {
                foreach (string sentence in Strang_DankenNachAufwachen)
                {
                    sentences.Enqueue(sentence);
                }
            }
            if (PlayerPrefs.GetInt("Sprache") == 0)
            {
                foreach (string sentence in Strang_DankenNachAufwachen_Englisch)
                {
                    sentences.Enqueue(sentence);
                }
            }
        }
        else if (Phase == "Nach Quest")
        {
            if (PlayerPrefs.GetInt("Sprache") == 1)
            {
                foreach (string sentence in Strang_NachQuest)
                {
                    sentences.Enqueue(sentence);
                }
            }
            if (PlayerPrefs.GetInt("Sprache") == 0)
            {
                foreach (string sentence in Strang_NachQuest_Englisch)
                {
                    sentences.Enqueue(sentence);
                }
            }
        }

        DisplayNextSentence();
    }

    private float pitchVoice = 1;
    public void DisplayNextSentence()
    {
        // Every advance first plays the typing sound and zeroes the player's velocity again.
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Dialog_Tippen(1);
        p.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
        TypeIndicator.SetActive(false);
        TapToContinue = false;
        // An empty queue ends the conversation; TapToContinue stays false, so further presses are
        // ignored.
        if (sentences.Count == 0 || sentences == null)
        {
            EndDialogue();
            return;
        }

        string sentence = sentences.Dequeue();

        text.text = sentence;

        // The quest-complete UI is tied to the exact text of this line in either language; editing
        // that sentence in the inspector stops the UI from opening.
        if(sentence == "Hörst du das? Ich auch nicht! Endlich ist dieses Geschnarrche weg. Vielleicht bekomme ich dann jetzt auch wieder mehr Gäste." || sentence == "Do you hear that? Me neither! This snoring is finally over! Maybe I'll get more customers now.")
        {
            ui.StartCoroutine(ui.openGilbertQuestErledigtUI());
        }

        // Turned on last, so the indicator and the advance input come back only after the new text
        // is in place.
        TapToContinue = true;
        TypeIndicator.SetActive(true);
    }

    public void EndDialogue()
    {
        // Undoes the camera and cursor changes that StartDialogue made. The 0.3 s Invoke keeps the
        // panel object active while its "Out" trigger runs.
        Camera.main.GetComponent<CamerFollow>().NPC = null;
        Cursor.visible = false;
        DialogueUI.SetTrigger("Out");
        Invoke("DeactivateDialogueUI", 0.3f);


    }
    public void DeactivateDialogueUI()
    {
        p.canMove = true;
        DialogueUI.gameObject.SetActive(false);
        // Value 3: shows the 100-coin popup, replaces every OK listener so that only
        // closeFoundItemUI runs, and sets the quest to 4.
        if (p.save.WakeUpBenediktQuest == 3)
        {
            //Item wird aufgehoben
            ui.ShowCoinsItemPopUp(100);
            ui.OKButton.onClick.RemoveAllListeners();
            ui.OKButton.onClick.AddListener(closeFoundItemUI);


            p.save.WakeUpBenediktQuest = 4;
        }
        else if (p.save.WakeUpBenediktQuest == 0)
        {
            // Value 0: opens the quest UI and sets the quest to 1, then makes the NPC interactable
            // again, as the last branch does.
            ui.StartCoroutine(ui.openGilbertQuestUI());
            p.save.WakeUpBenediktQuest = 1;  
            
            inRange = true;
            GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().interactMat;
            CancelInvoke("closePrompt");
            InteractionPrompt.gameObject.SetActive(false);
            InteractionPrompt.gameObject.SetActive(true);

        }
        else
        {
            // Trigger exits were ignored while the panel was active, so range, highlight and
            // prompt are restored directly.
            inRange = true;
            GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().interactMat;
            CancelInvoke("closePrompt");
            InteractionPrompt.gameObject.SetActive(false);
            InteractionPrompt.gameObject.SetActive(true);
        }

        // Runs after the quest value may have changed, so the 0-to-1 and 3-to-4 steps reach
        // p.Save().
        p.Save();

    }



    public void closeFoundItemUI()
    {
        // Puts the time scale back to 1, then gives the found-item panel 0.5 s for its close
        // trigger before closeUI disables it.
        Time.timeScale = 1;
        ui.FoundItemPanelAnim.SetTrigger("Close");
        Invoke("closeUI", 0.5f);
    }

    public void closeUI()
    {
        // Restarts the prompt and returns the cursor and movement to their state outside a
        // dialogue.
        CancelInvoke("closePrompt");
        InteractionPrompt.gameObject.SetActive(false);
        InteractionPrompt.gameObject.SetActive(true);
        ui.amountText.gameObject.SetActive(false);
        ui.FoundItemPanel.SetActive(false);
        p.GetComponent<Player>().canMove = true;
        Cursor.visible = false;
    }
 



    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Entering or leaving counts only while no dialogue panel is active, so the prompt and
        // highlight stay as StartDialogue left them.
        if (collision.gameObject.CompareTag("Player") && !DialogueUI.gameObject.activeInHierarchy)
        {
            // Cancelling a pending closePrompt and toggling the prompt off and on restarts its
            // Animator. A quick exit and re-entry therefore shows the prompt again instead of
            // hiding it 0.1 s later.
            CancelInvoke("closePrompt");
            InteractionPrompt.gameObject.SetActive(false);
            InteractionPrompt.gameObject.SetActive(true);
            inRange = true;
            GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().interactMat;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player") && !DialogueUI.gameObject.activeInHierarchy)
        {
            // The close trigger plays first; closePrompt disables the object 0.1 s later.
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
