/*
 * Runs a line-by-line conversation with an NPC, with no answer choices. StartDialogue picks one of
 * three strands, each in the language stored under "Sprache". It uses the first-meeting strand
 * while save.firstTime is set and the player holds no "Brief" item, and the letter strand whenever
 * "Brief" is held, removing the item. Otherwise it uses the repeat strand. Update advances the
 * shared sentences queue on Space or the controller jump button until it empties; EndDialogue and
 * DeactivateDialogueUI then hand control back. The trigger callbacks toggle inRange, the prompt
 * and the sprite's highlight material.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Save record for this NPC; firstTime is cleared only when the first-meeting strand is actually
/// queued.
/// </summary>
[System.Serializable]
public class AndrejuSaveData
{
    public bool firstTime = true;
}
public class NPC_Andreju : SaveableMonoBehaviour<AndrejuSaveData>
{
    public GameObject DialogueUI;
    public TextMeshProUGUI dialogueText;
    public TextMeshProUGUI dialogueName;
    public Image dialogueIcon;
    public Sprite AndrejuSprite;
    [TextArea(3, 10)]
    public string[] Strang_ErstesTreffen;
    [TextArea(3, 10)]
    public string[] Strang_ErstesTreffen_Englisch;
    [TextArea(3, 10)]
    public string[] Strang_Random;
    [TextArea(3, 10)]
    public string[] Strang_Random_Englisch;
    [TextArea(3, 10)]
    public string[] Strang_MitBrief;
    [TextArea(3, 10)]
    public string[] Strang_MitBrief_Englisch;
    /// <summary>
    /// Created in StartPostSaveLoad, so it is null until that override has run.
    /// </summary>
    public Queue<string> sentences;

    public Animator InteractionPrompt;
    public bool inRange;
    public bool TapToContinue;
    public GameObject TypeIndicator;
    public Player p;

    protected override void StartPostSaveLoad()
    {
        sentences = new Queue<string>();
    }

    private void Update()
    {
        // The interact key is fixed to E and the player's movement state is not checked, so
        // inRange alone gates the start.
        if( inRange == true && Input.GetKeyDown(KeyCode.E) || inRange == true && Input.GetButtonDown("ControllerInteract") )
        {
            StartDialogue();
        }

        if (TapToContinue == true && DialogueUI.activeInHierarchy && Input.GetKeyDown(KeyCode.Space) || TapToContinue == true && DialogueUI.activeInHierarchy && Input.GetButtonDown("ControllerJump"))
        {
            DisplayNextSentence();
        }
    }
    public void StartDialogue()
    {
        dialogueName.text = "Andreju";

        InteractionPrompt.SetTrigger("Close");
        Invoke("closePrompt", 0.1f);

        Camera.main.GetComponent<CamerFollow>().NPC = gameObject.transform.gameObject;


        Cursor.visible = true;
        p.GetComponent<Movement>().TestAnim.SetBool("Running", false);
        p.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        p.canMove = false;


        this.gameObject.GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;


        // Cleared so Update cannot restart the dialogue while it runs; DeactivateDialogueUI sets
        // it back.
        inRange = false;

        sentences.Clear();
        if(DialogueUI.gameObject.activeInHierarchy == false)
        {

            DialogueUI.gameObject.SetActive(true);

            dialogueText.text = "Andreju";
            dialogueIcon.sprite = AndrejuSprite;


        }

        // A first meeting with the letter already in hand takes the letter branch instead, leaving
        // firstTime true.
        if (save.firstTime && !p.save.Items.Contains("Brief"))
        {

            // Values of "Sprache" other than 0 and 1 queue nothing here, so the dialogue closes on
            // its first DisplayNextSentence.
            if (PlayerPrefs.GetInt("Sprache", 0) == 1)
            {
                foreach (string a in Strang_ErstesTreffen)
                {
                    sentences.Enqueue(a);
                }
            }
            if (PlayerPrefs.GetInt("Sprache", 0) == 0)
            {
                foreach (string a in Strang_ErstesTreffen_Englisch)
                {
                    sentences.Enqueue(a);
                }
            }
            save.firstTime = false;
        }
        else if (p.save.Items.Contains("Brief"))
        {
            if (PlayerPrefs.GetInt("Sprache", 0) == 1)
            {
                foreach (string a in Strang_MitBrief)
                {
                    sentences.Enqueue(a);
                }
            }
            if (PlayerPrefs.GetInt("Sprache", 0) == 0)
            {
                foreach (string a in Strang_MitBrief_Englisch)
                {
                    sentences.Enqueue(a);
                }
            }
            // The letter is consumed here, so the letter strand plays once per "Brief" item held.
            p.save.Items.Remove("Brief");
        }
        else
        {
            if (PlayerPrefs.GetInt("Sprache", 0) == 1)
            {
                foreach (string a in Strang_Random)
                {
                    sentences.Enqueue(a);
                }
            }
            if (PlayerPrefs.GetInt("Sprache", 0) == 0)
            {
                foreach (string a in Strang_Random_Englisch)
                {
                    sentences.Enqueue(a);
                }
            }
        }


        DisplayNextSentence();
    }
    public void DisplayNextSentence()
    {


        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Dialog_Tippen(1);

        p.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        TapToContinue = false;

        // An empty queue closes the dialogue; otherwise every line shows the continue indicator
        // and re-enables tapping.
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

    public void EndDialogue()
    {
        Camera.main.GetComponent<CamerFollow>().NPC = null;
        Cursor.visible = false;
        DialogueUI.gameObject.GetComponent<Animator>().SetTrigger("Out");
        // The 0.3 s delay lets the "Out" animation play before DeactivateDialogueUI disables the
        // box.
        Invoke("DeactivateDialogueUI", 0.3f);


    }

    /// <summary>
    /// Restores inRange and the highlight unconditionally, treating the player as still beside the
    /// NPC.
    /// </summary>
    public void DeactivateDialogueUI()
    {

        DialogueUI.gameObject.SetActive(false);
        Cursor.visible = false;

        // Cancelling the closePrompt queued by StartDialogue before re-activating the prompt keeps
        // it from being switched off again.
        CancelInvoke("closePrompt");
        InteractionPrompt.gameObject.SetActive(false);
        InteractionPrompt.gameObject.SetActive(true);

        p.canMove = true;
        inRange = true;

        this.gameObject.GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().interactMat;
    }

    public void closePrompt()
    {
        InteractionPrompt.gameObject.SetActive(false);
    }

    /// <summary>
    /// Not gated on the dialogue UI, so entering the trigger mid-conversation changes inRange and
    /// the highlight at once.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            CancelInvoke("closePrompt");
            InteractionPrompt.gameObject.SetActive(false);
            InteractionPrompt.gameObject.SetActive(true);

            inRange = true;
            this.gameObject.GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().interactMat;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            // The prompt plays "Close" and is disabled 0.1 s later; a re-entry within that time
            // cancels the pending call.
            InteractionPrompt.SetTrigger("Close");
            Invoke("closePrompt", 0.1f);

            inRange = false;
            this.gameObject.GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;
        }
    }
}
