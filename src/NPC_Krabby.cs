/*
 * Runs a conversation with an NPC shown under the speaker name "Krabu". When the player is inside
 * its trigger and presses the interact input, queued lines are shown one tap at a time. The line
 * set depends on save.firstTime and on the PlayerPrefs key Sprache, and the last line of a set
 * brings up two answer buttons. Accepting leads, after the dialogue box slides out, to the
 * GetränkMixer tutorial and then to ZapfereiObject; declining shows a farewell and ends the
 * dialogue. What a tap does depends on the text in dialogueText, so that text is the state the
 * methods share.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

/// <summary>
/// save comes from the SaveableMonoBehaviour base with KrabuSaveData; only its firstTime flag is
/// read and written here.
/// </summary>
public class NPC_Krabby : SaveableMonoBehaviour<KrabuSaveData>
{
    private float pitchVoice = 1f;
    public Animator DialogueUI;
    [TextArea(3, 10)]
    public string[] Strang_ErstesTreffen;
    [TextArea(3, 10)]
    public string[] Strang_ErstesTreffen_Englisch;
    [TextArea(3, 10)]
    public string[] Strang_ZweitesTreffen;
    [TextArea(3, 10)]
    public string[] Strang_ZweitesTreffen_Englisch;
    [TextArea(3, 10)]
    public string dannBisZumNächstenMal;
    [TextArea(3, 10)]
    public string dannBisZumNächstenMal_Englisch;
    [TextArea(3, 10)]
    public string okDannLassUnsAnfangen;
    [TextArea(3, 10)]
    public string okDannLassUnsAnfangen_Englisch;
    public bool inRange;
    public bool TapToContinue;
    public Player p;
    public TextMeshProUGUI NameText;
    public TextMeshProUGUI dialogueText;
    public Image DialogueIcon;
    public Sprite icon;
    public GameObject TypeIndicator;
    /// <summary>
    /// Created in StartPostSaveLoad rather than at declaration, filled by StartDialogue and drained
    /// one entry per DisplayNextSentence call.
    /// </summary>
    public Queue<string> sentences;
    public GameObject ZapfereiObject;
    public Button OkIchHelfAusBtn;
    public Button NeinDankeBtn;
    public Animator InteractionPrompt;




    protected override void StartPostSaveLoad()
    {
        sentences = new Queue<string>();
    }

    // ------------------------------------------
    //  ---------------- DIALOGUE ---------------
    // -------------------------------------------
    public void StartDialogue()
    {

        // Plays the prompt's Close animation and hides it 0.1 s later; DeactivateDialogueUI and
        // OnTriggerEnter2D cancel this pending call when they show the prompt again first.
        InteractionPrompt.SetTrigger("Close");
        Invoke("closePrompt", .1f);

        Cursor.visible = true;

        Camera.main.GetComponent<CamerFollow>().NPC = transform.gameObject;

        // Stops the run animation and any momentum so the player does not slide while canMove
        // holds them in place.
        p.GetComponent<Movement>().TestAnim.SetBool("Running", false);
        p.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        p.canMove = false;
        GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;

        // Clearing inRange keeps Update from calling StartDialogue again on the next interact
        // press while the conversation runs.
        inRange = false;

        sentences.Clear();




        DialogueUI.gameObject.SetActive(true);
        DialogueIcon.sprite = icon;


        NameText.text = "Krabu";



        // With Sprache at 1 the arrays without the _Englisch suffix are used, at 0 the _Englisch
        // ones; any other value queues nothing, so the DisplayNextSentence call below finds an
        // empty queue and ends the dialogue at once.
        if (save.firstTime)
        {
            if (PlayerPrefs.GetInt("Sprache", 0) == 1)
            {
                foreach (string sentence in Strang_ErstesTreffen)
                {
                    sentences.Enqueue(sentence);
                }
            }
            if (PlayerPrefs.GetInt("Sprache", 0) == 0)
            {
                foreach (string sentence in Strang_ErstesTreffen_Englisch)
                {
                    sentences.Enqueue(sentence);
                }
            }

        }
        else
        {
            if (PlayerPrefs.GetInt("Sprache", 0) == 1)
            {
                foreach (string sentence in Strang_ZweitesTreffen)
                {
                    sentences.Enqueue(sentence);
                }
            }
            if (PlayerPrefs.GetInt("Sprache", 0) == 0)
            {
                foreach (string sentence in Strang_ZweitesTreffen_Englisch)
                {
                    sentences.Enqueue(sentence);
                }
            }

        }

        // Set after the lines are queued, so the first conversation still uses the ErstesTreffen
        // set and every later one uses the ZweitesTreffen set.
        save.firstTime = false;

        DisplayNextSentence();
    }

    private void Update()
    {
        // && binds tighter than ||, so this reads as (inRange and key and canMove) or (inRange and
        // controller button and canMove).
        if (inRange && Input.GetKeyDown(p.save.InteractKey) && p.canMove || inRange && Input.GetButtonDown("ControllerInteract") && p.canMove)
        {
            StartDialogue();

        }
        // A tap only advances while TapToContinue is set, which is false while the answer buttons
        // wait, and while NoQuestion sees OkIchHelfAusBtn near y -806.
        if (TapToContinue && Input.GetKeyDown(KeyCode.Space) && NoQuestion() || TapToContinue && Input.GetButtonDown("ControllerJump") && NoQuestion() || TapToContinue && Input.GetMouseButtonDown(0) && NoQuestion() )
        {
            DisplayNextSentence();
        }
    }


    public void DisplayNextSentence()
    {
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Dialog_Tippen(1);
        p.GetComponent<Rigidbody2D>().velocity = Vector2.zero;

        TapToContinue = false;
        TypeIndicator.SetActive(false);


        // After JaIchHelfeAus has shown okDannLassUnsAnfangen, the next tap only slides the box
        // out; DeactivateDialogueUI then sees the same text and opens the tutorial instead of
        // freeing the player.
        if (dialogueText.text == okDannLassUnsAnfangen || dialogueText.text == okDannLassUnsAnfangen_Englisch)
        {
            DialogueUI.SetTrigger("Out");
            Invoke("DeactivateDialogueUI", .3f);
            return;
        }


        // Reached on the tap after NeinDanke's farewell, because that method clears the queue.
        if (sentences == null || sentences.Count == 0)
        {
            EndDialogue();

            return;

        }



        string sentence = sentences.Dequeue();

        dialogueText.text = sentence;


        // The answer step is found by comparing the shown text with the last entry of each of the
        // four arrays, so any line equal to one of those entries brings up the buttons wherever it
        // stands in the queue.
        if (dialogueText.text == Strang_ErstesTreffen[Strang_ErstesTreffen.Length - 1] || dialogueText.text == Strang_ErstesTreffen_Englisch[Strang_ErstesTreffen_Englisch.Length - 1]
            || dialogueText.text == Strang_ZweitesTreffen[Strang_ZweitesTreffen.Length - 1] || dialogueText.text == Strang_ZweitesTreffen_Englisch[Strang_ZweitesTreffen_Englisch.Length - 1])
        {

            TypeIndicator.SetActive(false);
            DialogueUI.GetComponent<Animator>().SetTrigger("AnswersIn");

            // Listeners are removed before adding so repeated conversations don't stack several
            // calls per click.
            NeinDankeBtn.onClick.RemoveAllListeners();
            OkIchHelfAusBtn.onClick.RemoveAllListeners();

            NeinDankeBtn.onClick.AddListener(NeinDanke);
            OkIchHelfAusBtn.onClick.AddListener(JaIchHelfeAus);


            if (PlayerPrefs.GetInt("Sprache", 0) == 1)
            {
                OkIchHelfAusBtn.GetComponentInChildren<TextMeshProUGUI>().text = "Ja klar!";
                NeinDankeBtn.GetComponentInChildren<TextMeshProUGUI>().text = "Nein Danke!";

            }

            if (PlayerPrefs.GetInt("Sprache", 0) == 0)
            {
                OkIchHelfAusBtn.GetComponentInChildren<TextMeshProUGUI>().text = "Yes!";
                NeinDankeBtn.GetComponentInChildren<TextMeshProUGUI>().text = "No, thanks!";

            }






        }
        else
        {
            TypeIndicator.SetActive(true);
            TapToContinue = true;

        }





    }


    public void EndDialogue()
    {
        Camera.main.GetComponent<CamerFollow>().NPC = null;
        Cursor.visible = false;

        DialogueUI.SetTrigger("Out");
        Invoke("DeactivateDialogueUI", .3f);
    }

    /// <summary>
    /// Runs 0.3 s after the Out trigger so the slide-out animation plays before the object is
    /// disabled.
    /// </summary>
    public void DeactivateDialogueUI()
    {
        DialogueUI.gameObject.SetActive(false);
        CancelInvoke("closePrompt");
        // Switching the prompt off and on restarts its Animator from its default state after the
        // earlier Close trigger.
        InteractionPrompt.gameObject.SetActive(false);
        InteractionPrompt.gameObject.SetActive(true);

        if (dialogueText.text == okDannLassUnsAnfangen || dialogueText.text == okDannLassUnsAnfangen_Englisch)
        {
            OpenAnleitung();
            return;
        }

        // Only the ordinary ending gets here; the player can move again and, still in the trigger,
        // can talk again without leaving and re-entering it.
        p.canMove = true;

        inRange = true;
        GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().interactMat;
    }


    public void OpenAnleitung()
    {
        p.GetComponent<Player>().canMove = false;
        p.GetComponent<Rigidbody2D>().velocity = Vector2.zero;

        // StartZapferei is handed to the tutorial manager as a callback, together with the saved
        // GetränkeMixerScore.
        FindObjectOfType<MinigameTutorialManager>().OpenAnleitung("GetränkMixer", p.save.GetränkeMixerScore, StartZapferei);
    }


    public void StartZapferei()
    {
        FindObjectOfType<MinigameTutorialManager>().TutorialUI.SetActive(false);
        Cursor.visible = false;
        // Clearing the text keeps the okDannLassUnsAnfangen checks in DisplayNextSentence and
        // DeactivateDialogueUI from matching in a later conversation.
        dialogueText.text = "";
        Camera.main.GetComponent<CamerFollow>().NPC = null;
        ZapfereiObject.SetActive(true);
        p.canMove = false;
        p.ui.DeactiveUIInCutscene.SetActive(false);
        p.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        // Kinematic with zero velocity keeps physics from moving the player while the minigame
        // object is active.
        p.GetComponent<Rigidbody2D>().isKinematic = true;

    }


    /// <summary>
    /// Answer handler: empties the queue and shows okDannLassUnsAnfangen, so the next tap is caught
    /// by the first check in DisplayNextSentence.
    /// </summary>
    public void JaIchHelfeAus()
    {
        TypeIndicator.SetActive(false);
        TapToContinue = false;
        DialogueUI.GetComponent<Animator>().SetTrigger("AnswersOut");
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Antwort();

        sentences.Clear();

        NeinDankeBtn.onClick.RemoveAllListeners();
        OkIchHelfAusBtn.onClick.RemoveAllListeners();

        if (PlayerPrefs.GetInt("Sprache", 0) == 1)
        {
            dialogueText.text = okDannLassUnsAnfangen;
        }
        if (PlayerPrefs.GetInt("Sprache", 0) == 0)
        {
            dialogueText.text = okDannLassUnsAnfangen_Englisch;
        }

        TapToContinue = true;
        TypeIndicator.SetActive(true);





    }

    /// <summary>
    /// Declining: with the queue emptied, the tap after this farewell line reaches EndDialogue.
    /// </summary>
    public void NeinDanke()
    {
        TypeIndicator.SetActive(false);
        TapToContinue = false;
        DialogueUI.GetComponent<Animator>().SetTrigger("AnswersOut");
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Antwort();

        sentences.Clear();

        NeinDankeBtn.onClick.RemoveAllListeners();
        OkIchHelfAusBtn.onClick.RemoveAllListeners();


        if (PlayerPrefs.GetInt("Sprache", 0) == 1)
        {
            dialogueText.text = dannBisZumNächstenMal;
        }
        if (PlayerPrefs.GetInt("Sprache", 0) == 0)
        {
            dialogueText.text = dannBisZumNächstenMal_Englisch;
        }

        TapToContinue = true;
        TypeIndicator.SetActive(true);
    }


    // Dialog-Funktions
    public bool NoQuestion()
    {
        // Both points share the button's x, so the distance is just the y gap: at y -805 it is 1
        // and the result is true, at y -700 it is 106 and the result is false.
        if (Vector2.Distance(OkIchHelfAusBtn.transform.localPosition, new Vector2(OkIchHelfAusBtn.transform.localPosition.x, -806)) <= 2)
        {
            // Antworten wurden gegeben
            return true;

        }

        return false;
    }



    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Ignored while the dialogue box is active, so moving during a conversation leaves inRange
        // and the material alone.
        if (collision.gameObject.CompareTag("Player") && !DialogueUI.gameObject.activeInHierarchy)
        {
            // Cancels a pending closePrompt from a recent exit so it cannot hide the prompt that
            // is shown again here.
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
            InteractionPrompt.SetTrigger("Close");
            Invoke("closePrompt", .1f);
            inRange = false;
            GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;
        }
    }


    public void closePrompt()
    {
        InteractionPrompt.gameObject.SetActive(false);
    }

}
