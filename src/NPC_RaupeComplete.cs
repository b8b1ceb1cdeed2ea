/*
 * Runs a quest NPC's dialogue. When the player is inside its trigger and presses interact, it
 * freezes the player and fills a sentence queue from one of three dialogue sets, chosen by the
 * saved quest stage and the language setting. Update watches input both to start the dialogue and
 * to advance it, and DisplayNextSentence ends it once the queue is empty. EndDialogue and the
 * delayed deactivateDialogueUI then open quest UI based on the last shown sentence, restore
 * movement and save. The state they share is p.save.BeerenHungerQuestRaupe: 0 not met, 1 quest
 * given, 2 basket delivered.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

[System.Serializable]
public class NPC_RaupeSaveData { }

public class NPC_Raupe : SaveableMonoBehaviour<NPC_RaupeSaveData>
{
    //UI
    public GameObject DialogueUI;
    public TextMeshProUGUI dialogueText;
    public TextMeshProUGUI dialogueName;
    public Image dialogueIcon;
    public Sprite RaupeSprite;
    public SpriteRenderer[] spriteR;

    //Variablen
    public string[] dialogErstesTreffen;
    public string[] dialogErstesTreffen_Englisch;
    public string[] dialogOhneBeerenKorb;
    public string[] dialogOhneBeerenKorb_Englisch;
    public string[] dialogMitBeerenKorb;
    public string[] dialogMitBeerenKorb_Englisch;
    public GameObject TypeIndicator;
    public Player p;
    public bool inRange;
    public bool TapToContinue;

    /// <summary>
    /// Holds the lines still to show for the current dialogue; it is cleared and refilled on each
    /// Ansprechen.
    /// </summary>
    public Queue<string> sentences;
    public UIManager ui;

    //Camera
    public GameObject Kopf;
    public Animator InteractionPrompt;
    public BoxCollider2D HitBoxCollider;
    public BoxCollider2D InteractCollider;



    /// <summary>
    /// Creates the queue, finds the Player and applies the saved quest stage to colliders and
    /// animation.
    /// </summary>
    protected override void StartPostSaveLoad()
    {
        sentences = new Queue<string>();

        p = FindObjectOfType<Player>();
        if (p != null)
        {
            CheckForState();
        }

    }
    private void OnEnable()
    {
        // p is still null on the first enable, so this only reapplies the stage on later
        // re-enables.
        if (p != null)
        {
            CheckForState();
        }
    }
    public void CheckForState()
    {
        // From stage 2 on, the NPC stays in its "Oben" pose and cannot be hit, approached or
        // highlighted again.
        if (p.save.BeerenHungerQuestRaupe >= 2)  /* Wenn wir den Korb gebracht haben */
        {
            InteractCollider.enabled = false;
            HitBoxCollider.enabled = false;
            GetComponent<Animator>().SetTrigger("Oben");
            InteractionPrompt.gameObject.SetActive(false);
            inRange = false;
            foreach (SpriteRenderer sprite in spriteR)
            {
                sprite.material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;
            }

        }
        else
        {
            InteractCollider.enabled = true;
            HitBoxCollider.enabled = true;
            GetComponent<Animator>().SetTrigger("Idle");
        }
    }

    public void NotInteractableAnymore()
    {

    }

    //Interaktions Mit Npc
    public void Ansprechen()
    {
        // The prompt plays its close animation and is hidden 0.1 s later.
        InteractionPrompt.SetTrigger("Close");
        Invoke("closePrompt", 0.1f);
        Cursor.visible = true;
        Camera.main.GetComponent<CamerFollow>().NPC = Kopf;

        inRange = false;

        dialogueIcon.sprite = RaupeSprite;
        dialogueName.text = "Orugama";


        // The player is frozen until deactivateDialogueUI sets canMove back.
        p.canMove = false;
        p.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        sentences.Clear();
        foreach (SpriteRenderer sprite in spriteR)
        {
            sprite.material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;
        }
        TapToContinue = false;

        DialogueUI.SetActive(true);


        if (p.save.BeerenHungerQuestRaupe == 0)
        {
            // A "Sprache" value of 1 picks the arrays without the _Englisch suffix, and 0 picks
            // the _Englisch ones. Any other value enqueues nothing, so DisplayNextSentence ends
            // the dialogue at once.
            if (PlayerPrefs.GetInt("Sprache", 0) == 1)
            {
                foreach (string dialog in dialogErstesTreffen)
                {
                    sentences.Enqueue(dialog);
                }
            }
            if (PlayerPrefs.GetInt("Sprache", 0) == 0)
            {
                foreach (string dialog in dialogErstesTreffen_Englisch)
                {
                    sentences.Enqueue(dialog);
                }
            }

            // Meeting the NPC moves the stage from 0 to 1 right away, before the lines are read.
            p.save.BeerenHungerQuestRaupe = 1;
        }
        else if (p.save.BeerenHungerQuestRaupe == 1 && !p.save.Items.Contains("FullBerryBasket"))
        {
            if (PlayerPrefs.GetInt("Sprache", 0) == 1)
            {
                foreach (string dialog in dialogOhneBeerenKorb)
                {
                    sentences.Enqueue(dialog);
                }
            }
            if (PlayerPrefs.GetInt("Sprache", 0) == 0)
            {
                foreach (string dialog in dialogOhneBeerenKorb_Englisch)
                {
                    sentences.Enqueue(dialog);
                }
            }

        }
        else if (p.save.BeerenHungerQuestRaupe == 1 && p.save.Items.Contains("FullBerryBasket"))
        {
            if (PlayerPrefs.GetInt("Sprache", 0) == 1)
            {
                foreach (string dialog in dialogMitBeerenKorb)
                {
                    sentences.Enqueue(dialog);
                }
            }
            if (PlayerPrefs.GetInt("Sprache", 0) == 0)
            {
                foreach (string dialog in dialogMitBeerenKorb_Englisch)
                {
                    sentences.Enqueue(dialog);
                }
            }

            // Delivering the basket both advances the stage to 2 and removes the item from the
            // saved inventory.
            p.save.BeerenHungerQuestRaupe = 2;
            p.save.Items.Remove("FullBerryBasket");
        }


        DisplayNextSentence();
    }
    public void DisplayNextSentence()  //Naechster Satz
    {
        // The typing sound also plays on the final call that only ends the dialogue.
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Dialog_Tippen(1);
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
        // Only now does Update accept a continue press, so one press cannot skip a line before it
        // is shown.
        TapToContinue = true;

    }


    private void Update()
    {
        // A dialogue starts only while in range, with no dialogue open and the player free to
        // move, via the saved interact key or the controller button.
        if ((inRange && Input.GetKeyDown(p.save.InteractKey) && DialogueUI.activeInHierarchy == false && p.canMove == true) || (inRange && Input.GetButtonDown("ControllerInteract") && DialogueUI.activeInHierarchy == false && p.canMove == true)) //Beginne Dialog
        {
            Ansprechen();
        }

        // Space, the controller jump button or the left mouse button all advance the dialogue.
        if ((TapToContinue && Input.GetKeyDown(KeyCode.Space) && DialogueUI.activeInHierarchy == true) || (TapToContinue && Input.GetButtonDown("ControllerJump") && DialogueUI.activeInHierarchy == true || (TapToContinue && Input.GetMouseButtonDown(0) && DialogueUI.activeInHierarchy == true))) //Naechster Satz
        {
            TapToContinue = false;
            DisplayNextSentence();
        }


    }
    public void EndDialogue()
    {
        // The last shown line is compared with element 2 of the first-meeting arrays. When they
        // match, the quest UI opens. Both arrays must have at least three entries.
        if (dialogueText.text == dialogErstesTreffen[2] || dialogueText.text == dialogErstesTreffen_Englisch[2])
        {
            ui.StartCoroutine(ui.openBeerenhungerQuestUI());
            p.save.BeerenHungerQuestRaupe = 1;

        }
        Camera.main.GetComponent<CamerFollow>().NPC = null;
        Cursor.visible = false;

        DialogueUI.GetComponent<Animator>().SetTrigger("Out");
        // The delay lets the "Out" animation play before the UI is disabled.
        Invoke("deactivateDialogueUI", 0.3f);
    }
    public void deactivateDialogueUI()
    {
        // Matching element 2 of the basket arrays marks completion. The NPC plays "Hoch" and turns
        // off its colliders and prompt for good. Both arrays need at least three entries.
        if (dialogueText.text == dialogMitBeerenKorb[2] || dialogueText.text == dialogMitBeerenKorb_Englisch[2])
        {
            ui.StartCoroutine(ui.openBeerenhungerQuestErledigtUI());
            GetComponent<Animator>().SetTrigger("Hoch");
            HitBoxCollider.enabled = false;
            InteractCollider.enabled = false;
            InteractionPrompt.gameObject.SetActive(false);
        }
        else
        {
            // Otherwise the player is treated as still in range: the highlight comes back and the
            // prompt is shown again.
            foreach (SpriteRenderer sprite in spriteR)
            {
                sprite.material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().interactMat;
            }
            inRange = true;
            // This stops the closePrompt queued in Ansprechen from hiding the prompt that was just
            // reshown.
            CancelInvoke("closePrompt");
            InteractionPrompt.gameObject.SetActive(false);
            // Turning the prompt off and back on restarts its Animator from the entry state.
            InteractionPrompt.gameObject.SetActive(true);
        }

        DialogueUI.SetActive(false);
        // Saving here keeps the stage changes made in Ansprechen and EndDialogue.
        p.Save();
        p.canMove = true;
    }

    //Trigger und Interaktions Funktion
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // From stage 2 on, entering the trigger shows no prompt and gives no highlight.
        if (p != null && collision.gameObject.CompareTag("Player") && p.save.BeerenHungerQuestRaupe < 2)
        {

            CancelInvoke("closePrompt");
            InteractionPrompt.gameObject.SetActive(false);
            InteractionPrompt.gameObject.SetActive(true);
            inRange = true;

            foreach (SpriteRenderer sprite in spriteR)
            {
                sprite.material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().interactMat;
            }

        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            InteractionPrompt.SetTrigger("Close");
            Invoke("closePrompt", 0.1f);
            inRange = false;

            foreach (SpriteRenderer sprite in spriteR)
            {
                sprite.material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;
            }
        }
    }
    public void closePrompt()
    {
        InteractionPrompt.gameObject.SetActive(false);
    }

}
