/*
 * Runs the conversation with the NPC shown as "Ragnus". When the player stands in its 2D trigger
 * and presses interact, StartDialogue picks a line array from the saved Phase, the player's
 * BringFoodDeliveryToAngrus progress and the "Sprache" preference, then queues the lines.
 * DisplayNextSentence shows them one per tap. Question arrays end with two answer buttons whose
 * handlers write a new Phase and either restart the dialogue or show a closing reaction. When the
 * queue is empty, EndDialogue animates the panel out and DeactivateDialogueUI applies the finished
 * array's effects, such as starting the delivery quest or granting keys, then saves the player.
 */
using JetBrains.Annotations;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The inherited save object holds Phase and WegenQuestBedankt, which choose this NPC's next
/// conversation; player-wide progress such as BringFoodDeliveryToAngrus is read from p.save
/// instead.
/// </summary>
public class WacheDialogue : SaveableMonoBehaviour<WacheDialogueSaveData>
{
    public GameObject DialogueUI;
    /// <summary>
    /// Their listeners are replaced every time a question is shown, and Option1Btn's position is
    /// what NoQuestion tests to decide whether a tap may advance.
    /// </summary>
    public Button Option1Btn, Option2Btn;
    public Animator DialogueAnim;

    [Header("Dialogue UI")]
    public Sprite DialogueIcon;
    public Image DialoguePortrait;
    public TextMeshProUGUI nameText;
    public TextMeshProUGUI NachrichtTxt;

    /// <summary>
    /// Shown together with TapToContinue to signal that a tap advances, and hidden again at the
    /// start of every DisplayNextSentence call.
    /// </summary>
    public GameObject TypeIndicator;

    /// <summary>
    /// Gate for Update's advance input: DisplayNextSentence clears it first and sets it again only
    /// when the shown line is not a question.
    /// </summary>
    public bool TapToContinue;
    public Player p;
    /// <summary>
    /// Set by the trigger callbacks and cleared when a dialogue opens, so Update cannot start a
    /// second dialogue over the running one.
    /// </summary>
    bool inRange;
    public Material normalMat;
    public Material HighlightMat;
    /// <summary>
    /// Every renderer here is swapped between normalMat and HighlightMat to mark the NPC while the
    /// player is in range.
    /// </summary>
    public SpriteRenderer[] Sprites;

    [Header("Optimaler Dialog wenn man alle Fragen richtig beantwortet")]
    [TextArea(3, 10)] public string[] Strang1;
    [TextArea(3, 10)] public string[] Strang1_Englisch;

    [TextArea(3, 10)] public string[] Strang2;
    [TextArea(3, 10)] public string[] Strang2_Englisch;

    [TextArea(3, 10)] public string[] Strang3;
    [TextArea(3, 10)] public string[] Strang3_Englisch;

    [TextArea(3, 10)] public string[] Strang6;
    [TextArea(3, 10)] public string[] Strang6_Englisch;

    [TextArea(3, 10)] public string[] Strang7;
    [TextArea(3, 10)] public string[] Strang7_Englisch;

    [TextArea(3, 10)] public string[] Strang8_1;
    [TextArea(3, 10)] public string[] Strang8_1Englisch;

    [TextArea(3, 10)] public string[] Strang8_2;
    [TextArea(3, 10)] public string[] Strang8_2Englisch;

    [TextArea(3, 10)] public string[] Strang8_3;
    [TextArea(3, 10)] public string[] Strang8_3Englisch;


    [Header("Dialog Stränge wenn man eine Frage falsch beantwortet hat und Ragnus erneut anspricht")]
    [TextArea(3, 10)] public string[] Strang4;
    [TextArea(3, 10)] public string[] Strang4_Englisch;
    [TextArea(3, 10)] public string[] Strang5;
    [TextArea(3, 10)] public string[] Strang5_Englisch;


