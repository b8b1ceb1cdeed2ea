/*
 * Runs the stone golem's conversation from dragon quest stage 2 on, the stage at which
 * NPC_SteinGolem removes itself. Below stage 2, Start and OnEnable hide it by disabling its
 * BoxCollider2D and the renderers in sprites, while the GameObject stays active. Ansprechen fills
 * the shared sentences queue by stage and Sprache, and Update advances it through
 * DisplayNextSentence. EndDialogue hands over to deactivateDialogueUI after 0.3 s. Passing the
 * second first-meeting line completes the quest at stage 3, after which the golem plays its
 * after-quest lines.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;


public class NPC_SteinGolemNachQuest : MonoBehaviour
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
    public string[] dialog_NachQuestBeendung;
    [TextArea(3, 10)]
    public string[] dialog_NachQuestBeendung_Englisch;

    public GameObject TypeIndicator;

    public Player p;

    public bool inRange, TapToContinue;

    public Queue<string> sentences;

    public UIManager ui;

    /// <summary>
    /// Renderers whose material switches between normal and highlight; sprites holds the renderers
    /// that activate and deactivate switch on and off.
    /// </summary>
    public SpriteRenderer[] spritesToHighlight;
    public SpriteRenderer[] sprites;

    public Animator InteractionPrompt;
    float pitchVoice = 1f;

    public void Start()
    {
        sentences = new Queue<string>();

        if(this.p.save.VulkanBesiegeDracheQuest < 2)
        {
            deactivate();
        }
        else
		{
            activate();
        }
    }

    void OnEnable()
    {
        if (this.p.save.VulkanBesiegeDracheQuest < 2)
        {
            deactivate();
        }
        else
        {
            activate();
        }
    }

    /// <summary>
    /// With the collider off, no trigger callbacks fire, so inRange stays false and the golem
    /// cannot be spoken to; any open prompt is closed.
    /// </summary>
    public void deactivate()
    {
        InteractionPrompt.SetTrigger("Close");
        Invoke("closePrompt", 0.1f);

        this.GetComponent<BoxCollider2D>().enabled = false;

        foreach (var item in sprites)
        {
            item.enabled = false;
        }
    }

    public void activate()
    {
        this.GetComponent<BoxCollider2D>().enabled = true;

        foreach (var item in sprites)
        {
            item.enabled = true;
        }
    }

    public void Ansprechen()
    {
        InteractionPrompt.SetTrigger("Close");
        Invoke("closePrompt", 0.1f);

        Cursor.visible = true;
        Camera.main.GetComponent<CamerFollow>().NPC = transform.gameObject;

        inRange = false;

        // Set dialog portrait image and name

        dialogueIcon.sprite = SteingolemSprite;
        dialogueName.text = "Bröckli";

        p.canMove = false;
        p.GetComponent<Rigidbody2D>().velocity = Vector2.zero;


        // Clear previous dialogue
        sentences.Clear();

        foreach (var item in spritesToHighlight)
        {
            item.material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;

        }


        TapToContinue = false;

        DialogueUI.SetActive(true);
        
        // Stages up to 2 play the first meeting and write 1 into the stage, which the completion
        // check in DisplayNextSentence later raises to 3. Stage 3 and above play the after-quest
        // lines.
        if(p.save.VulkanBesiegeDracheQuest <= 2)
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

            p.save.VulkanBesiegeDracheQuest = 1;
        }
        else if (p.save.VulkanBesiegeDracheQuest >= 3)
        {
            if (PlayerPrefs.GetInt("Sprache", 0) == 1)
            {
                foreach (string sentence in dialog_NachQuestBeendung)
                {
                    sentences.Enqueue(sentence);
                }
            }

            if (PlayerPrefs.GetInt("Sprache", 0) == 0)
            {
                foreach (string sentence in dialog_NachQuestBeendung_Englisch)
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

        // Checks the line still on screen, not the next one. With lines A, B, C, the press that
        // replaces B with C finds B shown, so stage 3 and the completion UI come with that press.
        // This runs before the empty-queue exit, so it also fires when B is the last line. Both
        // first-meeting arrays need at least two entries.
        if (dialogueText.text == dialogErstesTreffen[1] || dialogueText.text == dialogErstesTreffen_Englisch[1])
        {
            //Quest beendet
            p.save.VulkanBesiegeDracheQuest = 3;
            ui.StartCoroutine(ui.openBesiegeDenDrachenQuestErledigtUI());
        }

        // An empty queue ends the conversation instead of showing a line.
        if (sentences.Count == 0 || sentences == null)
        {
            EndDialogue();
            return;
        }

        string sentence = sentences.Dequeue();

        dialogueText.text = sentence;

        TypeIndicator.SetActive(true);
        TapToContinue = true;

    }





    void Update()
    {
        // Because && binds tighter than ||, either interact input opens the dialog, each needing
        // the player in range, the dialog closed and movement allowed.
        if (inRange && Input.GetKeyDown(p.save.InteractKey) && DialogueUI.activeInHierarchy == false && p.canMove == true || inRange && Input.GetButtonDown("ControllerInteract") && DialogueUI.activeInHierarchy == false && p.canMove == true)
        {
            Ansprechen();
        }

        // Advances by one line on Space, controller jump or left click while a line waits and the
        // dialog is visible.
        if(TapToContinue && Input.GetKeyDown(KeyCode.Space) && DialogueUI.activeInHierarchy == true || TapToContinue && Input.GetButtonDown("ControllerJump") && DialogueUI.activeInHierarchy == true || TapToContinue && Input.GetMouseButtonDown(0) && DialogueUI.activeInHierarchy == true)
        {
            TapToContinue = false;
            DisplayNextSentence();
        }
    }

    public void EndDialogue()
    {
        // Closing changes no quest stage here; completion happens in DisplayNextSentence.
        Camera.main.GetComponent<CamerFollow>().NPC = null;

        Cursor.visible = false;

        DialogueUI.GetComponent<Animator>().SetTrigger("Out");
        Invoke("deactivateDialogueUI", 0.3f);
    }

    public void deactivateDialogueUI()
    {
        // Cancels a pending prompt hide and toggles the prompt off and on so it shows again for
        // the player still in the trigger.
        CancelInvoke("closePrompt");
        InteractionPrompt.gameObject.SetActive(false);
        InteractionPrompt.gameObject.SetActive(true);

        foreach (var item in spritesToHighlight)
        {
            item.material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().interactMat;

        }

        inRange = true;
        DialogueUI.SetActive(false);
        // The save written here includes stage 3 if the completion line was passed.
        p.Save();
        p.canMove = true;
    }




    /// <summary>
    /// Only colliders tagged Player count; the prompt restarts, inRange is set and the highlight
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

            foreach (var item in spritesToHighlight)
            {
                item.material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().interactMat;

            }
        }
    }


    /// <summary>
    /// Reverses OnTriggerEnter2D: closes the prompt, clears inRange and removes the highlight.
    /// </summary>
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            InteractionPrompt.SetTrigger("Close");
            Invoke("closePrompt", 0.1f);

            inRange = false;


            foreach (var item in spritesToHighlight)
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
