/*
 * Runs one NPC's dialogue around a berry-hunt minigame: entering its trigger shows a prompt, the
 * interact input calls StartDialogue, and the queued lines are then shown one per tap by
 * DisplayNextSentence. The strand is chosen from the saved quest value, the basket item and the
 * "Sprache" preference: 1 picks the plain arrays and 0 picks the _Englisch ones. The text
 * currently in dialogueText doubles as shared state, because DisplayNextSentence and
 * DeactivateDialogueUI compare it with known lines to decide whether to show yes/no answers, open
 * the minigame tutorial, award the basket or hand control back. StartDialogueMitBeerenKorb and
 * StartDialogueBeerenkorbNichtGeschafft are extra public entry points that queue fixed strands.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class NPC_RoteBlume : SaveableMonoBehaviour<NPC_RoteBlumeSaveData> {

    /// <summary>
    /// Each strand has a German and an English copy, and the last line of several arrays is matched
    /// by exact text later on. That makes those last lines unique markers. It also means the six
    /// arrays indexed in DisplayNextSentence must be non-empty, or indexing Length - 1 throws on
    /// every line shown.
    /// </summary>
    [TextArea(3, 10)]
    public string[] Strang_ErstesTreffenOhneQuest;
    [TextArea(3, 10)]
    public string[] Strang_ErstesTreffenOhneQuest_Englisch;
    [TextArea(3, 10)]
    public string[] Strang_ErstesTreffen;
    [TextArea(3, 10)]
    public string[] Strang_ErstesTreffen_Englisch;
    [TextArea(3, 10)]
    public string[] Strang_ZweitesTreffenOhneBeerenkorb;
    [TextArea(3, 10)]
    public string[] Strang_ZweitesTreffenOhneBeerenkorb_Englisch;
    [TextArea(3, 10)]
    public string[] Strang_TreffenNachBeerenkorb;
    [TextArea(3, 10)]
    public string[] Strang_TreffenNachBeerenkorb_Englisch;

    /// <summary>
    /// Single replies to the yes/no question. Showing okDannLassUnsAnfangen marks the dialogue as
    /// accepted, so the next tap closes the UI and DeactivateDialogueUI opens the minigame
    /// tutorial.
    /// </summary>
    [TextArea(3, 10)]
    public string dannBisZumNächstenMal;
    [TextArea(3, 10)]
    public string dannBisZumNächstenMal_Englisch;
    [TextArea(3, 10)]
    public string okDannLassUnsAnfangen;
    [TextArea(3, 10)]
    public string okDannLassUnsAnfangen_Englisch;

    [TextArea(3, 10)]
    public string[] Strang_BeerenKorbBekommen;
    [TextArea(3, 10)]
    public string[] Strang_BeerenKorbBekommen_Englisch;
    [TextArea(3, 10)]
    public string[] Strang_BeerenKorbNichtBekommen; 
    [TextArea(3, 10)]
    public string[] Strang_BeerenKorbNichtBekommen_Englisch;



    public Animator DialogueUI;
    /// <summary>
    /// True only while the player stands in the trigger and no dialogue is open. Update uses it to
    /// allow starting a conversation.
    /// </summary>
    public bool inRange;
    /// <summary>
    /// True while a shown line waits for a tap. It stays false while the answer buttons are up, so
    /// only a button click can advance.
    /// </summary>
    public bool TapToContinue;
    public Player p;
    public TextMeshProUGUI NameText;
    public TextMeshProUGUI dialogueText;
    public Image DialogueIcon;
    public Sprite icon;
    public GameObject TypeIndicator;
    /// <summary>
    /// Created in StartPostSaveLoad, so any dialogue start before that point fails on
    /// sentences.Clear().
    /// </summary>
    public Queue<string> sentences;
    public GameObject BeerenJagdMinigameObj; 
    public GameObject Kneipe; 

    public Button JaIchMöchteSpielenBtn;
    public Button NeinDankeBtn; 
    public Animator InteractionPrompt;

    protected override void StartPostSaveLoad() {
        sentences = new Queue<string>();
    }
    /// <summary>
    /// Freezes the player, focuses the camera on this NPC, resets the UI, queues one strand and
    /// shows its first line at once. The prompt gets its close animation and is hidden 0.1 s later.
    /// </summary>
    public void StartDialogue() {
        InteractionPrompt.SetTrigger("Close");
        Invoke("closePrompt", 0.1f);

        // sichtbarkeit control button
        Cursor.visible = true;


        Camera.main.GetComponent<CamerFollow>().NPC = transform.gameObject;

        p.GetComponent<Movement>().TestAnim.SetBool("Running", false);
        p.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        p.GetComponent<Rigidbody2D>().isKinematic = true;
        p.canMove = false;
        GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;
        inRange = false;
        sentences.Clear();
        DialogueUI.gameObject.SetActive(true);
        DialogueIcon.sprite = icon;
        dialogueText.text = "";
        NameText.text = "Fotias";

        //Strang 1:
        if (p.save.BeerenHungerQuestRaupe == 0) {
            if (PlayerPrefs.GetInt("Sprache", 0) == 1) {
                foreach (string sentence in Strang_ErstesTreffenOhneQuest) {
                    sentences.Enqueue(sentence);
                }
            }
            if (PlayerPrefs.GetInt("Sprache", 0) == 0) {
                foreach (string sentence in Strang_ErstesTreffenOhneQuest_Englisch) {
                    sentences.Enqueue(sentence);
                }
            }
        } else if (p.save.BeerenHungerQuestRaupe == 1 && p.save.Items.Contains("FullBerryBasket") == false) {
            if (PlayerPrefs.GetInt("Sprache", 0) == 1) {
                foreach (string sentence in Strang_ErstesTreffen) {
                    sentences.Enqueue(sentence);
                }
            }
            if (PlayerPrefs.GetInt("Sprache", 0) == 0) {
                foreach (string sentence in Strang_ErstesTreffen_Englisch) {
                    sentences.Enqueue(sentence);
                }
            }
        } else if (p.save.BeerenHungerQuestRaupe == 1 && p.save.Items.Contains("FullBerryBasket")) {
            if (PlayerPrefs.GetInt("Sprache", 0) == 1) {
                foreach (string sentence in Strang_TreffenNachBeerenkorb) {
                    sentences.Enqueue(sentence);
                }
            }
            if (PlayerPrefs.GetInt("Sprache", 0) == 0) {
                foreach (string sentence in Strang_TreffenNachBeerenkorb_Englisch) {
                    sentences.Enqueue(sentence);
                }
            }
        }
        else if(p.save.BeerenHungerQuestRaupe >= 2) {
            if (PlayerPrefs.GetInt("Sprache", 0) == 1) {
                foreach (string sentence in Strang_TreffenNachBeerenkorb) {
                    sentences.Enqueue(sentence);
                }
            }
            if (PlayerPrefs.GetInt("Sprache", 0) == 0) {
                foreach (string sentence in Strang_TreffenNachBeerenkorb_Englisch) {
                    sentences.Enqueue(sentence);
                }
            }
        }
        DisplayNextSentence();
    }

    private void Update() {
        // The canMove check stops a new dialogue from starting while one is running, since every
        // start path clears canMove.
        if ((inRange && Input.GetKeyDown(p.save.InteractKey) && p.canMove) ||
            (inRange && Input.GetButtonDown("ControllerInteract") && p.canMove)) {
            StartDialogue();
        }
        // Space, the controller jump button or a left click advance the dialogue, but only when a
        // line is waiting and NoQuestion reports that the answers are not shown.
        if ((TapToContinue && Input.GetKeyDown(KeyCode.Space) && NoQuestion()) ||
            (TapToContinue && Input.GetButtonDown("ControllerJump") && NoQuestion()) ||
            (TapToContinue && Input.GetMouseButtonDown(0) && NoQuestion())) {
            DisplayNextSentence();
        }
    }

    public bool NoQuestion() {
        // Because the x coordinate is copied from the button itself, the distance reduces to |y +
        // 806|. For example, y = -805 gives 1 and returns true, while y = -500 gives 306 and
        // returns false. Taps are ignored whenever the yes button has moved away from that
        // position.
        if (Vector2.Distance(JaIchMöchteSpielenBtn.transform.localPosition, new Vector2(JaIchMöchteSpielenBtn.transform.localPosition.x, -806f)) <= 2) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Sound plays and the tap indicator hides before any branch, so even a closing tap gives
    /// feedback.
    /// </summary>
    public void DisplayNextSentence() {
        TapToContinue = false;
        TypeIndicator.SetActive(false);
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Dialog_Tippen(1);

        // This is checked before the queue because the queue is already empty after the question.
        // Returning here skips EndDialogue, so the camera stays on the NPC and the cursor stays
        // visible for the tutorial. DeactivateDialogueUI then sees the same text and opens it.
        if (dialogueText.text == (okDannLassUnsAnfangen) ||
            dialogueText.text == okDannLassUnsAnfangen_Englisch) {
            DialogueUI.SetTrigger("Out");
            Invoke("DeactivateDialogueUI", 0.3f);
            return;
        }
        if (sentences == null || sentences.Count == 0) {
            EndDialogue();
            return;
        }
        var sentence = sentences.Dequeue();
        dialogueText.text = sentence;


        //wenn beim Strang 1 frage kommt -->
        if ((dialogueText.text == Strang_ErstesTreffen[Strang_ErstesTreffen.Length - 1]) ||
            (dialogueText.text == Strang_ErstesTreffen_Englisch[Strang_ErstesTreffen_Englisch.Length - 1]) ||
            (dialogueText.text == Strang_ZweitesTreffenOhneBeerenkorb[Strang_ZweitesTreffenOhneBeerenkorb.Length - 1]) ||
            (dialogueText.text == Strang_ZweitesTreffenOhneBeerenkorb_Englisch[Strang_ZweitesTreffenOhneBeerenkorb_Englisch.Length - 1]) ||
            (dialogueText.text == Strang_TreffenNachBeerenkorb[Strang_TreffenNachBeerenkorb.Length - 1]) ||
            (dialogueText.text == Strang_TreffenNachBeerenkorb_Englisch[Strang_TreffenNachBeerenkorb_Englisch.Length - 1])) {
            DialogueUI.GetComponent<Animator>().SetTrigger("AnswersIn");
            // Clearing the listeners before adding them keeps repeated conversations from stacking
            // several handlers on one click.
            NeinDankeBtn.onClick.RemoveAllListeners();
            JaIchMöchteSpielenBtn.onClick.RemoveAllListeners();
            NeinDankeBtn.onClick.AddListener(NeinDanke);
            JaIchMöchteSpielenBtn.onClick.AddListener(JaIchHelfeAus);
            if (PlayerPrefs.GetInt("Sprache", 0) == 1) {
                JaIchMöchteSpielenBtn.GetComponentInChildren<TextMeshProUGUI>().text = "Ja klar!";
                NeinDankeBtn.GetComponentInChildren<TextMeshProUGUI>().text = "Nein Danke!";
            }
            if (PlayerPrefs.GetInt("Sprache", 0) == 0) {
                JaIchMöchteSpielenBtn.GetComponentInChildren<TextMeshProUGUI>().text = "Yes!";
                NeinDankeBtn.GetComponentInChildren<TextMeshProUGUI>().text = "No, thanks!";
            }
        }
        else {
            TypeIndicator.SetActive(true);
            TapToContinue = true;
        }
    }

    float pitchVoice = 1f;

    /// <summary>
    /// Called when the queue runs dry. It resets the camera and cursor, then leaves the follow-up
    /// to DeactivateDialogueUI once the 0.3 s out animation has played.
    /// </summary>
    public void EndDialogue() {
        // Kamera wieder auf den Spieler zentrieren
        Camera.main.GetComponent<CamerFollow>().NPC = null;
        // sichtbarkeit control button
        Cursor.visible = false;
        DialogueUI.SetTrigger("Out");
        Invoke("DeactivateDialogueUI", 0.3f);
    }
    /// <summary>
    /// Saves first, then branches on the last text left in dialogueText. Order matters because each
    /// branch returns.
    /// </summary>
    public void DeactivateDialogueUI() {
        DialogueUI.gameObject.SetActive(false);

        // Save game
        p.Save();

        // wenn Dialog endet, hat Spiel endlich angefangen
        if (dialogueText.text == okDannLassUnsAnfangen ||
            dialogueText.text == okDannLassUnsAnfangen_Englisch) {
            OpenAnleitung();
            return;
        }

        // The basket-received strand keeps the player frozen and goes on to the item pop-up
        // instead of restoring control here.
        if (dialogueText.text == Strang_BeerenKorbBekommen[Strang_BeerenKorbBekommen.Length - 1] ||
            dialogueText.text == Strang_BeerenKorbBekommen_Englisch[Strang_BeerenKorbBekommen_Englisch.Length - 1]) {
            GetBeerenKorb();
            return;
        }

        // The failed-basket strand restores movement but leaves the prompt hidden and inRange
        // false. The player must leave and re-enter the trigger to talk again.
        if (dialogueText.text == Strang_BeerenKorbNichtBekommen[Strang_BeerenKorbNichtBekommen.Length - 1] ||
            dialogueText.text == Strang_BeerenKorbNichtBekommen_Englisch[Strang_BeerenKorbNichtBekommen_Englisch.Length - 1]) {
            p.canMove = true;
            p.GetComponent<Rigidbody2D>().isKinematic = false;
            InteractionPrompt.gameObject.SetActive(false);
            inRange = false;
            GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;
            return;
        }


        // This default path, which also covers the farewell reply, gives back control and re-arms
        // the prompt right away, because the player is still inside the trigger. CancelInvoke
        // stops the pending closePrompt from hiding it, and turning the object off then on
        // restarts the prompt.
        p.canMove = true;
        p.GetComponent<Rigidbody2D>().isKinematic = false;
        CancelInvoke("closePrompt");
        InteractionPrompt.gameObject.SetActive(false);
        InteractionPrompt.gameObject.SetActive(true);
        inRange = true;
        GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().interactMat;
    }

    public void OpenAnleitung() {
        p.GetComponent<Player>().canMove = false;
        p.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        // Passes the saved score and StartMinigame as the callback the tutorial runs to launch the
        // game.
        FindObjectOfType<MinigameTutorialManager>().OpenAnleitung("Beerenjagd", p.save.BeerenJagdScore, StartMinigame);

    }
    public void StartMinigame() {
        FindObjectOfType<MinigameTutorialManager>().TutorialUI.SetActive(false);
        // sichtbarkeit control button
        Cursor.visible = false;

        // Clearing the text means the accepted marker no longer matches in later checks.
        dialogueText.text = "";
        Camera.main.GetComponent<CamerFollow>().NPC = null;

        BeerenJagdMinigameObj.SetActive(true);
        p.ui.DeactiveUIInCutscene.SetActive(false);
    }

    /// <summary>
    /// Answer-button handler for yes. The next tap then follows the accepted path in
    /// DisplayNextSentence.
    /// </summary>
    public void JaIchHelfeAus() {
        TapToContinue = false;
        TypeIndicator.SetActive(false);
        DialogueUI.GetComponent<Animator>().SetTrigger("AnswersOut");
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Antwort();
        if (PlayerPrefs.GetInt("Sprache", 0) == 1) {
            dialogueText.text = okDannLassUnsAnfangen;
        }
        if (PlayerPrefs.GetInt("Sprache", 0) == 0) {
            dialogueText.text = okDannLassUnsAnfangen_Englisch;
        }
        TapToContinue = true;
        TypeIndicator.SetActive(true);
    }
    /// <summary>
    /// Answer-button handler for no. The next tap finds the queue empty and ends through
    /// EndDialogue and the default branch of DeactivateDialogueUI.
    /// </summary>
    public void NeinDanke() {
        TapToContinue = false;
        TypeIndicator.SetActive(false);
        DialogueUI.GetComponent<Animator>().SetTrigger("AnswersOut");
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Antwort();
        if (PlayerPrefs.GetInt("Sprache", 0) == 1) {
            dialogueText.text = dannBisZumNächstenMal;
        }
        if (PlayerPrefs.GetInt("Sprache", 0) == 0) {
            dialogueText.text = dannBisZumNächstenMal_Englisch;
        }
        TapToContinue = true;
        TypeIndicator.SetActive(true);
    }
    private void OnTriggerEnter2D(Collider2D collision) {
        if (collision.gameObject.CompareTag("Player")) {
            // Skipped while the dialogue UI is active, so walking through the trigger
            // mid-conversation leaves the prompt and inRange alone.
            if (DialogueUI.gameObject.activeInHierarchy == false) {
                // Cancels a closePrompt still pending from a quick exit, so it cannot hide the
                // prompt that is being reopened.
                CancelInvoke("closePrompt");
                InteractionPrompt.gameObject.SetActive(false);
                InteractionPrompt.gameObject.SetActive(true);
                inRange = true;
                GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().interactMat;
            }
        }
    }
    private void OnTriggerExit2D(Collider2D collision) {
        if (collision.gameObject.CompareTag("Player")) {
            if (DialogueUI.gameObject.activeInHierarchy == false) {
                // The prompt plays its close animation and is deactivated 0.1 s later by
                // closePrompt.
                InteractionPrompt.SetTrigger("Close");
                Invoke("closePrompt", 0.1f);
                inRange = false;
                GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;
            }
        }
    }
    public void closePrompt() {
        InteractionPrompt.gameObject.SetActive(false);
    }






    /// <summary>
    /// Uses the same setup as StartDialogue with a fixed strand. Its last line makes
    /// DeactivateDialogueUI call GetBeerenKorb.
    /// </summary>
    public void StartDialogueMitBeerenKorb() {
        InteractionPrompt.SetTrigger("Close");
        Invoke("closePrompt", 0.1f);

        // sichtbarkeit control button
        Cursor.visible = true;

        Camera.main.GetComponent<CamerFollow>().NPC = transform.gameObject;

        p.GetComponent<Movement>().TestAnim.SetBool("Running", false);
        p.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        p.canMove = false;
        GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;
        inRange = false;
        sentences.Clear();
        DialogueUI.gameObject.SetActive(true);
        DialogueIcon.sprite = icon;
        dialogueText.text = "";
        NameText.text = "Fotias";


        if (PlayerPrefs.GetInt("Sprache", 0) == 1) {
            foreach (string sentence in Strang_BeerenKorbBekommen) {
                sentences.Enqueue(sentence);
            }
        }
        if (PlayerPrefs.GetInt("Sprache", 0) == 0) {
            foreach (string sentence in Strang_BeerenKorbBekommen_Englisch) {
                sentences.Enqueue(sentence);
            }
        }

        DisplayNextSentence();
    }

    /// <summary>
    /// Uses the same setup with the failed-basket strand. Its last line leads to the branch that
    /// restores control without re-arming the prompt.
    /// </summary>
    public void StartDialogueBeerenkorbNichtGeschafft() {
        InteractionPrompt.SetTrigger("Close");
        Invoke("closePrompt", 0.1f);

        // sichtbarkeit control button
        Cursor.visible = true;


        Camera.main.GetComponent<CamerFollow>().NPC = transform.gameObject;

        p.GetComponent<Movement>().TestAnim.SetBool("Running", false);
        p.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        p.canMove = false;
        GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;
        inRange = false;
        sentences.Clear();
        DialogueUI.gameObject.SetActive(true);
        DialogueIcon.sprite = icon;
        dialogueText.text = "";
        NameText.text = "Fotias";


        if (PlayerPrefs.GetInt("Sprache", 0) == 1) {
            foreach (string sentence in Strang_BeerenKorbNichtBekommen) {
                sentences.Enqueue(sentence);
            }
        }
        if (PlayerPrefs.GetInt("Sprache", 0) == 0) {
            foreach (string sentence in Strang_BeerenKorbNichtBekommen_Englisch) {
                sentences.Enqueue(sentence);
            }
        }

        DisplayNextSentence();
    }

    public void GetBeerenKorb() {
        p.canMove = false;
        p.GetComponent<Rigidbody2D>().velocity = Vector2.zero;

        // Waits 0.5 s after the dialogue closes before the pop-up, with the player still held in
        // place.
        Invoke("ShowBeerenKorbItem", 0.5f);
    }

    // Show Beeren Korb
    public void ShowBeerenKorbItem() {
        // Adding the item changes later strand choice: with quest value 1, StartDialogue then
        // picks the after-basket strand.
        p.save.Items.Add("FullBerryBasket");
        GameObject.Find("UI Manager").GetComponent<UIManager>().ShowBeerenKorbItemPopUp();

        // The OK button's old listeners are removed, so it runs only closeFoundItemUI.
        GameObject.Find("UI Manager").GetComponent<UIManager>().OKButton.onClick.RemoveAllListeners();
        GameObject.Find("UI Manager").GetComponent<UIManager>().OKButton.onClick.AddListener(closeFoundItemUI);
    }
    // Close Item foundUI
    public void closeFoundItemUI() {
        // Invoke runs on scaled time, so the time scale must be 1 for the 0.5 s closeUI call to
        // fire if it had been set to 0.
        Time.timeScale = 1f;
        GameObject.Find("UI Manager").GetComponent<UIManager>().FoundItemPanelAnim.SetTrigger("Close");
        Invoke("closeUI", 0.5f);

    }

    /// <summary>
    /// Last step of the basket sequence. It unfreezes the player, hides the pop-up parts and shows
    /// the cutscene-hidden UI again.
    /// </summary>
    public void closeUI() {

        // sichtbarkeit control button
        Cursor.visible = false;

        GameObject.Find("UI Manager").GetComponent<UIManager>().OKButton.onClick.RemoveAllListeners();
        GameObject.Find("UI Manager").GetComponent<UIManager>().amountText.gameObject.SetActive(false);
        GameObject.Find("UI Manager").GetComponent<UIManager>().FoundItemPanel.SetActive(false);
        p.GetComponent<Rigidbody2D>().isKinematic = false;
        p.canMove = true;
        p.ui.DeactiveUIInCutscene.SetActive(true);
    }
}
