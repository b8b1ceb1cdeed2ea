/*
 * Runs Pelipe's hunger quest conversation. Update calls Ansprechen, which picks a line set from
 * the saved PelipesHungerQuest stage and whether the "Laubfisch" item is held, and advances the
 * stage. Each tap calls DisplayNextSentence until the sentences queue is empty. EndDialogue then
 * slides the UI out, and 0.3 s later deactivateDialogueUI either hands the fish over and shows a
 * reward popup or frees the player, saving in both cases. closeFoundItemUI and closeUI close that
 * popup, and the trigger handlers toggle the interact prompt and highlight material.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class NPC_PelipeAufPlantania : MonoBehaviour
{
    public GameObject DialogueUI;
    public TextMeshProUGUI dialogueText;
    public TextMeshProUGUI dialogueName;
    public UnityEngine.UI.Image dialogueIcon;
    public Sprite PelipeSprite;

    /// <summary>
    /// The arrays without a suffix are used when Sprache is 1, and the _Englisch ones when it is 0.
    /// Indexes read elsewhere require at least four entries in each dialogErstesTreffen array and
    /// at least two in each dialogMitFisch array.
    /// </summary>
    public string[] dialogErstesTreffen;
    public string[] dialogErstesTreffen_Englisch;
    public string[] dialogOhneFisch;
    public string[] dialogOhneFisch_Englisch;
    public string[] dialogMitFisch;
    public string[] dialogMitFisch_Englisch;
    public string[] dialogNachQuest;
    public string[] dialogNachQuest_Englisch;

    public GameObject TypeIndicator;

    public Player p;
    public bool inRange;
    public bool TapToContinue;
    private float pitchVoice = 1;

    public Queue<string> sentences;
    public UIManager ui;

    public Animator InteractionPrompt;
    public void Start()
    {
        // The queue exists only after Start, which Ansprechen relies on.
        sentences = new Queue<string>();
    }

    public void Ansprechen()
    {
        InteractionPrompt.SetTrigger("Close");
        Invoke("closePrompt", 0.1f);
        // The cursor is shown for the conversation and hidden again by EndDialogue or closeUI.
        Cursor.visible = true;
        Camera.main.GetComponent<CamerFollow>().NPC = transform.gameObject;
        inRange = false;

        dialogueIcon.sprite = PelipeSprite;
        dialogueName.text = "Pelipe";

        p.canMove = false;
        p.GetComponent<Rigidbody2D>().velocity = Vector2.zero;

        sentences.Clear();
        GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;

        TapToContinue = false;
        DialogueUI.SetActive(true);

        // Stage 0 gives the first meeting and moves to 1. Stage 1 without the fish repeats the
        // reminder, while stage 1 with the fish hands it in and moves to 2. Stage 2 or higher
        // gives the after-quest lines. A negative stage matches no branch, so the queue stays
        // empty and the dialogue ends at once. The stage set here is saved only in
        // deactivateDialogueUI.
        if (p.save.PelipesHungerQuest == 0)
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

            p.save.PelipesHungerQuest = 1;

        }
        else if (p.save.PelipesHungerQuest == 1 && p.save.Items.Contains("Laubfisch") == false)
        {
            if (PlayerPrefs.GetInt("Sprache", 0) == 1)
            {
                foreach (string sentence in dialogOhneFisch)
                {
                    sentences.Enqueue(sentence);
                }
            }
            if (PlayerPrefs.GetInt("Sprache", 0) == 0)
            {
                foreach (string sentence in dialogOhneFisch_Englisch)
                {
                    sentences.Enqueue(sentence);
                }
            }
        }
        else if (p.save.PelipesHungerQuest == 1 && p.save.Items.Contains("Laubfisch") == true)
        {
            if (PlayerPrefs.GetInt("Sprache", 0) == 1)
            {
                foreach (string sentence in dialogMitFisch)
                {
                    sentences.Enqueue(sentence);
                }
            }
            if (PlayerPrefs.GetInt("Sprache", 0) == 0)
            {
                foreach (string sentence in dialogMitFisch_Englisch)
                {
                    sentences.Enqueue(sentence);
                }
            }
            p.save.PelipesHungerQuest = 2;
        }
        else if (p.save.PelipesHungerQuest >= 2)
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

        DisplayNextSentence();
    }

    public void DisplayNextSentence()
    {
        TapToContinue = false;
        TypeIndicator.SetActive(false);
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Dialog_Tippen(1);

        if (sentences.Count == 0 || sentences == null)
        {
            EndDialogue();
            return;
        }

        string sentence = sentences.Dequeue();
        dialogueText.text = sentence;

        // When the second hand-in line appears in either language, the quest-done UI opens, with
        // the coroutine run on the UIManager.
        if (sentence == dialogMitFisch[1] || sentence == dialogMitFisch_Englisch[1])
        {
            ui.StartCoroutine(ui.openPelipeFischQuestErledigtUI());
        }


        TypeIndicator.SetActive(true);
        TapToContinue = true;
    }

    // Update is called once per frame
    void Update()
    {
        // Blocked while the dialogue UI is active, so interact cannot restart a running
        // conversation.
        if (inRange == true && Input.GetKeyDown(p.save.InteractKey) && DialogueUI.activeInHierarchy == false && p.canMove == true || inRange == true && Input.GetButtonDown("ControllerInteract") && DialogueUI.activeInHierarchy == false && p.canMove == true)
        {
            Ansprechen();
        }

        if (TapToContinue == true && Input.GetKeyDown(KeyCode.Space) && DialogueUI.activeInHierarchy == true || TapToContinue == true && Input.GetButtonDown("ControllerJump") && DialogueUI.activeInHierarchy == true || TapToContinue == true && Input.GetMouseButtonDown(0) && DialogueUI.activeInHierarchy == true)
        {
            TapToContinue = false;
            DisplayNextSentence();
        }
    }

    public void EndDialogue()
    {
        // Checked on the last line left showing when the queue empties: a final line equal to the
        // fourth first-meeting entry opens the quest UI.
        if(dialogueText.text == dialogErstesTreffen[3] || dialogueText.text == dialogErstesTreffen_Englisch[3])
        {
            ui.StartCoroutine(ui.openPelipeFischQuestUI());
        }
        Camera.main.GetComponent<CamerFollow>().NPC = null;
        Cursor.visible = false;
        DialogueUI.GetComponent<Animator>().SetTrigger("Out");
        Invoke("deactivateDialogueUI", 0.3f);
    }

    public void deactivateDialogueUI()
    {
        // Ending on the last hand-in line rewires the OK button to closeFoundItemUI, removes the
        // fish and shows the popup, and the player stays frozen until closeUI. Any other ending
        // frees the player at once.
        if (dialogueText.text == dialogMitFisch[dialogMitFisch.Length-1] || dialogueText.text == dialogMitFisch_Englisch[dialogMitFisch_Englisch.Length - 1])
        {
            ui.OKButton.onClick.RemoveAllListeners();
            ui.OKButton.onClick.AddListener(closeFoundItemUI);

            p.save.Items.Remove("Laubfisch");
            ui.ShowCoinsItemPopUp(1);
        }
        else
        {
            CancelInvoke("closePrompt");
            InteractionPrompt.gameObject.SetActive(false);
            InteractionPrompt.gameObject.SetActive(true);
            p.canMove = true;
            GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().interactMat;
            inRange = true;
        }




        // Both paths disable the UI and save, which also stores the item removal and the quest
        // stage.
        DialogueUI.SetActive(false);
        p.Save();
    }

    public void closeFoundItemUI()
    {
        // Time scale is restored before the Invoke because Invoke delays run on scaled time and
        // would never elapse at a time scale of 0.
        Time.timeScale = 1f;
        ui.FoundItemPanelAnim.SetTrigger("Close");
        Invoke("closeUI", 0.5f);
    }

    public void closeUI()
    {
        // Restarts the prompt as after a normal ending, since the player is still in range.
        CancelInvoke("closePrompt");
        InteractionPrompt.gameObject.SetActive(false);
        InteractionPrompt.gameObject.SetActive(true);
        ui.amountText.gameObject.SetActive(false);
        ui.FoundItemPanel.SetActive(false);

        p.GetComponent<Player>().canMove = true;
        Cursor.visible = false;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
             // Nothing here checks for an open dialogue; the activeInHierarchy test in Update
             // keeps a set inRange from restarting one.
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
            InteractionPrompt.SetTrigger("Close");
            // The prompt hides 0.1 s after its close animation starts, unless a new enter cancels
            // the call.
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
