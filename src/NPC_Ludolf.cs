/*
 * Runs one NPC's conversation and the quest steps tied to it. When the player is inside the
 * trigger and presses interact, StartDialogue picks a line set from two save counters
 * (AusgesperrtQuestLudolf, FangeAlleFischeQuest), the fish-found flags and the PlayerPrefs
 * "Sprache" value, then queues it. Update advances the queue one sentence per press.
 * DisplayNextSentence opens quest UI when certain exact sentences appear, and once the queue is
 * empty EndDialogue fades the panel so DeactivateDialogueUI can advance counters, hand out items
 * and save. Start, OnEnable and Stand put the NPC in its sitting or standing pose depending on
 * whether the first counter has reached 3.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class NPC_Ludolf : MonoBehaviour
{
    /// <summary>
    /// Each string[] pair is one dialogue branch: the unsuffixed array is queued when PlayerPrefs
    /// "Sprache" is 1 and the _Englisch array when it is 0. The last elements of the fish-book
    /// arrays are also compared in DeactivateDialogueUI, so those arrays must not be empty.
    /// </summary>
    [TextArea(3, 10)]
    public string[] Strang_ErstesTreffen;
    [TextArea(3, 10)]
    public string[] Strang_ErstesTreffen_Englisch;
    [TextArea(3, 10)]
    public string[] Strang_ZweitesTreffenOhneSchlüssel;
    [TextArea(3, 10)]
    public string[] Strang_ZweitesTreffenOhneSchlüssel_Englisch;
    [TextArea(3, 10)]
    public string[] Strang_ZweitesTreffenMitSchlüssel;
    [TextArea(3, 10)]
    public string[] Strang_ZweitesTreffenMitSchlüssel_Englisch;
    /// <summary>
    /// Single-sentence idle lines; StartDialogue queues one at random once no quest step is
    /// pending.
    /// </summary>
    [TextArea(3, 10)]
    public string RandomGelaber1;
    [TextArea(3, 10)]
    public string RandomGelaber2;
    [TextArea(3, 10)]
    public string RandomGelaber3;
    [TextArea(3, 10)]
    public string RandomGelaber1_Englisch;
    [TextArea(3, 10)]
    public string RandomGelaber2_Englisch;
    [TextArea(3, 10)]
    public string RandomGelaber3_Englisch;
    [TextArea(3, 10)]
    public string[] Strang_FischBuchQuest;
    [TextArea(3, 10)]
    public string[] Strang_FischBuchQuest_Englisch;
    [TextArea(3, 10)]
    public string[] Strang_WährendFischBuchQuest;
    [TextArea(3, 10)]
    public string[] Strang_WährendFischBuchQuest_Englisch;
    [TextArea(3, 10)]
    public string[] Strang_AlleFischeWurdenGefangen;
    [TextArea(3, 10)]
    public string[] Strang_AlleFischeWurdenGefangen_Englisch;
    public Animator DialogueUI;
    public Player p;
    /// <summary>
    /// inRange is set by the trigger callbacks and gates the interact key; TapToContinue is true
    /// only while a sentence is on screen and gates advancing.
    /// </summary>
    public bool inRange, TapToContinue;
    public Sprite DialogueIcon;
    public TextMeshProUGUI nameText;
    public Image DialoguePortrait;
    public TextMeshProUGUI text;
    public UIManager ui;
    public GameObject TypeIndicator;
    /// <summary>
    /// Holds the sentences still to be shown in the current conversation; created in Start and
    /// refilled by every StartDialogue.
    /// </summary>
    public Queue<string> sentences;
    private float pitchVoice = 1f;
    /// <summary>
    /// Collider offset and size for each pose: Start and OnEnable apply the sitting pair, Stand
    /// applies the standing pair.
    /// </summary>
    public Vector2 xOffsetSitting, xSizeSitting, xOffsetStanding, xSizeStanding;
    public GameObject  WhiteScreen;
    public Animator InteractionPrompt;
    public Transform standingPos, sittingPos;
    public GameObject Fishingspot;
    /// <summary>
    /// While the first counter is below 3, ludolfDoor is enabled and the house's RoomDorTrigger is
    /// disabled; Stand and DeactivateDialogueUI swap them.
    /// </summary>
    public RoomDorTrigger TürSkriptVomHaus;
    public LudolfTür ludolfDoor;
    /// <summary>
    /// The queue must exist before any StartDialogue call. At counter 3 the NPC goes straight to
    /// the standing pose and the sitting setup is skipped.
    /// </summary>
    public void Start()
    {
        sentences = new Queue<string>();
        if (p.save.AusgesperrtQuestLudolf == 3)
        {
            Stand();
            return;
        }

        ludolfDoor.enabled = true;
        TürSkriptVomHaus.enabled = false;
        Fishingspot.SetActive(false);
        transform.position = sittingPos.position;
        GetComponent<BoxCollider2D>().offset = xOffsetSitting;
        GetComponent<BoxCollider2D>().size = xSizeSitting;
    }
    /// <summary>
    /// Unity calls OnEnable before Start on the first enable. The sitting pose is reapplied each
    /// time the object is re-enabled, but the door scripts are left unchanged here.
    /// </summary>
    private void OnEnable()
    {
        if (p.save.AusgesperrtQuestLudolf == 3)
        {
            Stand();
            return;
        }
        Fishingspot.SetActive(false);
        GetComponent<BoxCollider2D>().offset = xOffsetSitting;
        GetComponent<BoxCollider2D>().size = xSizeSitting;
        this.transform.position = sittingPos.position;
    }
    // Update is called once per frame
    void Update()
    {
        // Both inRange and p.canMove are required, and StartDialogue clears both, so pressing
        // interact again cannot restart a conversation that is already running.
        if (inRange == true && Input.GetKeyDown(p.save.InteractKey) && p.canMove == true
            || inRange == true && Input.GetButtonDown("ControllerInteract") && p.canMove == true)
        {
            StartDialogue();
        }
        // Space, the controller jump button or a left click advances the dialogue.
        // DisplayNextSentence clears TapToContinue first, so each press shows exactly one
        // sentence.
        if (TapToContinue == true && Input.GetKeyDown(KeyCode.Space)
            || TapToContinue == true && Input.GetButtonDown("ControllerJump")
            || TapToContinue == true && Input.GetMouseButtonDown(0))
        {
            DisplayNextSentence();
        }
    }
    public void StartDialogue()
    {
        // The prompt plays its close animation and is deactivated 0.1 s later by closePrompt;
        // OnTriggerEnter2D cancels this pending Invoke.
        InteractionPrompt.SetTrigger("Close");
        Invoke("closePrompt", 0.1f);

        //Kamera auf den Sprecher lenken
        Camera.main.GetComponent<CamerFollow>().NPC = this.gameObject;

        Cursor.visible = true;
        p.GetComponent<Movement>().TestAnim.SetBool("Running", false);
        p.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
        p.canMove = false;
        // Swapping back to the normal material removes the interact highlight while the NPC is
        // talking.
        GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;
        inRange = false;
        sentences.Clear();

        // Name and portrait are only set when the panel is not already showing.
        if (!DialogueUI.gameObject.activeInHierarchy)
        {
            DialogueUI.gameObject.SetActive(true);
            nameText.text = "Ludolf";
            DialoguePortrait.sprite = DialogueIcon;
        }
        // Branches in order: counter 0 is the first meeting, 1 is without the key, 2 is with the
        // key; at 3 the fish-book counter decides. Example: counter 3, FangeAlleFischeQuest 0, no
        // fish caught gives an idle line; with one fish caught it gives FischBuchQuest.
        if (p.save.AusgesperrtQuestLudolf == 0)
        {
            if (PlayerPrefs.GetInt("Sprache", 0) == 1)
            {
                foreach (string item in Strang_ErstesTreffen)
                {
                    sentences.Enqueue(item);
                }
            }
            if (PlayerPrefs.GetInt("Sprache", 0) == 0)
            {
                foreach (string item in Strang_ErstesTreffen_Englisch)
                {
                    sentences.Enqueue(item);
                }
            }
        }
        else if (p.save.AusgesperrtQuestLudolf == 1)
        {
            if (PlayerPrefs.GetInt("Sprache", 0) == 1)
            {
                foreach (string item in Strang_ZweitesTreffenOhneSchlüssel)
                {
                    sentences.Enqueue(item);
                }
            }
            if (PlayerPrefs.GetInt("Sprache", 0) == 0)
            {
                foreach (string item in Strang_ZweitesTreffenOhneSchlüssel_Englisch)
                {
                    sentences.Enqueue(item);
                }
            }
        }
        else if (p.save.AusgesperrtQuestLudolf == 2)
        {
            if (PlayerPrefs.GetInt("Sprache", 0) == 1)
            {
                foreach (string item in Strang_ZweitesTreffenMitSchlüssel)
                {
                    sentences.Enqueue(item);
                }
            }
            if (PlayerPrefs.GetInt("Sprache", 0) == 0)
            {
                foreach (string item in Strang_ZweitesTreffenMitSchlüssel_Englisch)
                {
                    sentences.Enqueue(item);
                }
            }
        }
        else if(p.save.AusgesperrtQuestLudolf == 3 && !wurdeEinFischGefangen() && p.save.FangeAlleFischeQuest == 0)
        {
            // The integer overload of Random.Range excludes its upper bound, so rand is 0, 1 or 2,
            // one value per idle line.
            int rand = Random.Range(0, 3);
            
            if (rand == 0)
            {
                if (PlayerPrefs.GetInt("Sprache", 0) == 1)
                {
                    sentences.Enqueue(RandomGelaber1); 
                }
                if (PlayerPrefs.GetInt("Sprache", 0) == 0)
                {
                    sentences.Enqueue(RandomGelaber1_Englisch);
                }
            }
            if (rand == 1)
            {
                if (PlayerPrefs.GetInt("Sprache", 0) == 1)
                {
                    sentences.Enqueue(RandomGelaber2); 
                }
                if (PlayerPrefs.GetInt("Sprache", 0) == 0)
                {
                    sentences.Enqueue(RandomGelaber2_Englisch);
                }
            }
            if (rand == 2)
            {
                if (PlayerPrefs.GetInt("Sprache", 0) == 1)
                {
                    sentences.Enqueue(RandomGelaber3); 
                }
                if (PlayerPrefs.GetInt("Sprache", 0) == 0)
                {
                    sentences.Enqueue(RandomGelaber3_Englisch);
                }
            }
        }
        else if (p.save.AusgesperrtQuestLudolf == 3 && p.save.FangeAlleFischeQuest == 0 && wurdeEinFischGefangen() == true)
        {
            if (PlayerPrefs.GetInt("Sprache", 0) == 1)
            {
                foreach (string item in Strang_FischBuchQuest)
                {
                    sentences.Enqueue(item);
                }
            }
            if (PlayerPrefs.GetInt("Sprache", 0) == 0)
            {
                foreach (string item in Strang_FischBuchQuest_Englisch)
                {
                    sentences.Enqueue(item);
                }
            }
            // The counter is raised when the dialogue starts, not when it ends, so the next talk
            // already takes the WährendFischBuchQuest branch. It is persisted by p.Save in
            // DeactivateDialogueUI.
            p.save.FangeAlleFischeQuest = 1;
        }
        else if (p.save.FangeAlleFischeQuest == 1 && !wurdenAlleFischeGefangen())
        {
            if (PlayerPrefs.GetInt("Sprache", 0) == 1)
            {
                foreach (string item in Strang_WährendFischBuchQuest)
                {
                    sentences.Enqueue(item);
                }
            }
            if (PlayerPrefs.GetInt("Sprache", 0) == 0)
            {
                foreach (string item in Strang_WährendFischBuchQuest_Englisch)
                {
                    sentences.Enqueue(item);
                }
            }
        }
        else if (p.save.FangeAlleFischeQuest == 1 && wurdenAlleFischeGefangen() == true)
        {
            if (PlayerPrefs.GetInt("Sprache", 0) == 1)
            {
                foreach (string item in Strang_AlleFischeWurdenGefangen)
                {
                    sentences.Enqueue(item);
                }
            }
            if (PlayerPrefs.GetInt("Sprache", 0) == 0)
            {
                foreach (string item in Strang_AlleFischeWurdenGefangen_Englisch)
                {
                    sentences.Enqueue(item);
                }
            }
            // At 2 every later conversation falls through to the idle lines below.
            p.save.FangeAlleFischeQuest = 2;
        }
        else if(p.save.FangeAlleFischeQuest == 2)
        {
            int rand = Random.Range(0, 3);

            if (rand == 0)
            {
                if (PlayerPrefs.GetInt("Sprache", 0) == 1)
                {
                    sentences.Enqueue(RandomGelaber1); ;
                }
                if (PlayerPrefs.GetInt("Sprache", 0) == 0)
                {
                    sentences.Enqueue(RandomGelaber1_Englisch);
                }
            }
            if (rand == 1)
            {
                if (PlayerPrefs.GetInt("Sprache", 0) == 1)
                {
                    sentences.Enqueue(RandomGelaber2);
                }
                if (PlayerPrefs.GetInt("Sprache", 0) == 0)
                {
                    sentences.Enqueue(RandomGelaber2_Englisch);
                }
            }
            if (rand == 2)
            {
                if (PlayerPrefs.GetInt("Sprache", 0) == 1)
                {
                    sentences.Enqueue(RandomGelaber3);
                }
                if (PlayerPrefs.GetInt("Sprache", 0) == 0)
                {
                    sentences.Enqueue(RandomGelaber3_Englisch);
                }
            }
        }
        // Shows the first sentence at once. If no branch matched and the queue is empty, this call
        // ends the dialogue straight away.
        DisplayNextSentence();
    }
    /// <summary>
    /// Returns true on the first set Gefunden flag it checks, and false only if none of the checked
    /// flags is set.
    /// </summary>
    public bool wurdeEinFischGefangen()
    {
        if (p.save.SmaragdBarschGefunden == true)
        {
            return true;
        }
        if (p.save.BlaubarschGefunden == true)
        {
            return true;
        }
        if (p.save.BlaubarschGefunden == true)
        {
            return true;
        }
        if (p.save.GoldfischGefunden == true)
        {
            return true;
        }
        if (p.save.KettenFischGefunden == true)
        {
            return true;
        }
        if (p.save.LianenfischGefunden == true)
        {
            return true;
        }
        if (p.save.FeuerfischGefunden == true)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Returns false on the first unset flag, and true only when all six flags are set.
    /// </summary>
    public bool wurdenAlleFischeGefangen()
    {
        if (p.save.SmaragdBarschGefunden == false)
        {
            return false;
        }
        if (p.save.BlaubarschGefunden == false)
        {
            return false;
        }
        if (p.save.GoldfischGefunden == false)
        {
            return false;
        }
        if (p.save.KettenFischGefunden == false)
        {
            return false;
        }
        if (p.save.LianenfischGefunden == false)
        {
            return false;
        }
        if (p.save.FeuerfischGefunden == false)
        {
            return false;
        }
        return true;
    }
    public void DisplayNextSentence()
    {
        // The typing sound also plays on the final press that closes the dialogue.
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Dialog_Tippen(1);

        p.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
        TapToContinue = false;
        TypeIndicator.SetActive(false);
        // An empty queue means the conversation is over: EndDialogue takes over, and TapToContinue
        // stays false.
        if (sentences.Count == 0 || sentences == null)
        {
            EndDialogue();
            return;
        }
        string sentence;
        sentence = sentences.Dequeue();

        // Quest UI is triggered by exact text matches in both languages. If the matching strings
        // in the inspector arrays are edited without updating these literals, the UI no longer
        // opens.
        if(sentence == "Lass mich dir noch eine letzte Aufgabe geben, bitte versuch dieses Buch zu füllen und fange alle Fischarten! Ich gebe dir auch eine schöne Belohnung!" ||
            sentence == "Let me give you one last task, please try to fill this book and catch all kinds of fish! I'll give you a nice reward too!")
        {
            ui.StartCoroutine(ui.openFischBuchQuestUI());
        }

        if (sentence == "Wie?! Was seh ich da? Das Buch ist voll?! Du hast es geschafft! WOW!" ||
            sentence == "What?! What am I seeing? The book is full?! You really did it?! WOW!")
        {
            ui.StartCoroutine(ui.openFischBuchQuestErledigtUI());
        }

        if (sentence == "Da du meinen Wunsch erfüllt hast, sollst du deine wohlverdiente Belohnung bekommen!" ||
            sentence == "Since you have fulfilled my wish, you shall get your well-deserved reward!")
        {
            // The reward sentence removes "LudolfKey" from the saved items at the moment it is
            // displayed.
            p.save.Items.Remove("LudolfKey");
            ui.StartCoroutine(ui.openLudolfQuestErledigtUI());
        }

        text.text = sentence;
        TypeIndicator.SetActive(true);
        TapToContinue = true;
    }
    public void EndDialogue()
    {
        // Handing the camera back clears the focus set in StartDialogue.
        Camera.main.GetComponent<CamerFollow>().NPC = null;
        Cursor.visible = false;
        DialogueUI.SetTrigger("Out");
        // The 0.3 s delay lets the "Out" animation play before the panel is deactivated.
        Invoke("DeactivateDialogueUI", 0.3f);
    }
    /// <summary>
    /// Runs after every conversation. text.text still holds the last shown sentence, which the
    /// fish-book branches use to tell which conversation just ended.
    /// </summary>
    public void DeactivateDialogueUI()
    {
        DialogueUI.gameObject.SetActive(false);

        // After the first meeting the counter becomes 1. Movement, inRange and the highlight are
        // restored here because the player is still inside the trigger, and toggling the prompt
        // object off and on shows it again.
        if(p.save.AusgesperrtQuestLudolf == 0)
        {
            CancelInvoke("closePrompt");
            InteractionPrompt.gameObject.SetActive(false);
            InteractionPrompt.gameObject.SetActive(true);

            p.canMove = true;
            inRange = true;
            GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().interactMat;

            ui.StartCoroutine(ui.openLudolfQuestUI());
            p.save.AusgesperrtQuestLudolf = 1;
        }
        else if (p.save.AusgesperrtQuestLudolf == 2)
        {
            ludolfDoor.enabled = false;
            TürSkriptVomHaus.enabled = true;
            ui.ShowAngelItemPopUp();
            ui.OKButton.onClick.RemoveAllListeners();
            ui.OKButton.onClick.AddListener(closeFoundItemUI);
            p.save.AusgesperrtQuestLudolf = 3;
        }
        else if (text.text == Strang_AlleFischeWurdenGefangen[Strang_AlleFischeWurdenGefangen.Length - 1] ||
            text.text == Strang_AlleFischeWurdenGefangen_Englisch[Strang_AlleFischeWurdenGefangen_Englisch.Length - 1])
        {
            Object.FindObjectOfType<UIManager>().OpenLebenBekommenUI();
        }
        else if (text.text == Strang_FischBuchQuest[Strang_FischBuchQuest.Length - 1] ||
            text.text == Strang_FischBuchQuest_Englisch[Strang_FischBuchQuest_Englisch.Length - 1])
        {
            p.save.Items.Add("FishBook");
            ui.ShowFischBuchItemPopUp();
            ui.OKButton.onClick.RemoveAllListeners();
            ui.OKButton.onClick.AddListener(closeFoundItemUI);
        }
        else
        {
            p.canMove = true;
            inRange = true;
            GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().interactMat;
        }

        // Saving here persists counters changed both in StartDialogue and in the branches above.
        p.Save();
    }
    /// <summary>
    /// Restores Time.timeScale to 1 and plays the panel's close animation; closeUI hides the panel
    /// 0.5 s later.
    /// </summary>
    public void closeFoundItemUI()
    {
        Time.timeScale = 1f;
        ui.FoundItemPanelAnim.SetTrigger("Close");
        Invoke("closeUI", 0.5f);
    }
    public void closeUI()
    {
        ui.amountText.gameObject.SetActive(false);
        ui.FoundItemPanel.SetActive(false);

        // If the last shown sentence is the exact rod-handover line, the pose change runs and
        // movement is restored at its end instead of here.
        if (text.text == "Mit dem Angeln musst du aber noch etwas warten! Ich möchte noch den Moment genießen! Komm wann anders wieder!" || text.text == "You'll have to wait a bit before fishing! I still want to enjoy the moment! Come back when else!")
        {
            StartCoroutine(LudolfPositionWechselnNachAngelErhalt());
            return;
        }

        p.GetComponent<Player>().canMove = true;
        Cursor.visible = false;
    }

    /// <summary>
    /// Waits 0.5 s, covers the screen for 0.7 s while the NPC switches to standing, then shows the
    /// fishing spot and returns control. Only the collider's x offset is zeroed here (y and size
    /// are kept), unlike Stand, which applies xOffsetStanding and xSizeStanding.
    /// </summary>
    public IEnumerator LudolfPositionWechselnNachAngelErhalt()
    {
        yield return new WaitForSeconds(0.5f);

        WhiteScreen.SetActive(true);

        yield return new WaitForSeconds(0.5f);

        GetComponent<Animator>().SetTrigger("Stand");
        this.transform.position = standingPos.position;
        // inRange is cleared because the NPC has moved away from where the player stood.
        inRange = false;
        GetComponent<BoxCollider2D>().offset = new Vector2(0f, GetComponent<BoxCollider2D>().offset.y);

        yield return new WaitForSeconds(0.7f);

        WhiteScreen.SetActive(false);

        CancelInvoke("closePrompt");
        InteractionPrompt.gameObject.SetActive(false);
        InteractionPrompt.gameObject.SetActive(true);
        Fishingspot.SetActive(true);
        p.GetComponent<Player>().canMove = true;
        Cursor.visible = false;
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        
        // Trigger events are ignored while the dialogue panel is active, so the prompt and
        // highlight are not changed mid-conversation.
        if (collision.gameObject.CompareTag("Player") && DialogueUI.gameObject.activeInHierarchy == false)
        {
            // Cancelling a pending closePrompt keeps a quick exit-then-enter from hiding the
            // prompt that was just shown again.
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
            // Same close sequence as StartDialogue: animation trigger first, then deactivation
            // after 0.1 s.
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

    /// <summary>
    /// Puts the NPC in its final state for counter 3: house door active, fishing spot shown,
    /// standing animation, standing position and collider.
    /// </summary>
    public void Stand()
    {
        ludolfDoor.enabled = false;
        TürSkriptVomHaus.enabled = true;
        inRange = false;
        Fishingspot.SetActive(true);
        GetComponent<Animator>().SetTrigger("Stand");
        this.transform.position = standingPos.position;
        GetComponent<BoxCollider2D>().offset = xOffsetStanding;
        GetComponent<BoxCollider2D>().size = xSizeStanding;
    }
}