    [Header("Ragnus Reaktionen nach falsche Aussagen, die den Dialog beenden")]
    [TextArea(3, 10)] public string ReaktionNachFalscherAntwortBeiNamen;
    [TextArea(3, 10)] public string ReaktionNachFalscherAntwortBeiNamen_Englisch;
    [TextArea(3, 10)] public string ReaktionWennManQuestAblehnt;
    [TextArea(3, 10)] public string ReaktionWennManQuestAblehnt_Englisch;

    [Header("Makis Antworten bei Strang 1")]
    [TextArea(3, 10)] public string Strang1Antwort1;
    [TextArea(3, 10)] public string Strang1Antwort1_Englisch;
    [TextArea(3, 10)] public string Strang1Antwort2;
    [TextArea(3, 10)] public string Strang1Antwort2_Englisch;

    [Header("Makis Antworten bei Strang 2")]

    [TextArea(3, 10)] public string Strang2Antwort1;
    [TextArea(3, 10)] public string Strang2Antwort1_Englisch;
    [TextArea(3, 10)] public string Strang2Antwort2;
    [TextArea(3, 10)] public string Strang2Antwort2_Englisch;

    private float pitchVoice = 1f;

    /// <summary>
    /// Lines still to show; filled by StartDialogue, drained by DisplayNextSentence, and emptied by
    /// the reaction handlers so that the next tap ends the dialogue.
    /// </summary>
    public Queue<string> sentences;
    /// <summary>
    /// The array chosen last by StartDialogue; == on arrays compares references, which is how the
    /// other methods tell which conversation is running.
    /// </summary>
    public string[] currentStrang;
    public UIManager ui;
    public Animator InteractionPrompt;

    /// <summary>
    /// The queue is created only here, after saved state is loaded, and every method that touches
    /// sentences depends on this having run.
    /// </summary>
    protected override void StartPostSaveLoad()
    {
        sentences = new Queue<string>();
    }

