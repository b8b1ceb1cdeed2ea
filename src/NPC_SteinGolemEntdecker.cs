/*
 * Runs the conversation with an NPC who gives out a crystal collecting quest, tracked by
 * VulkanEntdeckerKristallQuest. Update opens the dialog through Ansprechen and steps through the
 * shared sentences queue with DisplayNextSentence. EndDialogue hands over to deactivateDialogueUI
 * after 0.3 s. Ansprechen counts the "Kristall" entries in the save's item list to choose between
 * first meeting, too few crystals, hand-in and after the quest. Hand-in removes the crystals at
 * once, and its second line moves the stage to 2 and grants a "Magnet". Closing that dialog opens
 * an item popup whose OK button runs closeFoundItemUI, then closeUI, before the player can move
 * again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;


public class NPC_SteinGolemEntdecker : MonoBehaviour
{

    /// <summary>
    /// Number of "Kristall" items the quest requires and removes on hand-in; at 0 or below, the
    /// hand-in check always passes and nothing is removed.
    /// </summary>
    public int kristalleBenötigt;

    public GameObject DialogueUI;
    public TextMeshProUGUI dialogueText;
    public TextMeshProUGUI dialogueName;
    public Image dialogueIcon;
    public Sprite RotschalBanditSprite;

    [TextArea(3, 10)]
    public string[] dialogErstesTreffen;
    [TextArea(3, 10)]
    public string[] dialogErstesTreffen_Englisch;

    [TextArea(3, 10)]
    public string[] dialogOhneKristalle;
    [TextArea(3, 10)]
    public string[] dialogOhneKristalle_Englisch;

    [TextArea(3, 10)]
    public string[] dialogMitKristallen;
    [TextArea(3, 10)]
    public string[] dialogMitKristallen_Englisch;

    [TextArea(3, 10)]
    public string[] dialogNachQuest;
    [TextArea(3, 10)]
    public string[] dialogNachQuest_Englisch;

    public GameObject TypeIndicator;

    public Player p;

    public bool inRange, TapToContinue;

    public Queue<string> sentences;

    public UIManager ui;

    public SpriteRenderer[] sprites;

    public Animator InteractionPrompt;
    float pitchVoice = 1f;


    public void Start()
    {
        sentences = new Queue<string>();
    }

    public void Ansprechen()
    {
        InteractionPrompt.SetTrigger("Close");
        Invoke("closePrompt", 0.1f);

        Cursor.visible = true;
        Camera.main.GetComponent<CamerFollow>().NPC = transform.gameObject;

        inRange = false;

        // Set dialog portrait image and name

        dialogueIcon.sprite = RotschalBanditSprite;
        dialogueName.text = "Siegbert";

        p.canMove = false;
        p.GetComponent<Rigidbody2D>().velocity = Vector2.zero;


        // Clear previous dialogue
        sentences.Clear();

        foreach (var item in sprites)
        {
            item.material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;

        }


        TapToContinue = false;

        DialogueUI.SetActive(true);

        // Counts matching entries one by one, e.g. items "Kristall", "Magnet", "Kristall" give 2.
        int kristalle = 0;
        foreach (var item in p.save.Items)
        {
            if (item == "Kristall")
            {
                kristalle++;
            }
        }
        // NPC_SteinGolem's EndDialogue can already have set this stage to 1, in which case the
        // first meeting here is skipped and the crystal branches apply.
        if (p.save.VulkanEntdeckerKristallQuest == 0)
        {
            if (PlayerPrefs.GetInt("Sprache", 0) == 1)
            {
                foreach (string sentence in dialogErstesTreffen)
                {
                    sentences.Enqueue(sentence);
                }
            }

            if (PlayerPrefs.GetInt("Sprache", 0) == 0)
            {
                foreach (string sentence in dialogErstesTreffen_Englisch)
                {
                    sentences.Enqueue(sentence);
                }
            }

            //Update den Quest auf PlayerPrefs -> Save
            p.save.VulkanEntdeckerKristallQuest = 1;
        }
        else if (p.save.VulkanEntdeckerKristallQuest == 1 && kristalle < kristalleBenötigt) //Quest ist genehmigt, Spieler hat noch nicht die anzahl an Kristallen
        {
            if (PlayerPrefs.GetInt("Sprache", 0) == 1)
            {

                foreach (string sentence in dialogOhneKristalle)
                {
                    sentences.Enqueue(sentence);
                }
            }

            if (PlayerPrefs.GetInt("Sprache", 0) == 0)
            {
                foreach (string sentence in dialogOhneKristalle_Englisch)
                {
                    sentences.Enqueue(sentence);
                }
            }
        }
        else if (p.save.VulkanEntdeckerKristallQuest == 1 && kristalle >= kristalleBenötigt) //Quest genehmigt, Spieler hat alle Kristalle => Besprechung des ersten Kollektibles
        {
            if (PlayerPrefs.GetInt("Sprache", 0) == 1)
            {

                foreach (string sentence in dialogMitKristallen)
                {
                    sentences.Enqueue(sentence);
                }
            }

            if (PlayerPrefs.GetInt("Sprache", 0) == 0)
            {
                foreach (string sentence in dialogMitKristallen_Englisch)
                {
                    sentences.Enqueue(sentence);
                }
            }

            
            // The crystals are taken as soon as the hand-in dialog starts, before any line shows;
            // e.g. kristalleBenötigt 3 with 5 crystals leaves 2. The stage stays 1 until
            // DisplayNextSentence reaches the second line.
            removeCristalsFromPlayer();
        }
        else if (p.save.VulkanEntdeckerKristallQuest == 2)
        {
            if (PlayerPrefs.GetInt("Sprache", 0) == 1)
            {

                foreach (string sentence in dialogNachQuest)
                {
                    sentences.Enqueue(sentence);
                }
            }

            if (PlayerPrefs.GetInt("Sprache", 0) == 0)
            {
                foreach (string sentence in dialogNachQuest_Englisch)
                {
                    sentences.Enqueue(sentence);
                }
            }
        }

        // With a stage above 2, or a Sprache value other than 0 or 1, nothing was queued, so this
        // call ends the dialog immediately.
        DisplayNextSentence();

    }


    public void removeCristalsFromPlayer()
    {
        // Calls Remove once per required crystal; Ansprechen calls this only after counting at
        // least kristalleBenötigt crystals.
        for (int i = kristalleBenötigt; i > 0; i--)
        {
            p.save.Items.Remove("Kristall");
        }
    }

    public void DisplayNextSentence()
    {
        TapToContinue = false;

        TypeIndicator.SetActive(false);
        // Sounds before the empty check, so the closing press plays it too.
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Dialog_Tippen(1f);

        if (sentences.Count == 0 || sentences == null)
        {
            EndDialogue();
            return;
        }

        string sentence = sentences.Dequeue();
        // Dequeuing the second line of either hand-in array completes the quest: stage 2, the
        // completion UI and a "Magnet" item come before that line shows. Both hand-in arrays need
        // at least two lines.
        if (sentence == dialogMitKristallen_Englisch[1] || sentence == dialogMitKristallen[1])
        {
           

            p.save.VulkanEntdeckerKristallQuest = 2;
            ui.StartCoroutine(ui.openKristallSucheQuestErledigtUI());
            p.save.Items.Add("Magnet");
        }


        dialogueText.text = sentence;

        
        TypeIndicator.SetActive(true);
        TapToContinue = true;
    }





    void Update()
    {
        // Opens the dialog on keyboard or controller interact while in range, with the dialog
        // closed and movement allowed; && binds tighter than ||.
        if (inRange && Input.GetKeyDown(p.save.InteractKey) && DialogueUI.activeInHierarchy == false && p.canMove == true || inRange && Input.GetButtonDown("ControllerInteract") && DialogueUI.activeInHierarchy == false && p.canMove == true)
        {
            Ansprechen();
        }

        // Advances by one line on Space, controller jump or left click while a line waits and the
        // dialog is visible.
        if(TapToContinue && Input.GetKeyDown(KeyCode.Space) && DialogueUI.activeInHierarchy == true || TapToContinue && Input.GetButtonDown("ControllerJump") && DialogueUI.activeInHierarchy == true || TapToContinue && Input.GetMouseButtonDown(0) && DialogueUI.activeInHierarchy == true)
        {
            TapToContinue = false;
            DisplayNextSentence();
        }
    }

    public void EndDialogue()
    {
        // Needs both first-meeting arrays non-empty. Ending on their final line opens the crystal
        // quest UI and sets stage 1, which Ansprechen already wrote.
        if (dialogueText.text == dialogErstesTreffen[dialogErstesTreffen.Length-1] || dialogueText.text == dialogErstesTreffen_Englisch[dialogErstesTreffen_Englisch.Length-1])
        {
            //Öffne Quest UI
            ui.StartCoroutine(ui.openKristallSucheQuestUI());

            //Kristall Entdecker Quest auch direkt freischalten.
            p.save.VulkanEntdeckerKristallQuest = 1;
        }
        
        Camera.main.GetComponent<CamerFollow>().NPC = null;

        Cursor.visible = false;

        DialogueUI.GetComponent<Animator>().SetTrigger("Out");
        Invoke("deactivateDialogueUI", 0.3f);
    }

    public void deactivateDialogueUI()
    {
        // The panel hides in both branches before the popup decision.
        DialogueUI.SetActive(false);

        // After the hand-in dialog's last line, the magnet popup opens and the player stays frozen
        // until closeUI. Otherwise the prompt, highlight, inRange, save and movement are restored
        // as after any other talk.
        if (dialogueText.text == dialogMitKristallen[dialogMitKristallen.Length - 1] || dialogueText.text == dialogMitKristallen_Englisch[dialogMitKristallen_Englisch.Length - 1])
        {

            //Funktion: ZeigeGefundenesItemUI
            GameObject.Find("UI Manager").GetComponent<UIManager>().ShowMagnetItemPopUp();

            // Clearing existing listeners first means the OK button runs only closeFoundItemUI.
            GameObject.Find("UI Manager").GetComponent<UIManager>().OKButton.onClick.RemoveAllListeners();
            GameObject.Find("UI Manager").GetComponent<UIManager>().OKButton.onClick.AddListener(closeFoundItemUI);
        }
        else
        {
            

            CancelInvoke("closePrompt");
            InteractionPrompt.gameObject.SetActive(false);
            InteractionPrompt.gameObject.SetActive(true);

            foreach (var item in sprites)
            {
                item.material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().interactMat;

            }

            inRange = true;
            p.Save();
            p.canMove = true;
        }
    }


    public void closeFoundItemUI()
    {
        // The time scale must be restored first, because Invoke counts scaled time and with a
        // scale of 0 closeUI would never run.
        Time.timeScale = 1;
        GameObject.Find("UI Manager").GetComponent<UIManager>().FoundItemPanelAnim.SetTrigger("Close");
        // The 0.5 s gives the panel's Close animation time to play before closeUI hides it.
        Invoke("closeUI", 0.5f);
    }

    public void closeUI()
    {
        // Removes closeFoundItemUI from the OK button so later popups do not call back into this
        // NPC.
        GameObject.Find("UI Manager").GetComponent<UIManager>().OKButton.onClick.RemoveAllListeners();
        GameObject.Find("UI Manager").GetComponent<UIManager>().amountText.gameObject.SetActive(false);
        GameObject.Find("UI Manager").GetComponent<UIManager>().FoundItemPanel.SetActive(false);
        // Movement is re-enabled on the object tagged Player as well as on p.
        GameObject.FindWithTag("Player").GetComponent<Player>().canMove = true;

        Cursor.visible = false;
        this.p.canMove = true;
    }


    /// <summary>
    /// Only colliders tagged Player count; the prompt restarts, inRange is set and the highlight
    /// applied.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            CancelInvoke("closePrompt");
            InteractionPrompt.gameObject.SetActive(false);
            InteractionPrompt.gameObject.SetActive(true);

            inRange = true;

            foreach (var item in sprites)
            {
                item.material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().interactMat;

            }
        }
    }


    /// <summary>
    /// Reverses OnTriggerEnter2D: closes the prompt after its animation, clears inRange and removes
    /// the highlight.
    /// </summary>
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            InteractionPrompt.SetTrigger("Close");
            Invoke("closePrompt", 0.1f);

            inRange = false;


            foreach (var item in sprites)
            {
                item.material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;

            }

        }
    }

    public void closePrompt()
    {
        InteractionPrompt.gameObject.SetActive(false);
    }

}
