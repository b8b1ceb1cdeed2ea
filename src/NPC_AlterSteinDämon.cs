/*
 * Runs a conversation with an NPC that ends in a yes/no offer to play a cannon minigame. When the
 * player is in the trigger and presses interact, StartDialogue fills the shared sentences queue
 * with the first-time or repeat strand, in the language stored under the "Sprache" preference.
 * Update then advances the queue line by line through DisplayNextSentence. When a strand's last
 * line shows, the two answer buttons take over: yes leads through the closing line,
 * DeactivateDialogueUI and OpenAnleitung to StartZapferei, which starts the minigame, while no
 * ends the dialogue. dialogueText doubles as state, because several methods branch on the line it
 * currently holds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Rendering.VirtualTexturing;
using UnityEngine.UI;

/// <summary>
/// Save record for this NPC; firstTime stays true until the first conversation begins.
/// </summary>
[System.Serializable]
public class NPC_AlterSteinDämonSaveData
{
    public bool firstTime = true;
}
public class NPC_AlterSteinDämon : SaveableMonoBehaviour<NPC_AlterSteinDämonSaveData>
{
    public string name;
    /// <summary>
    /// The unsuffixed strands are used when "Sprache" is 1 and the _Englisch ones when it is 0.
    /// Each of the four strand arrays needs at least one entry, because DisplayNextSentence indexes
    /// Length - 1 of all four on every line.
    /// </summary>
    [TextArea(3, 10)]
    public string[] Strang_ErstesMal;
    [TextArea(3, 10)]
    public string[] Strang_ErstesMal_Englisch;
    [TextArea(3, 10)]
    public string[] Strang_WeiteresMal;
    [TextArea(3, 10)]
    public string[] Strang_WeiteresMal_Englisch;
    [TextArea(3, 10)]
    public string dannBisZumNächstenMal;
    [TextArea(3, 10)]
    public string dannBisZumNächstenMal_Englisch;
    /// <summary>
    /// Closing line after the yes answer. DisplayNextSentence and DeactivateDialogueUI recognise it
    /// in dialogueText and use it to route into the minigame tutorial.
    /// </summary>
    [TextArea(3, 10)]
    public string okDannLassUnsAnfangen;
    [TextArea(3, 10)]
    public string okDannLassUnsAnfangen_Englisch;

    public Animator DialogueUI;

    public bool inRange;
    /// <summary>
    /// True while a line may be advanced by Space, the controller jump button or a left click; it
    /// stays false while the answer buttons are shown.
    /// </summary>
    public bool TapToContinue;
    public Player p;
    public TextMeshProUGUI NameText;
    public TextMeshProUGUI dialogueText;
    public Image DialogueIcon;
    public Sprite icon;
    private float pitchVoice = 1;
    public GameObject TypeIndicator;
    /// <summary>
    /// Lines still to show; created in StartPostSaveLoad, so it is null until that override has
    /// run.
    /// </summary>
    public Queue<string> sentences;
    public GameObject MinispielObj;
    public Button OkIchHelfAusBtn;
    public Button NeinDankeBtn;
    public KanonenMinispiel_FelsSpawner spawner;

    /// <summary>
    /// These renderers get the interact material while the player can talk here, and the normal
    /// material otherwise.
    /// </summary>
    public SpriteRenderer[] spritesToHighlight;

    public Camera minigameCam;
    public Camera vorraumCam;

    public GameObject deactivateInMinigame;

    public Animator InteractionPrompt;

    /// <summary>
    /// The player is moved here when the tutorial opens and again when the minigame starts.
    /// </summary>
    public Transform MakiPosImMinigame;

    protected override void StartPostSaveLoad()
    {
        sentences = new Queue<string>();
    }
    /// <summary>
    /// Freezes the player, focuses the camera on this NPC, removes the highlight and queues a
    /// strand. Setting inRange to false stops Update from restarting the dialogue mid-conversation.
    /// A "Sprache" value other than 0 or 1 queues nothing, so DisplayNextSentence ends the dialogue
    /// at once.
    /// </summary>
    public void StartDialogue()
    {

        InteractionPrompt.SetTrigger("Close");
        // The prompt plays its close animation first and is switched off 0.1 s later by
        // closePrompt.
        Invoke("closePrompt", 0.1f);

        Cursor.visible = true;

        Camera.main.GetComponent<CamerFollow>().NPC = gameObject.transform.gameObject;

        p.GetComponent<Movement>().TestAnim.SetBool("Running", false);
        p.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        p.canMove = false;

        foreach(SpriteRenderer r in spritesToHighlight)
        {
            r.material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;
        }


        
        inRange = false;

        sentences.Clear();
        DialogueUI.gameObject.SetActive(true);

        DialogueIcon.sprite = icon;
        NameText.text = name;

        if (save.firstTime)
        {

            if (PlayerPrefs.GetInt("Sprache", 0) == 1)
            {
                foreach (string a in Strang_ErstesMal)
                {
                    sentences.Enqueue(a);
                }
            }
            if (PlayerPrefs.GetInt("Sprache", 0) == 0)
            {
                foreach (string a in Strang_ErstesMal_Englisch)
                {
                    sentences.Enqueue(a);
                }
            }
            // Cleared as soon as the first strand is queued, so even a first talk left early leads
            // to the repeat strand next time.
            save.firstTime = false;
        }
        else
        {
            if (PlayerPrefs.GetInt("Sprache", 0) == 1)
            {
                foreach (string a in Strang_WeiteresMal)
                {
                    sentences.Enqueue(a);
                }
            }
            if (PlayerPrefs.GetInt("Sprache", 0) == 0)
            {
                foreach (string a in Strang_WeiteresMal_Englisch)
                {
                    sentences.Enqueue(a);
                }
            }
        }


        DisplayNextSentence();
    }
    private void Update()
    {
        // && binds tighter than ||, so both alternatives require inRange and a movable player;
        // only the input source differs.
        if (inRange == true && Input.GetKeyDown(p.save.InteractKey) && p.canMove == true || inRange == true && Input.GetButtonDown("ControllerInteract") && p.canMove == true)
        {
            StartDialogue();
        }

        // Each alternative also needs NoQuestion to hold, so a line is only advanced while the yes
        // button sits at the height that method checks.
        if (TapToContinue == true && Input.GetKeyDown(KeyCode.Space) && NoQuestion() == true || TapToContinue == true &&  Input.GetButtonDown("ControllerJump") && NoQuestion() == true || TapToContinue == true && Input.GetMouseButtonDown(0) && NoQuestion() == true)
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

        // After the yes answer's closing line, the next tap closes the UI without calling
        // EndDialogue, so the camera focus and the visible cursor stay in place.
        // DeactivateDialogueUI then sees the same text and opens the tutorial. This check runs
        // before the empty-queue check, which would otherwise catch the line, because
        // JaIchHelfeAus has already cleared the queue.
        if (dialogueText.text == okDannLassUnsAnfangen || dialogueText.text == okDannLassUnsAnfangen_Englisch)
        {
            DialogueUI.SetTrigger("Out");
            Invoke("DeactivateDialogueUI", 0.3f);
            return;
        }
        // Reached after NeinDanke's farewell line, since NeinDanke clears the queue, or at once
        // when StartDialogue queued nothing.
        if (sentences.Count == 0 || sentences == null)
        {
            EndDialogue();
            return;
        }

        string sentence = sentences.Dequeue();
        dialogueText.text = sentence;

        // The answer buttons appear when the shown text equals the final entry of any of the four
        // strands. Matching is by text, so an earlier line identical to a final one also brings
        // them up. TapToContinue stays false here, so only the buttons move the dialogue on.
        if(dialogueText.text == Strang_ErstesMal[Strang_ErstesMal.Length - 1] || dialogueText.text == Strang_ErstesMal_Englisch[Strang_ErstesMal_Englisch.Length-1] || dialogueText.text == Strang_WeiteresMal[Strang_WeiteresMal.Length-1] || dialogueText.text == Strang_WeiteresMal_Englisch[Strang_WeiteresMal_Englisch.Length - 1])
        {
            TypeIndicator.SetActive(false);
            DialogueUI.GetComponent<Animator>().SetTrigger("AnswersIn");

            // Listeners are reset before adding, so repeated conversations do not stack extra
            // calls to NeinDanke and JaIchHelfeAus.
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

    /// <summary>
    /// The 0.3 s delay gives the "Out" animation time to play before the UI object is disabled.
    /// </summary>
    public void EndDialogue()
    {

        Camera.main.GetComponent<CamerFollow>().NPC = null;
        Cursor.visible = false;
        DialogueUI.SetTrigger("Out");
        Invoke("DeactivateDialogueUI", 0.3f);


    }

    /// <summary>
    /// Runs after both EndDialogue and the closing-line branch of DisplayNextSentence. Cancelling
    /// the pending closePrompt from StartDialogue, then toggling the prompt off and on,
    /// re-activates the prompt without it being switched off again.
    /// </summary>
    public void DeactivateDialogueUI()
    {
        p.canMove = true;
        DialogueUI.gameObject.SetActive(false);
        p.Save();

        CancelInvoke("closePrompt");
        InteractionPrompt.gameObject.SetActive(false);
        InteractionPrompt.gameObject.SetActive(true);


        // On the yes path it returns before inRange and the highlight are restored, so the talk
        // cannot be restarted while the tutorial is open.
        if (dialogueText.text == okDannLassUnsAnfangen || dialogueText.text == okDannLassUnsAnfangen_Englisch)
        {
            OpenAnleitung();
            return;
        }

        // Treats the player as still inside the trigger, because OnTriggerExit2D is ignored while
        // the UI is active.
        inRange = true;

        foreach (SpriteRenderer SR in spritesToHighlight)
        {
            SR.material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().interactMat;
        }
    }
    /// <summary>
    /// Makes the player kinematic and hands the tutorial manager the "KanonenSchuss" key, the
    /// stored KanonenSpielScore and StartZapferei as the callback that starts the game.
    /// </summary>
    public void OpenAnleitung()
    {
        p.GetComponent<Player>().canMove = false;
        p.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        p.GetComponent<Rigidbody2D>().isKinematic = true;

        FindObjectOfType<MinigameTutorialManager>().OpenAnleitung("KanonenSchuss", p.save.KanonenSpielScore, StartZapferei);

        p.transform.position = MakiPosImMinigame.position;
    }
    

    /// <summary>
    /// Tutorial callback: hides the tutorial and cutscene UI, shows the minigame objects and starts
    /// StartRätsel as a coroutine on the spawner itself, so the coroutine runs under that
    /// component.
    /// </summary>
    public void StartZapferei()
    {
        FindObjectOfType<MinigameTutorialManager>().TutorialUI.SetActive(false);
        deactivateInMinigame.SetActive(false);

        Cursor.visible = false;

        // Clearing the text keeps the closing-line checks in DisplayNextSentence and
        // DeactivateDialogueUI from firing again in the next conversation.
        dialogueText.text = "";

        Camera.main.GetComponent<CamerFollow>().NPC = null;

        p.ui.DeactiveUIInCutscene.SetActive(false);
        deactivateInMinigame.SetActive(false);

        MinispielObj.SetActive(true);

        spawner.StartCoroutine(spawner.StartRätsel());

        p.transform.position = MakiPosImMinigame.position;
        p.canMove = false;

        p.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        p.GetComponent<Rigidbody2D>().isKinematic = true;
    }

    /// <summary>
    /// The target point uses the button's own x, so the distance reduces to the gap between its
    /// local y and -806. For y = -805 the gap is 1 and the result is true; for y = -700 the gap is
    /// 106 and the result is false.
    /// </summary>
    public bool NoQuestion()
    {
        if(Vector2.Distance(OkIchHelfAusBtn.transform.localPosition, new Vector2(OkIchHelfAusBtn.transform.localPosition.x, -806)) <= 2)
        {

            return true;
        }
        else
        {
            return false;
        }
    }
    /// <summary>
    /// Yes answer: shows the closing line and re-enables tapping; the next tap reaches the
    /// closing-line branch of DisplayNextSentence instead of the queue.
    /// </summary>
    public void JaIchHelfeAus()
    {
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Antwort();

        TypeIndicator.SetActive(false);
        TapToContinue = false;
        sentences.Clear();

        DialogueUI.GetComponent<Animator>().SetTrigger("AnswersOut");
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
    /// No answer: shows the farewell line with an empty queue, so the next tap ends the dialogue
    /// through EndDialogue.
    /// </summary>
    public void NeinDanke()
    {

        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Antwort();

        TypeIndicator.SetActive(false);
        TapToContinue = false;
        sentences.Clear();

        DialogueUI.GetComponent<Animator>().SetTrigger("AnswersOut");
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
    /// <summary>
    /// Ignored while the dialogue UI is active, so the inRange = false set by StartDialogue is not
    /// undone mid-conversation.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player") && !DialogueUI.gameObject.activeInHierarchy)
        {
            inRange = true;
            foreach (SpriteRenderer SR in spritesToHighlight)
            {
                SR.material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().interactMat;
            }

            // Cancelling a pending closePrompt stops a quick exit and re-entry from hiding the
            // freshly restarted prompt.
            CancelInvoke("closePrompt");
            InteractionPrompt.gameObject.SetActive(false);
            InteractionPrompt.gameObject.SetActive(true);

        }
    }

    /// <summary>
    /// Also ignored while the dialogue is open, which is why DeactivateDialogueUI restores inRange
    /// itself.
    /// </summary>
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player") && !DialogueUI.gameObject.activeInHierarchy)
        {
            inRange = false;
            foreach (SpriteRenderer SR in spritesToHighlight)
            {
                SR.material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;
            }
            InteractionPrompt.SetTrigger("Close");
            Invoke("closePrompt", 0.1f);

        }
    }

    /// <summary>
    /// Called by name through Invoke and CancelInvoke, so renaming it breaks those string calls.
    /// </summary>
    public void closePrompt()
    {
        InteractionPrompt.gameObject.SetActive(false);
    }
}