    public void StartDialogue()
    {
        // The prompt plays its Close animation first and is deactivated 0.1 s later by
        // closePrompt.
        InteractionPrompt.SetTrigger("Close");
        Invoke("closePrompt", 0.1f);
        // Focus the camera on this NPC and freeze the player; canMove false also keeps Update from
        // starting the dialogue again.
        Camera.main.GetComponent<CamerFollow>().NPC = gameObject;
        Cursor.visible = true;
        p.GetComponent<Movement>().TestAnim.SetBool("Running", false);
        p.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        p.canMove = false;

        // Clearing drops leftover lines when an answer handler restarts the dialogue
        // mid-conversation.
        sentences.Clear();
        // Only the first start of a conversation resets highlight, name and portrait; restarts
        // from an answer handler find the UI already active and skip this.
        if (DialogueUI.gameObject.activeInHierarchy == false)
        {
            for (int i = 0; i < Sprites.Length; i++)
            {
                Sprites[i].material = normalMat;
            }

            inRange = false;
            DialogueAnim.gameObject.SetActive(true);
            nameText.text = "Ragnus";
            DialoguePortrait.sprite = DialogueIcon;

        }

        // With no delivery progress, the saved Phase chooses the array: 0 gives Strang1, 1 gives
        // Strang2, 2 gives Strang3, 3 gives Strang4 and 4 gives Strang5. For example, Phase 3
        // stored by PunktPunktPunkt yields Strang4 on the next visit. A Sprache value other than 0
        // or 1 leaves currentStrang on its previous array.
        if (p.save.BringFoodDeliveryToAngrus == 0)
        {
            if (save.Phase == 0)
            {
                if (PlayerPrefs.GetInt("Sprache", 0) == 0) { currentStrang = Strang1_Englisch; }
                else if (PlayerPrefs.GetInt("Sprache", 0) == 1) { currentStrang = Strang1; }
            }

            if (save.Phase == 1)
            {
                if (PlayerPrefs.GetInt("Sprache", 0) == 0) { currentStrang = Strang2_Englisch; }
                else if (PlayerPrefs.GetInt("Sprache", 0) == 1) { currentStrang = Strang2; }
            }

            if (save.Phase == 2 && p.save.BringFoodDeliveryToAngrus == 0)
            {
                if (PlayerPrefs.GetInt("Sprache", 0) == 0) { currentStrang = Strang3_Englisch; }
                else if (PlayerPrefs.GetInt("Sprache", 0) == 1) { currentStrang = Strang3; }
            }

            if (save.Phase == 2 && p.save.BringFoodDeliveryToAngrus == 1)
            {
                if (PlayerPrefs.GetInt("Sprache", 0) == 0) { currentStrang = Strang6_Englisch; }
                else if (PlayerPrefs.GetInt("Sprache", 0) == 1) { currentStrang = Strang6; }
            }

            if (save.Phase == 3)
            {
                if (PlayerPrefs.GetInt("Sprache", 0) == 0) { currentStrang = Strang4_Englisch; }
                else if (PlayerPrefs.GetInt("Sprache", 0) == 1) { currentStrang = Strang4; }
            }

            if (save.Phase == 4)
            {
                if (PlayerPrefs.GetInt("Sprache", 0) == 0) { currentStrang = Strang5_Englisch; }
                else if (PlayerPrefs.GetInt("Sprache", 0) == 1) { currentStrang = Strang5; }
            }

            if (save.Phase == 2 && p.save.BringFoodDeliveryToAngrus == 2)
            {
                if (PlayerPrefs.GetInt("Sprache", 0) == 0) { currentStrang = Strang7_Englisch; }
                else if (PlayerPrefs.GetInt("Sprache", 0) == 1) { currentStrang = Strang7; }
            }


        }
        else if(p.save.BringFoodDeliveryToAngrus == 1)
        {
            if (PlayerPrefs.GetInt("Sprache", 0) == 0) { currentStrang = Strang6_Englisch; }
            else if (PlayerPrefs.GetInt("Sprache", 0) == 1) { currentStrang = Strang6; }
        }
        else if (p.save.BringFoodDeliveryToAngrus >= 2)
        {
            if (save.WegenQuestBedankt == false)
            {
                if (PlayerPrefs.GetInt("Sprache", 0) == 0) { currentStrang = Strang7_Englisch; }
                else if (PlayerPrefs.GetInt("Sprache", 0) == 1) { currentStrang = Strang7; }
                save.WegenQuestBedankt = true;
            }
            else
            {
                // Random.Range with int bounds excludes the upper bound, so i is 0, 1 or 2 with
                // equal chance, one value per Strang8 variant.
                int i = Random.Range(0, 3);
                if (i == 0)
                {
                    if (PlayerPrefs.GetInt("Sprache", 0) == 0) { currentStrang = Strang8_1Englisch; }
                    else if (PlayerPrefs.GetInt("Sprache", 0) == 1) { currentStrang = Strang8_1; }
                }
                if (i == 1)
                {
                    if (PlayerPrefs.GetInt("Sprache", 0) == 0) { currentStrang = Strang8_2Englisch; }
                    else if (PlayerPrefs.GetInt("Sprache", 0) == 1) { currentStrang = Strang8_2; }
                }
                if (i == 2)
                {
                    if (PlayerPrefs.GetInt("Sprache", 0) == 0) { currentStrang = Strang8_3Englisch; }
                    else if (PlayerPrefs.GetInt("Sprache", 0) == 1) { currentStrang = Strang8_3; }
                }

                
            }
        }

        // Lines are queued in array order; an empty array makes the first DisplayNextSentence call
        // end the dialogue at once.
        foreach (string sentence in currentStrang)
        {
            sentences.Enqueue(sentence);
        }

        DisplayNextSentence();
    }

