/*
 * Runs one NPC's conversation and the rewards it hands out. The lines depend on the saved
 * hasScytheThrow flag, the AlteBekannteQuest value and whether Items holds "Brief", in the
 * language given by PlayerPrefs "Sprache". StartDialogue locks the player and fills the shared
 * sentences queue. DisplayNextSentence shows one line per press and opens quest UIs when it
 * reaches two fixed array entries, and EndDialogue fades the panel. DeactivateDialogueUI then
 * checks which strand's last line was on screen: it starts the ability cutscene, hands over the
 * letter item, opens the life UI or just frees the player. The cutscene ends in the ability panel,
 * which OKDrücken and closeGetFähigkeitUI close.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.Collections.Generic;
using UnityEngine.Video;

public class NPC_Kalamarius : MonoBehaviour
{
    /// <summary>
    /// Shown while hasScytheThrow is false; if its last line is on screen when the talk ends,
    /// GetScytheThrow starts.
    /// </summary>
    [TextArea(3, 10)]
    public string[] Strang_ErsteFähigkeit;
    [TextArea(3, 10)]
    public string[] Strang_ErsteFähigkeit_Englisch;

    [TextArea(3, 10)]
    public string[] Strang_ErsteFähigkeitZweitesMal;
    [TextArea(3, 10)]
    public string[] Strang_ErsteFähigkeitZweitesMal_Englisch;

    /// <summary>
    /// Shown once, for AlteBekannteQuest 0. Entry [4] opens the quest UI, and ending on the last
    /// entry hands over "Brief".
    /// </summary>
    [TextArea(3, 10)]
    public string[] Strang_AlteBekannteQuest_ErstesMal;
    [TextArea(3, 10)]
    public string[] Strang_AlteBekannteQuest_ErstesMal_Englisch;

    /// <summary>
    /// Shown for AlteBekannteQuest 1 while Items still contains "Brief".
    /// </summary>
    [TextArea(3, 10)]
    public string[] Strang_AlteBekannteQuest_QuestNichtErfüllt;
    [TextArea(3, 10)]
    public string[] Strang_AlteBekannteQuest_QuestNichtErfüllt_Englisch;

    /// <summary>
    /// Shown for AlteBekannteQuest 1 once "Brief" is gone from Items. Entry [1] opens the
    /// quest-done UI, and ending on the last entry opens the life UI.
    /// </summary>
    [TextArea(3, 10)]
    public string[] Strang_AlteBekannteQuest_QuestErfüllt;
    [TextArea(3, 10)]
    public string[] Strang_AlteBekannteQuest_QuestErfüllt_Englisch;

    /// <summary>
    /// Repeats on every talk once AlteBekannteQuest is 2.
    /// </summary>
    [TextArea(3, 10)]
    public string[] Strang_Random;
    [TextArea(3, 10)]
    public string[] Strang_Random_Englisch;


    public Animator DialogueUI;
    public Player p;
    public bool inRange = false;
    public bool TapToContinue = false;

    public Sprite DialogueIcon;
    public TextMeshProUGUI nameText;
    public Image DialoguePortrait;
    public TextMeshProUGUI text;
    public GameObject TypeIndicator;
    /// <summary>
    /// Lines still to show; StartDialogue rebuilds it and DisplayNextSentence drains it.
    /// </summary>
    public Queue<string> sentences;


    /// <summary>
    /// Panel, texts and video used to announce a new ability after the GetScytheThrow cutscene.
    /// </summary>
    [Header("Fähigkeiten")]
    public GameObject GetFähigkeitUI;
    public TextMeshProUGUI FähigkeitNameText;
    public TextMeshProUGUI FähigkeitBeschreibungText;
    public Button OkButton;
    public VideoPlayer videoP;
    public VideoClip ScytheThrowVid;
    public VideoClip ScytheStrikeVid;
    public ParticleSystem KraftParticle;
    public GameObject CinematicUI;

    public Animator InteractionPrompt;

    /// <summary>
    /// Ability name and description, picked by "Sprache" in the same way as the dialogue arrays.
    /// </summary>
    public string SensenWurfName;
    public string SensenWurfName_Englisch;
    [TextArea(3, 10)]
    public string SensenWurfBeschreibung;
    [TextArea(3, 10)]
    public string SensenWurfBeschreibung_Englisch;
    void Start()
    {
        sentences = new Queue<string>();
    }

    // Update is called once per frame
    void Update()
    {
        if (inRange && Input.GetKeyDown(p.save.InteractKey) && p.canMove || inRange && Input.GetButtonDown("ControllerInteract") && p.canMove)
        {
            StartDialogue();
        }
        if (TapToContinue && Input.GetKeyDown(KeyCode.Space) || TapToContinue && Input.GetButtonDown("ControllerJump") || TapToContinue && Input.GetMouseButtonDown(0))
        {
            DisplayNextSentence();
        }
        // While the ability panel is active, Space or the controller jump button does the same as
        // its OK button.
        if (Input.GetKeyDown(KeyCode.Space) && GetFähigkeitUI.activeInHierarchy || Input.GetButtonDown("ControllerJump") && GetFähigkeitUI.activeInHierarchy)
        {
            OKDrücken();

        }
    }
    public void StartDialogue()
    {
        InteractionPrompt.SetTrigger("Close");
        Invoke("closePrompt", 0.1f);

        Camera.main.GetComponent<CamerFollow>().NPC = this.gameObject;
        Cursor.visible = true;
        p.GetComponent<Movement>().TestAnim.SetBool("Running", false);
        p.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
        p.canMove = false;
        GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;

        // Cleared so that Update cannot restart the talk; it is set again when the dialogue or the
        // UI that follows it closes.
        inRange = false;



        sentences.Clear();

        if (!DialogueUI.gameObject.activeInHierarchy)
        {
            DialogueUI.gameObject.SetActive(true);
            nameText.text = "Kalamarius";
            DialoguePortrait.sprite = DialogueIcon;
        }


        // The order of the branches sets the progression: the ability strand comes first, and the
        // AlteBekannteQuest lines are reached only once hasScytheThrow is true.
        if (!p.save.hasScytheThrow)
        {
            // "Sprache" 1 takes the plain array and 0 the _Englisch array; any other value
            // enqueues nothing, so the talk ends at once.
            if (PlayerPrefs.GetInt("Sprache") == 1)
            {
                foreach (string sentence in Strang_ErsteFähigkeit)
                {
                    sentences.Enqueue(sentence);
                }
            }
            if (PlayerPrefs.GetInt("Sprache") == 0)
            {
                foreach (string sentence in Strang_ErsteFähigkeit_Englisch)
                {
                    sentences.Enqueue(sentence);
                }
            }
        }
        else if (p.save.hasScytheThrow)
        {
            if (p.save.AlteBekannteQuest == 0)
            {
                if (PlayerPrefs.GetInt("Sprache") == 1)
                {
                    foreach (string sentence in Strang_AlteBekannteQuest_ErstesMal)
                    {
                        sentences.Enqueue(sentence);
                    }
                }
                if (PlayerPrefs.GetInt("Sprache") == 0)
                {
                    foreach (string sentence in Strang_AlteBekannteQuest_ErstesMal_Englisch)
                    {
                        sentences.Enqueue(sentence);
                    }
                }
                // The quest moves to 1 as soon as this talk starts, not when it ends.
                p.save.AlteBekannteQuest = 1;
            }
            else if (p.save.AlteBekannteQuest == 1 && p.save.Items.Contains("Brief"))
            {
                // Value 1 while Items still holds "Brief": the not-done lines play and the value
                // stays at 1.
                if (PlayerPrefs.GetInt("Sprache") == 1)
                {
                    foreach (string sentence in Strang_AlteBekannteQuest_QuestNichtErfüllt)
                    {
                        sentences.Enqueue(sentence);
                    }
                }
                if (PlayerPrefs.GetInt("Sprache") == 0)
                {
                    foreach (string sentence in Strang_AlteBekannteQuest_QuestNichtErfüllt_Englisch)
                    {
                        sentences.Enqueue(sentence);
                    }
                }
            }
            else if (p.save.AlteBekannteQuest == 1 && !p.save.Items.Contains("Brief"))
            {
                // Value 1 with no "Brief" in Items: the done lines play and the quest moves to 2,
                // so they play only once.
                if (PlayerPrefs.GetInt("Sprache") == 1)
                {
                    foreach (string sentence in Strang_AlteBekannteQuest_QuestErfüllt)
                    {
                        sentences.Enqueue(sentence);
                    }
                }
                if (PlayerPrefs.GetInt("Sprache") == 0)
                {
                    foreach (string sentence in Strang_AlteBekannteQuest_QuestErfüllt_Englisch)
                    {
                        sentences.Enqueue(sentence);
                    }
                }
                p.save.AlteBekannteQuest = 2;
              



            }
            else if (p.save.AlteBekannteQuest == 2)
            {
                // From 2 on, these lines repeat. A value above 2 matches no branch, leaves the
                // queue empty and ends the talk at once.
                if (PlayerPrefs.GetInt("Sprache") == 1)
                {
                    foreach (string sentence in Strang_Random)
                    {
                        sentences.Enqueue(sentence);
                    }
                }

                if (PlayerPrefs.GetInt("Sprache") == 0)
                {
                    foreach (string sentence in Strang_Random_Englisch)
                    {
                        sentences.Enqueue(sentence);
                    }
                }
            }
        }
        // Shows the first line straight away, or ends the talk if nothing was enqueued.
        DisplayNextSentence();
    }

    private float pitchVoice = 1;
    public void DisplayNextSentence()
    {
        // Every advance plays the typing sound, zeroes the player's velocity and hides the
        // indicator until the next line is in place.
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Dialog_Tippen(1);
        p.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
        TapToContinue = false;
        TypeIndicator.SetActive(false);
        // An empty queue ends the talk; text.text keeps the last line shown, and
        // DeactivateDialogueUI relies on that.
        if (sentences.Count == 0 || sentences == null)
        {
            EndDialogue();
            return;
        }

        string sentence = sentences.Dequeue();
        // These hooks match by text against fixed indexes. The QuestErfüllt arrays need at least 2
        // entries and the ErstesMal arrays at least 5, or every advance throws. Any other line
        // with the same text fires the same UI.
        if (sentence == Strang_AlteBekannteQuest_QuestErfüllt[1] || sentence == Strang_AlteBekannteQuest_QuestErfüllt_Englisch[1])
        {
            FindObjectOfType<UIManager>().StartCoroutine(FindObjectOfType<UIManager>().openAlteBekannteQuestErledigtUI());
        }
        if (sentence == Strang_AlteBekannteQuest_ErstesMal[4] || sentence == Strang_AlteBekannteQuest_ErstesMal_Englisch[4])
        {
            FindObjectOfType<UIManager>().StartCoroutine(FindObjectOfType<UIManager>().openAlteBekannteQuestUI());
        }

        text.text = sentence;



        TypeIndicator.SetActive(true);
        TapToContinue = true;
    }

    public void EndDialogue()
    {
        Camera.main.GetComponent<CamerFollow>().NPC = null;
        Cursor.visible = false;
        DialogueUI.SetTrigger("Out");
        Invoke("DeactivateDialogueUI", 0.3f);
    }

    public void DeactivateDialogueUI()
    {
        DialogueUI.gameObject.SetActive(false);

        // Chooses the follow-up by comparing the last shown line with the last entry of each
        // strand, so every compared array needs at least one entry. For example, with a 3-line
        // Strang_ErsteFähigkeit the talk ends with Strang_ErsteFähigkeit[2] in text.text, and the
        // cutscene starts.
        if (text.text == Strang_ErsteFähigkeit[Strang_ErsteFähigkeit.Length - 1] || text.text == Strang_ErsteFähigkeit_Englisch[Strang_ErsteFähigkeit_Englisch.Length - 1])
        {
            StartCoroutine(GetScytheThrow());

        }
        else if (text.text == Strang_AlteBekannteQuest_ErstesMal[Strang_AlteBekannteQuest_ErstesMal.Length - 1] || text.text == Strang_AlteBekannteQuest_ErstesMal_Englisch[Strang_AlteBekannteQuest_ErstesMal_Englisch.Length - 1])
        {
           
            // Letter hand-over: plays the item sound, adds "Brief" to Items and rewires the shared
            // OK button so only closeFoundItemUI runs; movement stays locked until closeUI.
            GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Item_Found();
            Cursor.visible = true;
            p.save.Items.Add("Brief");
                FindObjectOfType<UIManager>().ShowKalamariusBriefPopUp();
                FindObjectOfType<UIManager>().OKButton.onClick.RemoveAllListeners();
                FindObjectOfType<UIManager>().OKButton.onClick.AddListener(closeFoundItemUI);

        }

        else if(text.text == Strang_AlteBekannteQuest_QuestErfüllt[Strang_AlteBekannteQuest_QuestErfüllt.Length - 1]|| text.text == Strang_AlteBekannteQuest_QuestErfüllt_Englisch[Strang_AlteBekannteQuest_QuestErfüllt_Englisch.Length - 1])
        {
            // Only the life UI opens here; this branch does not set p.canMove or inRange.
            FindObjectOfType<UIManager>().OpenLebenBekommenUI();
        }
        else
        {
            // Any other ending just restores the prompt, movement, range and highlight.
            CancelInvoke("closePrompt");
            InteractionPrompt.gameObject.SetActive(false);
            InteractionPrompt.gameObject.SetActive(true);
            p.canMove = true;
            inRange = true;
            GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().interactMat;
        }
        
    }


    public void closeFoundItemUI()
    {
        // Puts the time scale back to 1 and gives the found-item panel 0.5 s for its close trigger
        // before closeUI hides it.
        Time.timeScale = 1;
        FindObjectOfType<UIManager>().FoundItemPanelAnim.SetTrigger("Close");
        Invoke("closeUI", 0.5f);
    }

    public void closeUI()
    {
            // Restores everything StartDialogue turned off for the talk, once the item panel is
            // gone.
            inRange = true;
            GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().interactMat;
            CancelInvoke("closePrompt");
            InteractionPrompt.gameObject.SetActive(false);
            InteractionPrompt.gameObject.SetActive(true);
            FindObjectOfType<UIManager>().amountText.gameObject.SetActive(false);
            FindObjectOfType<UIManager>().FoundItemPanel.SetActive(false);
            p.GetComponent<Player>().canMove = true;
            Cursor.visible = false;
    }


    //Getting Scythe

    public void ActivateBeschwörungVFX()
    {
            // Particles plus a camera shake for the summoning; the shake arguments go straight to
            // CamerFollow.StartShake.
            KraftParticle.Play();
            Camera.main.GetComponent<CamerFollow>().StartShake(3f, 0.08f);
            
    }
    public void DeActivateBeschwörungVFX()
    {
            KraftParticle.Stop();
    }




    /// <summary>
    /// Timed cutscene. The sound and summoning animation start 0.7 s after the cinematic overlay
    /// appears, the particles begin 0.2 s later and run about 3.2 s, and the overlay gets 1 s for
    /// its EndEvent trigger: about 5.1 s of scaled time in all.
    /// </summary>
    public System.Collections.IEnumerator GetScytheThrow()
    {
        CinematicUI.SetActive(true);
        p.DeactivateUIBeforeCutscene();
        yield return new WaitForSeconds(0.7f);
        GetComponent<AudioSource>().Play();
        GetComponent<Animator>().SetTrigger("Beschwörung");


        yield return new WaitForSeconds(0.2f);
        ActivateBeschwörungVFX();
        yield return new WaitForSeconds(3f);
        GetComponent<Animator>().SetTrigger("Idle");
        yield return new WaitForSeconds(0.2f);
        DeActivateBeschwörungVFX();

        p.ActivateUIAfterCutscene();
        CinematicUI.GetComponent<Animator>().SetTrigger("EndEvent");
        yield return new WaitForSeconds(1f);
        CinematicUI.SetActive(false);
        videoP.clip = ScytheThrowVid;
        // The ability flag is set only at the end of the cutscene; from then on, StartDialogue
        // moves on to the AlteBekannteQuest lines.
        p.save.hasScytheThrow = true;
        GetFähigkeitUI.SetActive(true);

        // OKDrücken removes all listeners again, so this listener is added fresh each time the
        // panel opens.
        OkButton.onClick.AddListener(OKDrücken);

        // A "Sprache" value other than 0 or 1 leaves both texts unchanged.
        if(PlayerPrefs.GetInt("Sprache") == 1)
        {
            FähigkeitNameText.text = SensenWurfName;
            FähigkeitBeschreibungText.text = SensenWurfBeschreibung;
        }
        if (PlayerPrefs.GetInt("Sprache") == 0)
        {
            FähigkeitNameText.text = SensenWurfName_Englisch;
            FähigkeitBeschreibungText.text = SensenWurfBeschreibung_Englisch;
        }


    }
    public void OKDrücken()
    {
        // Closes the ability panel: its "Out" trigger gets 0.5 s, then closeGetFähigkeitUI hides
        // it, restarts the prompt and frees the player.
        OkButton.onClick.RemoveAllListeners();
        Cursor.visible = false;
        GetFähigkeitUI.GetComponent<Animator>().SetTrigger("Out");
        Invoke("closeGetFähigkeitUI", 0.5f);

    }
    public void closeGetFähigkeitUI()
    {
        CancelInvoke("closePrompt");
        InteractionPrompt.gameObject.SetActive(false);
        InteractionPrompt.gameObject.SetActive(true);
        GetFähigkeitUI.SetActive(false);
        p.canMove = true;
    }






    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Trigger enter and exit are ignored while the dialogue panel is active, so they cannot
        // change the state of a running talk.
        if (collision.gameObject.CompareTag("Player") && !DialogueUI.gameObject.activeInHierarchy)
        {
            // Cancelling a pending closePrompt and toggling the prompt off and on restarts its
            // Animator, so the prompt shows again even right after a close trigger.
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
