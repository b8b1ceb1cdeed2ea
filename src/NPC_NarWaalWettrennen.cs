/*
 * Runs a race-challenge NPC conversation: entering the trigger shows a prompt, pressing interact
 * queues a language-specific set of lines, and taps step through them until answer buttons appear.
 * Accepting with enough coins closes the dialogue box and opens a tutorial screen, whose callback
 * moves the player into the water in shark form and starts narwalAI's coroutine. Race outcomes
 * come back through the won and lost dialogue methods, and closing those dialogues either charges
 * a fee or grants the map. All branching compares the text on screen with known strings, usually
 * the last entry of a line array, so the shared state is dialogueText plus the sentences queue and
 * the TapToContinue flag.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.Rendering.Universal;

public class NPC_NarWaalWettrennen : MonoBehaviour
{
    public string name;
    [TextArea(3, 10)]
    public string[] Strang_OhneMap;
    [TextArea(3, 10)]
    public string[] Strang_OhneMap_Englisch;
    [TextArea(3, 10)]
    public string[] Strang_MitMap;
    [TextArea(3, 10)]
    public string[] Strang_MitMap_Englisch;
    [TextArea(3, 10)]
    public string[] Strang_MakiGewinntRace_ErstesMal;
    [TextArea(3, 10)]
    public string[] Strang_MakiGewinntRace_ErstesMal_Englisch;
    [TextArea(3, 10)]
    public string[] Strang_MakiGewinntRace_WeiteresMal;
    [TextArea(3, 10)]
    public string[] Strang_MakiGewinntRace_WeiteresMal_Englisch;
    [TextArea(3, 10)]
    public string[] Strang_MakiVerliertRace;
    [TextArea(3, 10)]
    public string[] Strang_MakiVerliertRace_Englisch;
    [TextArea(3, 10)]
    public string dannBisZumNächstenMal;
    [TextArea(3, 10)]
    public string dannBisZumNächstenMal_Englisch;
    [TextArea(3, 10)]
    public string okDannLassUnsAnfangen;
    [TextArea(3, 10)]
    public string okDannLassUnsAnfangen_Englisch;
    [TextArea(3, 10)]
    public string NichtGenugCoins;
    [TextArea(3, 10)]
    public string NichtGenugCoins_Englisch;


    public Animator DialogueUI;
    /// <summary>
    /// Set by the trigger callbacks and after dialogues close; Update only opens a dialogue while
    /// this is true and the player can move.
    /// </summary>
    public bool inRange;
    /// <summary>
    /// True only while a plain line is shown; it stays false while answer buttons are up, so taps
    /// can't skip past a question.
    /// </summary>
    public bool TapToContinue;
    public Player p;

    public TextMeshProUGUI NameText;
    public TextMeshProUGUI dialogueText;

    public Image DialogueIcon;
    public Sprite icon;

    public GameObject TypeIndicator;

    /// <summary>
    /// Created in Start, so no dialogue method may run before Start; each dialogue clears and
    /// refills it.
    /// </summary>
    public Queue<string> sentences;

    public GameObject ZapfereiObject;

    public Button OkIchHelfAusBtn;
    public Button NeinDankeBtn;

    public Transform PositionAtRaceStart;

    public NarwaalWettrennen narwalAI;

    public Animator InteractionPrompt;

    /// <summary>
    /// Compared with p.save.coinsSaved using &gt;=, so having exactly this many coins is enough to
    /// start.
    /// </summary>
    public int coinsBenötigt;

    float pitchVoice = 1f;

    // Start is called before the first frame update
    public void Start()
    {
        sentences = new Queue<string>();
    }

    /// <summary>
    /// Closes the prompt, freezes the player, focuses the camera on this NPC and fills the queue.
    /// The prompt object is hidden 0.1 s later so its close animation can play, and the map flag
    /// picks between the two intro strands.
    /// </summary>
    public void StartDialogue()
    {
        InteractionPrompt.SetTrigger("Close");
        Invoke("closePrompt", 0.1f);

        Cursor.visible = true;

        Camera.main.GetComponent<CamerFollow>().NPC = this.transform.gameObject;

        p.GetComponent<Movement>().TestAnim.SetBool("Running", false);
        p.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        p.canMove = false;

        GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;
        inRange = false;

        sentences.Clear();
        DialogueUI.gameObject.SetActive(true);
        DialogueIcon.sprite = icon;
        NameText.text = name;

        // Sprache 1 enqueues the arrays without the _Englisch suffix and 0 the _Englisch ones; any
        // other value enqueues nothing, so the first DisplayNextSentence call ends the dialogue at
        // once.
        if (p.save.gotDungeon3Map)
        {
            if (PlayerPrefs.GetInt("Sprache", 0) == 1)
            {
                foreach (string sentence in Strang_MitMap)
                {
                    sentences.Enqueue(sentence);
                }
            }
            if (PlayerPrefs.GetInt("Sprache", 0) == 0)
            {
                foreach (string sentence in Strang_MitMap_Englisch)
                {
                    sentences.Enqueue(sentence);
                }
            }
        }
        else
        {
            if (PlayerPrefs.GetInt("Sprache", 0) == 1)
            {
                foreach (string sentence in Strang_OhneMap)
                {
                    sentences.Enqueue(sentence);
                }
            }
            if (PlayerPrefs.GetInt("Sprache", 0) == 0)
            {
                foreach (string sentence in Strang_OhneMap_Englisch)
                {
                    sentences.Enqueue(sentence);
                }
            }
        }
        DisplayNextSentence();
    }

    void Update()
    {
        // Both input sources need p.canMove, which StartDialogue clears, so a running dialogue
        // can't be reopened.
        if ((inRange && Input.GetKeyDown(p.save.InteractKey) && p.canMove) || (inRange && Input.GetButtonDown("ControllerInteract") && p.canMove))
        {
            StartDialogue();
        }

        // && binds tighter than ||, so each of the three inputs separately requires TapToContinue
        // and NoQuestion.
        if (TapToContinue && Input.GetKeyDown(KeyCode.Space) && NoQuestion() || (TapToContinue && Input.GetButtonDown("ControllerJump") && NoQuestion() || (TapToContinue && Input.GetMouseButtonDown(0) && NoQuestion())))
        {
            DisplayNextSentence();
        }
    }

    /// <summary>
    /// Advances the conversation one step, with checks in a fixed order: the start-race reply, then
    /// the empty queue, then the next queued line.
    /// </summary>
    public void DisplayNextSentence()
    {


        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Dialog_Tippen(1);

        p.GetComponent<Rigidbody2D>().velocity = Vector2.zero;

        TapToContinue = false;
        TypeIndicator.SetActive(false);


        // The accept reply is never queued, so it must be caught before the empty-queue check.
        // Closing without EndDialogue leaves the camera on the NPC, and DeactivateDialogueUI then
        // opens the tutorial.
        if (dialogueText.text == okDannLassUnsAnfangen || dialogueText.text == okDannLassUnsAnfangen_Englisch)
        {
            DialogueUI.SetTrigger("Out");
            Invoke("DeactivateDialogueUI", 0.3f);
            return;
        }

        // The decline and not-enough-coins replies also leave the queue empty, so the tap after
        // them lands here and closes the dialogue.
        if (sentences.Count == 0 || sentences == null)
        {
            EndDialogue();
            return;
        }




        string sentence = sentences.Dequeue();

        dialogueText.text = sentence;

        // Matching is by string value. Reaching the last line of any intro strand shows the answer
        // buttons and returns with TapToContinue still false, so only a button can continue. Any
        // other line identical to one of these would do the same.
        if (dialogueText.text == Strang_OhneMap[Strang_OhneMap.Length - 1] || dialogueText.text == Strang_OhneMap_Englisch[Strang_OhneMap_Englisch.Length - 1] || dialogueText.text == Strang_MitMap[Strang_MitMap.Length - 1] || dialogueText.text == Strang_MitMap_Englisch[Strang_MitMap_Englisch.Length - 1])
        {
            DialogueUI.GetComponent<Animator>().SetTrigger("AnswersIn");

            // Listeners are cleared first, so reopening the question never stacks a second handler
            // on either button.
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
            return;
        }


        TypeIndicator.SetActive(true);
        TapToContinue = true;
    }

    /// <summary>
    /// Hands the camera back and plays the out animation; the 0.3 s delay lets it finish before
    /// DeactivateDialogueUI hides the box.
    /// </summary>
    public void EndDialogue()
    {
        Camera.main.GetComponent<CamerFollow>().NPC = null;
        Cursor.visible = false;

        DialogueUI.SetTrigger("Out");
        Invoke("DeactivateDialogueUI", 0.3f);
    }
    /// <summary>
    /// Runs after every closing animation and decides what follows from the last text shown: a fee,
    /// the tutorial, the map reward, or a return to the idle prompt state.
    /// </summary>
    public void DeactivateDialogueUI()
    {
        p.canMove = true;
        DialogueUI.gameObject.SetActive(false);

        // The 80-coin charge is a fixed amount, independent of coinsBenötigt; for example, 100
        // saved coins become 20.
        if (dialogueText.text == Strang_MakiVerliertRace[Strang_MakiVerliertRace.Length - 1] || dialogueText.text == Strang_MakiVerliertRace_Englisch[Strang_MakiVerliertRace_Englisch.Length - 1])
        {
            p.save.coinsSaved -= 80;
        }
        // Saved after the fee is taken; the map reward below saves again.
        p.Save();

        // Returns before inRange and the prompt are restored, so both stay off while the tutorial
        // and race run.
        if(dialogueText.text == okDannLassUnsAnfangen || dialogueText.text == okDannLassUnsAnfangen_Englisch)
        {
            OpenAnleitung();
            return;
        }

        // Only the first-win strand grants the map. Later wins use the repeat strand, which is
        // chosen once gotDungeon3Map is set.
        if (dialogueText.text == Strang_MakiGewinntRace_ErstesMal[Strang_MakiGewinntRace_ErstesMal.Length - 1] || dialogueText.text == Strang_MakiGewinntRace_ErstesMal_Englisch[Strang_MakiGewinntRace_ErstesMal_Englisch.Length - 1])
        {
            p.save.gotDungeon3Map = true;

            // The Contains check keeps the item list free of duplicates.
            if(!p.save.Items.Contains("Karte"))
            {
                p.save.Items.Add("Karte");
            }
            p.Save();

            FindObjectOfType<UIManager>().ShowVulkanMpaUpgrade();
            FindObjectOfType<UIManager>().OkMapUpgradedBtn.onClick.RemoveAllListeners();
            FindObjectOfType<UIManager>().OkMapUpgradedBtn.onClick.AddListener(closeMapUpgradeUI);
            return;
        }

        // Cancels any pending closePrompt so it can't hide the prompt that is re-shown here.
        CancelInvoke("closePrompt");
        InteractionPrompt.gameObject.SetActive(false);
        InteractionPrompt.gameObject.SetActive(true);

        p.ui.DeactiveUIInCutscene.SetActive(true);

        inRange = true;
        GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().interactMat;
    }

    /// <summary>
    /// Button callback for the map notice. timeScale is restored before Invoke because Invoke's
    /// delay counts scaled time and would never elapse at zero.
    /// </summary>
    public void closeMapUpgradeUI()
    {
        Time.timeScale = 1;
        Cursor.visible = false;
        FindObjectOfType<UIManager>().MapUpgradeUI.SetTrigger("Out");
        Invoke("deactivateMapUpgradeUI", 0.5f);
    }

    /// <summary>
    /// Repeats the restoration at the end of DeactivateDialogueUI, which the map branch skipped by
    /// returning early.
    /// </summary>
    public void deactivateMapUpgradeUI()
    {
        CancelInvoke("closePrompt");
        InteractionPrompt.gameObject.SetActive(false);
        InteractionPrompt.gameObject.SetActive(true);

        FindObjectOfType<UIManager>().MapUpgradeUI.gameObject.SetActive(false);
        p.canMove = true;
        inRange = true;
        GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().interactMat;
        p.ui.DeactiveUIInCutscene.SetActive(true);
    }

    /// <summary>
    /// Hands the tutorial manager the stored race score and StartZapferei as the callback that
    /// begins the race.
    /// </summary>
    public void OpenAnleitung()
    {
        p.GetComponent<Player>().canMove = false;
        p.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        FindObjectOfType<MinigameTutorialManager>().OpenAnleitung("Wettrennen", p.save.WettrennenScore, StartZapferei);
    }

    /// <summary>
    /// Puts the player into swim mode at the race start: kinematic body, zero gravity, jump script
    /// off and shark collider, then starts narwalAI's StartRätsel coroutine.
    /// </summary>
    public void StartZapferei()
    {
        FindObjectOfType<MinigameTutorialManager>().TutorialUI.SetActive(false);

        Cursor.visible = false;

        dialogueText.text = "";

        Camera.main.GetComponent<CamerFollow>().NPC = null;

        p.canMove = false;

        p.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        p.GetComponent<Rigidbody2D>().isKinematic = true;

        ZapfereiObject.SetActive(true);
        GameObject.FindWithTag("Sound").GetComponent<AudioLowPassFilter>().enabled = true;

        // Because currentHai is set to Makohai here, only the Makohai branch below sets the swim
        // speed and animation.
        p.currentHai = Player.Haie.Makohai;

        p.movement.canCollideWithWater = false;

        p.movement.SwitchToSharkCollider();
        p.movement.swimming = true;

        if (p.currentHai == Player.Haie.Riffhai)
        {
            p.movement.swimSpeed = p.movement.RiffHaiSpeed;
            p.movement.TestAnim.SetTrigger("RiffhaiSwim");
        }
        if (p.currentHai == Player.Haie.Hammerhai)
        {
            p.movement.swimSpeed = p.movement.HammerHeadSpeed;
            p.movement.TestAnim.SetTrigger("HammerhaiSwim");
        }
        if (p.currentHai == Player.Haie.Makohai)
        {
            p.movement.swimSpeed = p.movement.makoSharkSpeed;
            p.movement.TestAnim.SetTrigger("MakohaiSwim");
        }

        p.GetComponent<Rigidbody2D>().gravityScale = 0;
        p.GetComponent<Betterjump>().enabled = false;


        p.transform.position = PositionAtRaceStart.position;
        // Started through narwalAI, so the coroutine belongs to that component rather than to this
        // NPC.
        narwalAI.StartCoroutine(narwalAI.StartRätsel());

        p.transform.rotation = Quaternion.Euler(0, 0, 0);
        // The root rotation is reset to identity while the first child gets a -90° local z
        // rotation.
        p.transform.GetChild(0).transform.localRotation = Quaternion.Euler(0, 0, -90);
    }





    /// <summary>
    /// Only the y coordinate differs between the two points, so this tests |y + 806| &lt;= 2. For
    /// example, y = -805 gives 1 and returns true, while y = -700 gives 106 and returns false.
    /// Update uses it to ignore taps while the answer buttons are up.
    /// </summary>
    public bool NoQuestion()
    {
        //Antwortmöglichkeiten nach unten gerutscht, e Abstand nicht e 1:1 Verhältnis
        if (Vector2.Distance(OkIchHelfAusBtn.transform.localPosition, new Vector2(OkIchHelfAusBtn.transform.localPosition.x, -806)) <= 2)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Same setup as StartDialogue without the prompt close. The repeat-win strand is used if the
    /// map flag is already set; otherwise the first-win strand is used, whose last line
    /// DeactivateDialogueUI rewards.
    /// </summary>
    public void DialogRennenGewonnen()
    {
        Cursor.visible = true;

        Camera.main.GetComponent<CamerFollow>().NPC = this.transform.gameObject;

        p.GetComponent<Movement>().TestAnim.SetBool("Running", false);
        p.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        p.canMove = false;

        GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;
        inRange = false;

        sentences.Clear();
        DialogueUI.gameObject.SetActive(true);
        DialogueIcon.sprite = icon;
        NameText.text = name;


        if (p.save.gotDungeon3Map)
        {
            if (PlayerPrefs.GetInt("Sprache", 0) == 1)
            {
                foreach (string sentence in Strang_MakiGewinntRace_WeiteresMal)
                {
                    sentences.Enqueue(sentence);
                }
            }
            if (PlayerPrefs.GetInt("Sprache", 0) == 0)
            {
                foreach (string sentence in Strang_MakiGewinntRace_WeiteresMal_Englisch)
                {
                    sentences.Enqueue(sentence);
                }
            }
        }
        else
        {
            if (PlayerPrefs.GetInt("Sprache", 0) == 1)
            {
                foreach (string sentence in Strang_MakiGewinntRace_ErstesMal)
                {
                    sentences.Enqueue(sentence);
                }
            }
            if (PlayerPrefs.GetInt("Sprache", 0) == 0)
            {
                foreach (string sentence in Strang_MakiGewinntRace_ErstesMal_Englisch)
                {
                    sentences.Enqueue(sentence);
                }
            }
        }




        DisplayNextSentence();
    }

    /// <summary>
    /// Loss dialogue; once its last line is closed, DeactivateDialogueUI deducts the coins.
    /// </summary>
    public void DialogRennenVerloren()
    {
        Cursor.visible = true;

        Camera.main.GetComponent<CamerFollow>().NPC = this.transform.gameObject;

        p.GetComponent<Movement>().TestAnim.SetBool("Running", false);
        p.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        p.canMove = false;

        GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;
        inRange = false;

        sentences.Clear();
        DialogueUI.gameObject.SetActive(true);
        DialogueIcon.sprite = icon;
        NameText.text = name;


        if (PlayerPrefs.GetInt("Sprache", 0) == 1)
        {
            foreach (string sentence in Strang_MakiVerliertRace)
            {
                sentences.Enqueue(sentence);
            }
        }
        if (PlayerPrefs.GetInt("Sprache", 0) == 0)
        {
            foreach (string sentence in Strang_MakiVerliertRace_Englisch)
            {
                sentences.Enqueue(sentence);
            }
        }




        DisplayNextSentence();
    }

    /// <summary>
    /// Sets the reply text directly instead of queuing it, so the queue stays empty and the reply
    /// chosen decides what the next tap does.
    /// </summary>
    public void JaIchHelfeAus()
    {
        NeinDankeBtn.onClick.RemoveAllListeners();
        OkIchHelfAusBtn.onClick.RemoveAllListeners();

        TapToContinue = false;

        TypeIndicator.SetActive(false);
        DialogueUI.GetComponent<Animator>().SetTrigger("AnswersOut");
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Antwort();


        // With coinsBenötigt at 50, 50 coins give the start reply, while 49 give the not-enough
        // reply, which then ends the dialogue.
        if (p.save.coinsSaved >= coinsBenötigt)
        {
            if (PlayerPrefs.GetInt("Sprache", 0) == 1)
            {
                dialogueText.text = okDannLassUnsAnfangen;
            }
            if (PlayerPrefs.GetInt("Sprache", 0) == 0)
            {
                dialogueText.text = okDannLassUnsAnfangen_Englisch;
            }
        }
        else
        {
            if (PlayerPrefs.GetInt("Sprache", 0) == 1)
            {
                dialogueText.text = NichtGenugCoins;
            }
            if (PlayerPrefs.GetInt("Sprache", 0) == 0)
            {
                dialogueText.text = NichtGenugCoins_Englisch;
            }
        }

        TapToContinue = true;
        TypeIndicator.SetActive(true);
    }

    /// <summary>
    /// Shows the farewell line; the next tap finds the queue empty and ends the dialogue.
    /// </summary>
    public void NeinDanke()
    {
        NeinDankeBtn.onClick.RemoveAllListeners();
        OkIchHelfAusBtn.onClick.RemoveAllListeners();

        TapToContinue = false;

        TypeIndicator.SetActive(false);
        DialogueUI.GetComponent<Animator>().SetTrigger("AnswersOut");
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Antwort();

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
    /// Ignored while the dialogue box is active, so walking in or out mid-conversation changes
    /// neither inRange nor the material.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player") && DialogueUI.gameObject.activeInHierarchy == false)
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
        if (collision.gameObject.CompareTag("Player") && DialogueUI.gameObject.activeInHierarchy == false)
        {
            // closePrompt disables the prompt object 0.1 s later, after the close trigger has
            // started.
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
