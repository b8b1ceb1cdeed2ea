/*
 * Runs the Pelipe conversation that offers the player a ring flight. Update calls StartDialogue
 * when the player is in range and presses interact. StartDialogue fills the shared sentences queue
 * with the first- or second-meeting strand, in the language set by the "Sprache" preference, and
 * each tap then calls DisplayNextSentence. When the shown text matches the last line of a strand,
 * the answer buttons appear, and JaIchMöchteFliegen or NeinDanke replaces the text with a closing
 * line. After the UI slides out, DeactivateDialogueUI returns control, and if the yes line was
 * shown it opens the tutorial, whose callback StartRundflug fades out and loads scene 2.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The base class supplies the per-NPC saved state as save; only its firstTime flag is used here.
/// </summary>
public class NPC_Pelipe : SaveableMonoBehaviour<PelipeSaveData>
{
    private float pitchVoice = 1;

    /// <summary>
    /// Every strand array needs at least one entry, because DisplayNextSentence reads the last
    /// element of all four on each line.
    /// </summary>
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
    /// <summary>
    /// DisplayNextSentence and DeactivateDialogueUI recognise the yes reply by this exact text, so
    /// it must differ from every other line.
    /// </summary>
    [TextArea(3, 10)]
    public string okDannLassUnsAnfangen;
    [TextArea(3, 10)]
    public string okDannLassUnsAnfangen_Englisch;

    public Animator DialogueUI;
    public bool inRange;
    /// <summary>
    /// Cleared while the answer buttons are offered, so a tap cannot skip the question.
    /// </summary>
    public bool TapToContinue;
    public Player p;

    public TextMeshProUGUI NameText;
    public TextMeshProUGUI dialogueText;
    public Image DialogueIcon;
    public Sprite icon;
    public GameObject TypeIndicator;

    public Queue<string> sentences;
    public Button OkIchHelfAusBtn;
    public Button NeinDankeBtn;

    public Animator InteractionPrompt;

    /// <summary>
    /// The queue is created only in this hook, so StartDialogue must not run before it.
    /// </summary>
    protected override void StartPostSaveLoad()
    {
        sentences = new Queue<string>();
    }

    public void StartDialogue()
    {
        InteractionPrompt.SetTrigger("Close");
        // The prompt hides 0.1 s after its close animation starts; the trigger handlers cancel
        // this pending call if the prompt must stay.
        Invoke("closePrompt", 0.1f);
        Camera.main.GetComponent<CamerFollow>().NPC = transform.gameObject;
        p.GetComponent<Movement>().TestAnim.SetBool("Running", false);
        p.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        p.canMove = false;
        GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;
        // Clearing inRange stops Update from restarting the dialogue while it is open; clearing
        // the queue drops lines left from an earlier conversation.
        inRange = false;
        sentences.Clear();
        DialogueUI.gameObject.SetActive(true);

        DialogueIcon.sprite = icon;
        NameText.text = "Pelipe";

        // firstTime is cleared below once the queue is filled, so every later talk uses the
        // second-meeting strand.
        if(save.firstTime)
        {
            // A Sprache of 1 selects the non-_Englisch arrays, and 0 (also the default when the
            // key is unset) selects the _Englisch ones. Any other value enqueues nothing, so
            // DisplayNextSentence finds an empty queue and ends the dialogue at once.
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
        else if(!save.firstTime)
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

        save.firstTime = false;

        DisplayNextSentence();
    }

    // Update is called once per frame
    void Update()
    {
        // && binds tighter than ||, so the saved keyboard key and the controller button each
        // require inRange and free movement.
        if (inRange == true && Input.GetKeyDown(p.save.InteractKey) && p.canMove == true || inRange == true && Input.GetButtonDown("ControllerInteract") && p.canMove == true)
        {
            StartDialogue();
        }

        // Taps advance only while a line waits and NoQuestion holds.
        if (TapToContinue == true && Input.GetKeyDown(KeyCode.Space) && NoQuestion() == true || TapToContinue == true && Input.GetButtonDown("ControllerJump") && NoQuestion() == true || TapToContinue == true && Input.GetMouseButtonDown(0) && NoQuestion() == true)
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

        // After the yes reply, the next tap slides the UI out without EndDialogue, so the camera
        // target stays set until StartRundflug clears it.
        if (dialogueText.text == okDannLassUnsAnfangen || dialogueText.text == okDannLassUnsAnfangen_Englisch)
        {
            DialogueUI.SetTrigger("Out");
            Invoke("DeactivateDialogueUI", 0.3f);
        }
        else
        {
            // An empty queue ends the conversation; this is also the path after NeinDanke, which
            // clears the queue.
            if (sentences.Count == 0 || sentences == null)
            {
                EndDialogue();
                return;
            }

            string sentence = sentences.Dequeue();
            dialogueText.text = sentence;

            // Matching is by text, not by queue position: any line equal to the last entry of any
            // of the four arrays opens the answer buttons. For example, with a three-line
            // Strang_ZweitesTreffen, the third dequeue matches.
            if (dialogueText.text == Strang_ErstesTreffen[Strang_ErstesTreffen.Length - 1] || dialogueText.text == Strang_ErstesTreffen_Englisch[Strang_ErstesTreffen_Englisch.Length - 1]
                || dialogueText.text == Strang_ZweitesTreffen[Strang_ZweitesTreffen.Length - 1] || dialogueText.text == Strang_ZweitesTreffen_Englisch[Strang_ZweitesTreffen_Englisch.Length-1])
            {
                TypeIndicator.SetActive(false);
                DialogueUI.GetComponent<Animator>().SetTrigger("AnswersIn");

                // Removing the old listeners first keeps repeated conversations from stacking
                // handlers.
                NeinDankeBtn.onClick.RemoveAllListeners();
                OkIchHelfAusBtn.onClick.RemoveAllListeners();
                NeinDankeBtn.onClick.AddListener(NeinDanke);
                OkIchHelfAusBtn.onClick.AddListener(JaIchMöchteFliegen);

                if (PlayerPrefs.GetInt("Sprache", 0) == 1)
                {
                    OkIchHelfAusBtn.GetComponentInChildren<TextMeshProUGUI>().text = "Oh ja!";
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
                // Every other line waits for a tap.
                TypeIndicator.SetActive(true);
                TapToContinue = true;
            }
        }
    }

    public void EndDialogue()
    {
        Camera.main.GetComponent<CamerFollow>().NPC = null;
        Cursor.visible = false;
        DialogueUI.SetTrigger("Out");
        // The 0.3 s delay lets the Out animation play before the UI object is disabled.
        Invoke("DeactivateDialogueUI", 0.3f);
    }

    public void DeactivateDialogueUI()
    {
        // The pending hide is cancelled, and toggling the prompt off and on restarts its Animator,
        // so the prompt shows again for the player who is still in range.
        CancelInvoke("closePrompt");
        InteractionPrompt.gameObject.SetActive(false);
        InteractionPrompt.gameObject.SetActive(true);
        p.canMove = true;
        DialogueUI.gameObject.SetActive(false);
        p.Save();

        // This check must run before the text is cleared below, because the shown text is the only
        // record that the yes reply was chosen.
        if(dialogueText.text == okDannLassUnsAnfangen || dialogueText.text == okDannLassUnsAnfangen_Englisch)
        {
            OpenAnleitung();
        }

        dialogueText.text = "";

        // inRange is restored directly because the player never left the collider, so no trigger
        // enter will fire.
        inRange = true;
        GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().interactMat;
    }

    public void OpenAnleitung()
    {
        p.GetComponent<Player>().canMove = false;
        p.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        // Passes the "Ringflug" key, the saved score and StartRundflug as the callback, and the
        // player stays frozen meanwhile.
        FindObjectOfType<MinigameTutorialManager>().OpenAnleitung("Ringflug", p.save.RingFlugScore, StartRundflug);
    }

    public void StartRundflug()
    {
        // onPelipe is stored and saved before the fade, so it is written before the scene loads.
        p.save.onPelipe = true;
        p.Save();
        dialogueText.text = "";

        Camera.main.GetComponent<CamerFollow>().NPC = null;
        p.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        FindObjectOfType<SceneTrans>().GetComponent<Animator>().SetTrigger("FadeOut");
        // Waits 2 s for the FadeOut animation before loading scene build index 2.
        Invoke("ZurWasserwelt", 2);
        Cursor.visible = false;
        Cursor.lockState = CursorLockMode.Locked;
    }

    public void ZurWasserwelt()
    {
        SceneManager.LoadScene(2);
    }

    public void JaIchMöchteFliegen()
    {
        // Yes handler. It clears both listeners, so a second click does nothing, and empties the
        // queue. The reply text it sets is what the next tap recognises.
        TapToContinue = false;
        TypeIndicator.SetActive(false);
        DialogueUI.GetComponent<Animator>().SetTrigger("AnswersOut");
        NeinDankeBtn.onClick.RemoveAllListeners();
        OkIchHelfAusBtn.onClick.RemoveAllListeners();

        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Antwort();
        sentences.Clear();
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

    public void NeinDanke()
    {
        // No handler, with the same steps as JaIchMöchteFliegen. The next tap reaches the
        // empty-queue branch and EndDialogue.
        TapToContinue = false;
        TypeIndicator.SetActive(false);
        DialogueUI.GetComponent<Animator>().SetTrigger("AnswersOut");
        NeinDankeBtn.onClick.RemoveAllListeners();
        OkIchHelfAusBtn.onClick.RemoveAllListeners();

        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Antwort();
        sentences.Clear();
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

    public bool NoQuestion()
    {
            // Both x values are equal, so only local y counts: y = -805 returns true, and y = -800
            // returns false.
            if (Vector2.Distance(NeinDankeBtn.transform.localPosition, new Vector2(NeinDankeBtn.transform.localPosition.x, -806)) <= 2)
            {
                return true;
            }
            else
            {
                return false;
            }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Ignored while the dialogue UI is active, so the prompt and highlight stay off during a
        // conversation.
        if (collision.gameObject.CompareTag("Player") && !DialogueUI.gameObject.activeInHierarchy)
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
        if (collision.gameObject.CompareTag("Player") && !DialogueUI.gameObject.activeInHierarchy)
        {
            InteractionPrompt.SetTrigger("Close");
            Invoke("closePrompt", 0.1f);
            inRange = false;
            GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;
        }
    }

    /// <summary>
    /// Called by name through Invoke and CancelInvoke, so those strings depend on this name.
    /// </summary>
    public void closePrompt()
    {
        InteractionPrompt.gameObject.SetActive(false);
    }
}