    /// <summary>
    /// The 0.3 s delay lets the Out animation play before DeactivateDialogueUI hides the panel and
    /// applies the array's effects.
    /// </summary>
    public void EndDialogue()
    {
        Camera.main.GetComponent<CamerFollow>().NPC = null;
        DialogueAnim.SetTrigger("Out");
        Invoke("DeactivateDialogueUI", 0.3f);
    }

    public void DeactivateDialogueUI()
    {
        DialogueAnim.gameObject.SetActive(false);
        

        // Finishing Strang3, which follows JaKlarIchÜberbringeDasPaket, starts the delivery:
        // progress becomes 1, the quest UI opens and a SupplyDrop item is added. The next
        // StartDialogue therefore picks Strang6.
        if(currentStrang == Strang3 || currentStrang == Strang3_Englisch)
        {
            // Cancelling any pending closePrompt keeps it from hiding the prompt that is re-shown
            // on the next two lines.
            CancelInvoke("closePrompt");
            InteractionPrompt.gameObject.SetActive(false);
            InteractionPrompt.gameObject.SetActive(true);
            p.canMove = true;
            // inRange is restored here because the player never left the trigger, so
            // OnTriggerEnter2D will not fire again.
            inRange = true;
            for (int i = 0; i < Sprites.Length; i++)
            {
                Sprites[i].material = HighlightMat;
            }
            p.save.BringFoodDeliveryToAngrus = 1;
            ui.StartCoroutine(ui.openAngrusQuestUI());
            p.save.Items.Add("SupplyDrop");
        }
        else
        {
            p.canMove = true;
            // After Strang7 the key popup is shown, and the prompt and highlight are restored only
            // later, in closeUI, once OK is pressed.
            if(currentStrang == Strang7 || currentStrang == Strang7_Englisch)
            {
                ui.ShowAufzugSchlüsselItemPopUp(2);
                // The OK button is shared, so earlier listeners are removed to keep it from also
                // running other handlers.
                ui.OKButton.onClick.RemoveAllListeners();
                ui.OKButton.onClick.AddListener(closeFoundItemUI);

                // The key count is set to 2, not added to.
                p.save.Dungeon1Keys = 2;
            }
            else
            {
                CancelInvoke("closePrompt");
                InteractionPrompt.gameObject.SetActive(false);
                InteractionPrompt.gameObject.SetActive(true);
                p.canMove = true;
                inRange = true;
                for (int i = 0; i < Sprites.Length; i++)
                {
                    Sprites[i].material = HighlightMat;
                }
            }    


        }    
        // Runs on every path, after any player-side changes above.
        p.Save();
        

    }

    /// <summary>
    /// timeScale is restored before the Invoke because Invoke delays run on scaled time and would
    /// not elapse at a scale of 0.
    /// </summary>
    public void closeFoundItemUI()
    {
        Time.timeScale = 1f;
        ui.FoundItemPanelAnim.SetTrigger("Close");
        Invoke("closeUI", 0.5f);
    }

    /// <summary>
    /// Last step after the Strang7 key popup: re-shows the prompt, hides the item panel, frees the
    /// player and hides the cursor again.
    /// </summary>
    public void closeUI()
    {
        CancelInvoke("closePrompt");
        InteractionPrompt.gameObject.SetActive(false);
        InteractionPrompt.gameObject.SetActive(true);
        ui.amountText.gameObject.SetActive(false);
        ui.FoundItemPanel.SetActive(false);
        p.GetComponent<Player>().canMove = true;
        Cursor.visible = false;

    }


