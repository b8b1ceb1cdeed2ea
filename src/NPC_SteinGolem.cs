/*
 * Runs the conversation with a stone golem that blocks a shaft until the dragon quest stage
 * VulkanBesiegeDracheQuest reaches 2. A trigger collider tracks whether the player stands nearby.
 * Update opens the dialog on interact input and advances it on confirm input. Ansprechen freezes
 * the player and fills the shared sentences queue by quest stage and the Sprache preference, and
 * DisplayNextSentence dequeues one line per press. EndDialogue plays the exit animation, then
 * deactivateDialogueUI saves and restores movement. From stage 2 on, the golem deactivates itself,
 * hides SchachtBlock and shows Leiter.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;


public class NPC_SteinGolem : MonoBehaviour
{

    public GameObject DialogueUI;
    public TextMeshProUGUI dialogueText;
    public TextMeshProUGUI dialogueName;
    public Image dialogueIcon;
    public Sprite SteingolemSprite;

    [TextArea(3, 10)]
    public string[] dialogErstesTreffen;
    [TextArea(3, 10)]
    public string[] dialogErstesTreffen_Englisch;

    [TextArea(3, 10)]
    public string[] dialogOhneBossBesiegt;
    [TextArea(3, 10)]
    public string[] dialogOhneBossBesiegt_Englisch;

    public GameObject TypeIndicator;

    public Player p;

    public bool inRange, TapToContinue;

    /// <summary>
    /// Lines still to show in the current conversation; created in Start, then cleared and refilled
    /// by each Ansprechen call.
    /// </summary>
    public Queue<string> sentences;

    public UIManager ui;

    public SpriteRenderer[] sprites;

    public GameObject Leiter;

    public Animator InteractionPrompt;
    float pitchVoice = 1f;


    public GameObject SchachtBlock;
    public void Start()
    {
        sentences = new Queue<string>();

        // From stage 2 on, the blocker hides, the ladder appears and the golem deactivates its own
        // GameObject, so its Update and trigger callbacks no longer run.
        if(this.p.save.VulkanBesiegeDracheQuest >= 2)
        {
            SchachtBlock.SetActive(false);
            Leiter.SetActive(true);
            this.gameObject.SetActive(false);
        }
        else
		{
            SchachtBlock.SetActive(true);
            Leiter.SetActive(false);
        }
    }

    /// <summary>
    /// Repeats the Start check each time the object is enabled again, because Start runs only once
    /// per object; it does not touch sentences, which Start may not have created yet.
    /// </summary>
    void OnEnable()
    {
        if (this.p.save.VulkanBesiegeDracheQuest >= 2)
        {
            SchachtBlock.SetActive(false);
            Leiter.SetActive(true);
            this.gameObject.SetActive(false);
        }
        else
        {
            SchachtBlock.SetActive(true);
            Leiter.SetActive(false);
        }
    }

    public void Ansprechen()
    {
        // Plays the prompt's Close animation and hides its GameObject 0.1 s later;
        // deactivateDialogueUI cancels this call if it is still pending.
        InteractionPrompt.SetTrigger("Close");
        Invoke("closePrompt", 0.1f);

        Cursor.visible = true;
        Camera.main.GetComponent<CamerFollow>().NPC = transform.gameObject;

        // Cleared so the interact branch in Update cannot reopen the dialog; deactivateDialogueUI
        // sets it back when the talk ends.
        inRange = false;

        // Set dialog portrait image and name

        dialogueIcon.sprite = SteingolemSprite;
        dialogueName.text = "Bröckli";

        p.canMove = false;
        // Zeroing the velocity keeps the player from sliding on while movement is off.
        p.GetComponent<Rigidbody2D>().velocity = Vector2.zero;


        // Clear previous dialogue
        sentences.Clear();

        foreach (var item in sprites)
        {
            item.material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;

        }


        TapToContinue = false;

        DialogueUI.SetActive(true);
        // Stage 0 plays the first meeting and moves the stage to 1, and stage 1 plays the
        // reminder. Sprache 1 picks the unsuffixed arrays and 0, the default, picks the _Englisch
        // ones. Any other stage or language value leaves the queue empty, so the call below ends
        // the dialog at once.
        if (p.save.VulkanBesiegeDracheQuest == 0)
        {
            //Update den Quest auf PlayerPrefs -> Save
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

            // Only written to the save object here; it reaches storage when deactivateDialogueUI
            // calls p.Save.
            p.save.VulkanBesiegeDracheQuest = 1;
        }
        else if (p.save.VulkanBesiegeDracheQuest == 1)
        {
            if (PlayerPrefs.GetInt("Sprache", 0) == 1)
            {
                foreach (string sentence in dialogOhneBossBesiegt)
                {
                    sentences.Enqueue(sentence);
                }
            }

            if (PlayerPrefs.GetInt("Sprache", 0) == 0)
            {
                foreach (string sentence in dialogOhneBossBesiegt_Englisch)
                {
                    sentences.Enqueue(sentence);
                }
            }
        }

        DisplayNextSentence();
        
    }

    public void DisplayNextSentence()
    {
        // The typing sound plays before the empty check, so it also sounds on the press that
        // closes the dialog.
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Dialog_Tippen(1f);
        TapToContinue = false;

        TypeIndicator.SetActive(false);

        if (sentences.Count == 0 || sentences == null)
        {
            EndDialogue();
            return;
        }

        string sentence = sentences.Dequeue();

        dialogueText.text = sentence;

        TypeIndicator.SetActive(true);
        // Set only once the new line is on screen, so Update's confirm branch advances by exactly
        // one line per press.
        TapToContinue = true;

    }





    void Update()
    {
        // Because && binds tighter than ||, this reads as keyboard interact or controller
        // interact, each needing the player in range, the dialog closed and movement allowed.
        if (inRange && Input.GetKeyDown(p.save.InteractKey) && DialogueUI.activeInHierarchy == false && p.canMove == true || inRange && Input.GetButtonDown("ControllerInteract") && DialogueUI.activeInHierarchy == false && p.canMove == true)
        {
            Ansprechen();
        }

        // Space, the controller jump button or a left click advance the dialog, but only while a
        // line waits and the dialog is visible.
        if(TapToContinue && Input.GetKeyDown(KeyCode.Space) && DialogueUI.activeInHierarchy == true || TapToContinue && Input.GetButtonDown("ControllerJump") && DialogueUI.activeInHierarchy == true || TapToContinue && Input.GetMouseButtonDown(0) && DialogueUI.activeInHierarchy == true)
        {
            TapToContinue = false;
            DisplayNextSentence();
        }
    }

    public void EndDialogue()
    {
        // Compares the last line shown with the final line of both first-meeting arrays, so
        // neither may be empty. A match opens the quest UI and unlocks the crystal quest at stage
        // 1.
        if (dialogueText.text == dialogErstesTreffen[dialogErstesTreffen.Length-1] || dialogueText.text == dialogErstesTreffen_Englisch[dialogErstesTreffen_Englisch.Length-1])
        {
            //Öffne Quest UI
            ui.StartCoroutine(ui.openBesiegeDenDrachenQuestUI());

            //Kristall Entdecker Quest auch direkt freischalten.
            p.save.VulkanEntdeckerKristallQuest = 1;
        }

        Camera.main.GetComponent<CamerFollow>().NPC = null;

        Cursor.visible = false;

        DialogueUI.GetComponent<Animator>().SetTrigger("Out");
        Invoke("deactivateDialogueUI", 0.3f);
    }

    public void deactivateDialogueUI()
    {
        // Cancels a prompt hide still pending from Ansprechen and toggles the prompt off and on so
        // it shows again, since the player is still inside the trigger.
        CancelInvoke("closePrompt");
        InteractionPrompt.gameObject.SetActive(false);
        InteractionPrompt.gameObject.SetActive(true);

        foreach (var item in sprites)
        {
            item.material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().interactMat;

        }

        // Movement comes back last, after the save; with DialogueUI inactive this re-arms the
        // interact branch in Update.
        inRange = true;
        DialogueUI.SetActive(false);
        p.Save();
        p.canMove = true;
    }




    /// <summary>
    /// Only colliders tagged Player count; the prompt restarts and the highlight material is
    /// applied.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            CancelInvoke("closePrompt");
            InteractionPrompt.gameObject.SetActive(false);
            InteractionPrompt.gameObject.SetActive(true);

            inRange = true;

            foreach (var item in sprites)
            {
                item.material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().interactMat;

            }
        }
    }


    /// <summary>
    /// Undoes OnTriggerEnter2D: closes the prompt, clears inRange and removes the highlight.
    /// </summary>
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            InteractionPrompt.SetTrigger("Close");
            Invoke("closePrompt", 0.1f);

            inRange = false;


            foreach (var item in sprites)
            {
                item.material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;

            }

        }
    }

    public void closePrompt()
    {
        InteractionPrompt.gameObject.SetActive(false);
    }

}
