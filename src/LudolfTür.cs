/*
 * Handles a locked door that opens with the "LudolfKey" item: while the door is shut this
 * component runs the dialogue, and once it is open it disables itself and enables the
 * RoomDorTrigger in tür instead. Trigger enter and exit set inRange and show or hide the prompt,
 * and Update turns the interact input into interagiereMitTür. Every way of closing the dialogue
 * ends in deactivateDialogueUI after 0.3 seconds, which saves the player and decides which
 * component handles the door from then on.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class LudolfTür : SaveableMonoBehaviour<LudolfTürData>
{
    public RoomDorTrigger tür;

    public GameObject DialogueUI;
    public TextMeshProUGUI dialogueText;
    public TextMeshProUGUI dialogueName;
    public Image dialogueIcon;
    public Sprite türSprite;

    public Button ÖffnenButton;
    public Button VerlassenButton;
   
    public string ÖffnenFrage;
    public string ÖffnenFrage_Englisch;

    public string dieseTürIstVerschloßen;
    public string dieseTürIstVerschloßen_Englisch;

    public GameObject TypeIndicator;

    [Range(-3, 3)]
    public float pitchVoice = 1;

    public Player p;
    public bool inRange;
    public bool TapToContinue;
    public Animator InteractionPrompt;

    /// <summary>
    /// Runs after save data is loaded and leaves exactly one of the two components enabled, so a
    /// door opened earlier, or quest state 2 on the player's save, skips the lock dialogue
    /// entirely.
    /// </summary>
    protected override void StartPostSaveLoad()
    {
        if (save.geöffnet == true || p.save.AusgesperrtQuestLudolf == 2)
        {
            tür.enabled = true;
            this.enabled = false;
        }
        else
        {
            tür.enabled = false;
            this.enabled = true;
        }
    }

    public void interagiereMitTür()
    {
         GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Dialog_Tippen(1);
        //Interaction Starten
        InteractionPrompt.SetTrigger("Close");
        Invoke("closePrompt", 0.1f);
        GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;
        // Clearing inRange stops Update from starting the interaction again while the dialogue is
        // open; deactivateDialogueUI or a new trigger enter sets it back.
        inRange = false;
        dialogueIcon.sprite = türSprite;
        DialogueUI.SetActive(true);
        p.canMove = false;
        p.GetComponent<Rigidbody2D>().velocity = Vector2.zero;

        // The "Sprache" preference selects the language: 1 shows German, 0 English, and any other
        // value leaves the texts as they were.
        if (PlayerPrefs.GetInt("Sprache") == 1)
        {
            dialogueName.text = "Ludolfs Tür";
        }

        if (PlayerPrefs.GetInt("Sprache") == 0)
        {
            dialogueName.text = "Ludolfs door";
        }

        if (save.geöffnet == false && p.save.Items.Contains("LudolfKey"))
        {
            if (PlayerPrefs.GetInt("Sprache") == 1)
            {
                dialogueText.text = ÖffnenFrage;
            }
            if (PlayerPrefs.GetInt("Sprache") == 0)
            {
                dialogueText.text = ÖffnenFrage_Englisch;
            }
        }

        if (save.geöffnet == false && !p.save.Items.Contains("LudolfKey"))
        {
            if (PlayerPrefs.GetInt("Sprache") == 1)
            {
                dialogueText.text = dieseTürIstVerschloßen;
            }
            if (PlayerPrefs.GetInt("Sprache") == 0)
            {
                dialogueText.text = dieseTürIstVerschloßen_Englisch;
            }
        }

        // The branch is chosen by comparing the text just set, so the question strings must differ
        // from the locked-door strings for the answer buttons to appear.
        if (dialogueText.text == ÖffnenFrage_Englisch || dialogueText.text == ÖffnenFrage)
        {
            DialogueUI.GetComponent<Animator>().SetTrigger("AnswersIn");

            if (PlayerPrefs.GetInt("Sprache") == 1)
            {
                ÖffnenButton.GetComponentInChildren<TextMeshProUGUI>().text = "Schlüssel benutzen";
                VerlassenButton.GetComponentInChildren<TextMeshProUGUI>().text = "Verlassen";
                // Listeners are cleared before adding, so repeated interactions don't stack
                // several calls of öffneTür or DialogSchließen on one click.
                ÖffnenButton.onClick.RemoveAllListeners();
                VerlassenButton.onClick.RemoveAllListeners();
                ÖffnenButton.onClick.AddListener(öffneTür);
                VerlassenButton.onClick.AddListener(DialogSchließen);
            }

            if (PlayerPrefs.GetInt("Sprache") == 0)
            {
                ÖffnenButton.GetComponentInChildren<TextMeshProUGUI>().text = "Use Key";
                VerlassenButton.GetComponentInChildren<TextMeshProUGUI>().text = "Leave";
                ÖffnenButton.onClick.RemoveAllListeners();
                VerlassenButton.onClick.RemoveAllListeners();
                ÖffnenButton.onClick.AddListener(öffneTür);
                VerlassenButton.onClick.AddListener(DialogSchließen);
            }
        }
        else
        {
            if(dialogueText.text == dieseTürIstVerschloßen || dialogueText.text == dieseTürIstVerschloßen_Englisch)
            {
                TypeIndicator.SetActive(true);
                TapToContinue = true;
            }
        }
    }

    private void Update()
    {
        //PC interkation starten
        if (inRange && Input.GetKeyDown(p.save.InteractKey) || inRange && Input.GetButtonDown("ControllerInteract"))
        {
            interagiereMitTür();
        }
        //PC interkation zu ende
        if (TapToContinue && Input.GetKeyDown(KeyCode.Space) || TapToContinue && Input.GetButtonDown("ControllerJump"))
        {
            TapToContinue = false;
            DialogueUI.GetComponent<Animator>().SetTrigger("Out");
            // The delay lets the "Out" animation play before the dialogue is hidden;
            // deactivateDialogueUI and closePrompt are called by name through Invoke, so renaming
            // them breaks these calls.
            Invoke("deactivateDialogueUI", 0.3f);
        }
    }

    public void DialogSchließen()
    {
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Antwort();
        ÖffnenButton.onClick.RemoveAllListeners();
        VerlassenButton.onClick.RemoveAllListeners();
        DialogueUI.GetComponent<Animator>().SetTrigger("Out");
        Invoke("deactivateDialogueUI", 0.3f);
    }

    public void öffneTür()
    {
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Antwort();
        // Setting geöffnet before the delayed close is what makes deactivateDialogueUI hand the
        // door over to tür.
        save.geöffnet = true;
        ÖffnenButton.onClick.RemoveAllListeners();
        VerlassenButton.onClick.RemoveAllListeners();
        DialogueUI.GetComponent<Animator>().SetTrigger("Out");
        Invoke("deactivateDialogueUI", 0.3f);
    }

    public void deactivateDialogueUI()
    {
        p.canMove = true;
        DialogueUI.SetActive(false);
        p.Save();
        if (save.geöffnet == true)
        {
            // A closePrompt still pending from the interaction start is cancelled and the prompt
            // is switched off and on again, so it reappears for the player who is still standing
            // at the door.
            CancelInvoke("closePrompt");
            InteractionPrompt.gameObject.SetActive(false);
            InteractionPrompt.gameObject.SetActive(true);
            tür.enabled = true;
            // The player has not left the trigger, so tür is marked in range directly before this
            // component switches itself off.
            tür.inRange = true;
            GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().interactMat;
            this.enabled = false;
        }
        else
        {
            CancelInvoke("closePrompt");
            InteractionPrompt.gameObject.SetActive(false);
            InteractionPrompt.gameObject.SetActive(true);
            inRange = true;
            GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().interactMat;
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            // Cancelling a pending closePrompt keeps an exit followed within 0.1 seconds by an
            // enter from hiding the prompt that was just shown.
            CancelInvoke("closePrompt");
            InteractionPrompt.gameObject.SetActive(false);
            InteractionPrompt.gameObject.SetActive(true);
            inRange = true;
            GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().interactMat;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            // The Close trigger starts the prompt's exit animation; the object itself is
            // deactivated by closePrompt 0.1 seconds later.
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