    void Update()
    {
        // && binds tighter than ||, so each half is a complete condition. Either the keyboard key
        // stored in the player's save or the controller button works, and each requires range, a
        // closed dialogue UI and a movable player.
        if (inRange && Input.GetKeyDown(p.save.InteractKey) && DialogueUI.activeInHierarchy == false && p.canMove || inRange && Input.GetButtonDown("ControllerInteract") && DialogueUI.activeInHierarchy == false && p.canMove)
        {
            StartDialogue();
        }

        // Space, ControllerJump or the left mouse button all advance, but only while TapToContinue
        // is set and NoQuestion holds.
        if (TapToContinue && Input.GetKeyDown(KeyCode.Space) && NoQuestion() || TapToContinue && Input.GetButtonDown("ControllerJump") && NoQuestion() || TapToContinue && Input.GetMouseButtonDown(0) && NoQuestion()  )
        {
            DisplayNextSentence();
        }
    }

    /// <summary>
    /// True only when Option1Btn's local y is within 2 units of -806, since x is copied from the
    /// button itself. For example, y = -805 gives distance 1 and returns true, while y = -700 gives
    /// 106 and returns false.
    /// </summary>
    public bool NoQuestion()
    {
        if(Vector2.Distance(Option1Btn.transform.localPosition, new Vector2(Option1Btn.transform.localPosition.x, -806f)) <= 2f )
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
        // Only reacts while no dialogue is open, so crossing the trigger during a conversation
        // changes nothing.
        if (collision.gameObject.CompareTag("Player") && DialogueUI.activeInHierarchy == false)
        {
            // Cancelling a pending closePrompt from a recent exit keeps the prompt from being
            // hidden right after it is re-shown.
            CancelInvoke("closePrompt");
            InteractionPrompt.gameObject.SetActive(false);
            InteractionPrompt.gameObject.SetActive(true);
            inRange = true;


            for (int i = 0; i < Sprites.Length; i++)
            {
                Sprites[i].material = HighlightMat;
            }

        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        // Mirrors OnTriggerEnter2D and is also ignored while a dialogue is open.
        if (collision.gameObject.CompareTag("Player") && DialogueUI.activeInHierarchy == false)
        {
            InteractionPrompt.SetTrigger("Close");
            Invoke("closePrompt", 0.1f);
            inRange = false;
            for (int i = 0; i < Sprites.Length; i++)
            {
                Sprites[i].material = normalMat;
            }
        }
    }

    /// <summary>
    /// Target of the delayed Invoke calls; every place that re-shows the prompt cancels it by name
    /// first.
    /// </summary>
    public void closePrompt()
    {

        InteractionPrompt.gameObject.SetActive(false);
    }

    public void DisplayNextSentence()
    {
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Dialog_Tippen(1f);
        // Velocity is zeroed on every line, not only when the dialogue opens.
        p.GetComponent<Rigidbody2D>().velocity = Vector2.zero;

        TapToContinue = false;
        TypeIndicator.SetActive(false);

        // An empty queue ends the conversation; within this class, this is the only call to
        // EndDialogue.
        if (sentences.Count == 0 || sentences == null)
        {

            EndDialogue();
            return;
        }

        string sentence = sentences.Dequeue();
        NachrichtTxt.text = sentence;

        // Matches by text against the first Strang7 line in either language. Progress therefore
        // jumps to 3 and the quest-complete UI opens as soon as that first line appears, before
        // the rest of Strang7.
        if (NachrichtTxt.text == Strang7[0] || NachrichtTxt.text == Strang7_Englisch[0])
        {
            p.save.BringFoodDeliveryToAngrus = 3;
            ui.StartCoroutine(ui.openAngrusQuestErledigtUI());

        }


        // Only these four arrays end in a choice; every other array waits for a tap after each
        // line.
        if (currentStrang == Strang1 || currentStrang == Strang2 || currentStrang == Strang4 || currentStrang == Strang5 || 
            currentStrang == Strang1_Englisch || currentStrang == Strang2_Englisch || currentStrang == Strang4_Englisch || currentStrang == Strang5_Englisch)
        {
            // The last line is detected by text, not position, so the buttons appear when the
            // shown line equals the array's final entry.
            if(sentence == currentStrang[currentStrang.Length-1] )
            {
                if(currentStrang == Strang1 || currentStrang == Strang1_Englisch)
                {
                    DialogueAnim.SetTrigger("AnswersIn");
                    // Old listeners are removed before new ones are added, so a button never also
                    // fires a handler from an earlier question.
                    Option1Btn.onClick.RemoveAllListeners();
                    Option2Btn.onClick.RemoveAllListeners();

                    
                    // Sprache 1 uses the unsuffixed answer texts and 0 the _Englisch ones; any
                    // other value leaves the button labels from before.
                    if (PlayerPrefs.GetInt("Sprache", 0) == 1)
                    {
                        Option1Btn.GetComponentInChildren<TextMeshProUGUI>().text = Strang1Antwort1;
                        Option2Btn.GetComponentInChildren<TextMeshProUGUI>().text = Strang1Antwort2;
                    }
                    if (PlayerPrefs.GetInt("Sprache", 0) == 0)
                    {
                        Option1Btn.GetComponentInChildren<TextMeshProUGUI>().text = Strang1Antwort1_Englisch;
                        Option2Btn.GetComponentInChildren<TextMeshProUGUI>().text = Strang1Antwort2_Englisch;
                    }
                    

                    Option1Btn.onClick.AddListener(MeinNameistMaki);
                    Option2Btn.onClick.AddListener(PunktPunktPunkt);
                    
                    
                }
                else if (currentStrang == Strang2 || currentStrang == Strang2_Englisch)
                {
                    DialogueAnim.SetTrigger("AnswersIn");
                    Option1Btn.onClick.RemoveAllListeners();
                    Option2Btn.onClick.RemoveAllListeners();

                
                    if (PlayerPrefs.GetInt("Sprache", 0) == 1)
                    {
                        Option1Btn.GetComponentInChildren<TextMeshProUGUI>().text = Strang2Antwort1;
                        Option2Btn.GetComponentInChildren<TextMeshProUGUI>().text = Strang2Antwort2;
                    }
                    if (PlayerPrefs.GetInt("Sprache", 0) == 0)
                    {
                        Option1Btn.GetComponentInChildren<TextMeshProUGUI>().text = Strang2Antwort1_Englisch;
                        Option2Btn.GetComponentInChildren<TextMeshProUGUI>().text = Strang2Antwort2_Englisch;
                    }
                    

                    Option1Btn.onClick.AddListener(JaKlarIchÜberbringeDasPaket);
                    Option2Btn.onClick.AddListener(NeinDanke);
                }
                else if (currentStrang == Strang4 || currentStrang == Strang4_Englisch)
                {
                    // Strang4 reuses Strang1's answer texts and handlers, so the same choice can
                    // be made again.
                    DialogueAnim.SetTrigger("AnswersIn");
                    Option1Btn.onClick.RemoveAllListeners();
                    Option2Btn.onClick.RemoveAllListeners();

                    
                    if (PlayerPrefs.GetInt("Sprache", 0) == 1)
                    {
                        Option1Btn.GetComponentInChildren<TextMeshProUGUI>().text = Strang1Antwort1;
                        Option2Btn.GetComponentInChildren<TextMeshProUGUI>().text = Strang1Antwort2;
                    }
                    if (PlayerPrefs.GetInt("Sprache", 0) == 0)
                    {
                        Option1Btn.GetComponentInChildren<TextMeshProUGUI>().text = Strang1Antwort1_Englisch;
                        Option2Btn.GetComponentInChildren<TextMeshProUGUI>().text = Strang1Antwort2_Englisch;
                    }
                  

                    Option1Btn.onClick.AddListener(MeinNameistMaki);
                    Option2Btn.onClick.AddListener(PunktPunktPunkt);
                    
                    
                }
                else if (currentStrang == Strang5 || currentStrang == Strang5_Englisch)
                {
                    // Strang5 reuses Strang2's answer texts and handlers.
                    DialogueAnim.SetTrigger("AnswersIn");
                    Option1Btn.onClick.RemoveAllListeners();
                    Option2Btn.onClick.RemoveAllListeners();

                    
                    if (PlayerPrefs.GetInt("Sprache", 0) == 1)
                    {
                        Option1Btn.GetComponentInChildren<TextMeshProUGUI>().text = Strang2Antwort1;
                        Option2Btn.GetComponentInChildren<TextMeshProUGUI>().text = Strang2Antwort2;
                    }
                    if (PlayerPrefs.GetInt("Sprache", 0) == 0)
                    {
                        Option1Btn.GetComponentInChildren<TextMeshProUGUI>().text = Strang2Antwort1_Englisch;
                        Option2Btn.GetComponentInChildren<TextMeshProUGUI>().text = Strang2Antwort2_Englisch;
                    }

                    Option1Btn.onClick.AddListener(JaKlarIchÜberbringeDasPaket);
                    Option2Btn.onClick.AddListener(NeinDanke);
                }




            }
            else
            {
                // Not the final line, so the player advances by tapping.
                TypeIndicator.SetActive(true);
                TapToContinue = true;
            }
        }
        else
        {
            TypeIndicator.SetActive(true);
            TapToContinue = true;
        }


    }

    /// <summary>
    /// Stores Phase 1 and restarts immediately, so Strang2 follows in the panel that is still open.
    /// </summary>
    public void MeinNameistMaki()
    {
        Option1Btn.onClick.RemoveAllListeners();
        Option2Btn.onClick.RemoveAllListeners();
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Antwort();
        DialogueAnim.SetTrigger("AnswersOut");
        save.Phase = 1;
        StartDialogue();
    }

    /// <summary>
    /// Instead of a new array, stores Phase 3, empties the queue and shows a reaction line. The
    /// next tap hits the empty-queue check and closes the dialogue, and the next visit starts with
    /// Strang4.
    /// </summary>
    public void PunktPunktPunkt()
    {
        TapToContinue = false;
        Option1Btn.onClick.RemoveAllListeners();
        Option2Btn.onClick.RemoveAllListeners();
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Antwort();
        DialogueAnim.SetTrigger("AnswersOut");
        save.Phase = 3;
        sentences.Clear();

        if (PlayerPrefs.GetInt("Sprache", 0) == 1) { NachrichtTxt.text = ReaktionNachFalscherAntwortBeiNamen;}
        if (PlayerPrefs.GetInt("Sprache", 0) == 0) { NachrichtTxt.text = ReaktionNachFalscherAntwortBeiNamen_Englisch; }

        TapToContinue = true;
    }

    /// <summary>
    /// Stores Phase 2 and restarts; with no delivery progress this shows Strang3, whose completion
    /// starts the delivery in DeactivateDialogueUI.
    /// </summary>
    public void JaKlarIchÜberbringeDasPaket()
    { 
        Option1Btn.onClick.RemoveAllListeners();
        Option2Btn.onClick.RemoveAllListeners();
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Antwort();
        DialogueAnim.SetTrigger("AnswersOut");
        save.Phase = 2;
        StartDialogue();
    }

    /// <summary>
    /// Works like PunktPunktPunkt, but stores Phase 4, so the next visit starts with Strang5.
    /// </summary>
    public void NeinDanke()
    {
        TapToContinue = false;
        Option1Btn.onClick.RemoveAllListeners();
        Option2Btn.onClick.RemoveAllListeners();
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Antwort();
        DialogueAnim.SetTrigger("AnswersOut");
        save.Phase = 4;
        
        sentences.Clear();
        if (PlayerPrefs.GetInt("Sprache", 0) == 1) { NachrichtTxt.text = ReaktionWennManQuestAblehnt; }
        if (PlayerPrefs.GetInt("Sprache", 0) == 0) { NachrichtTxt.text = ReaktionWennManQuestAblehnt_Englisch; }
        TapToContinue = true;
    }


}
