/*
 * Runs a talking NPC. Entering the trigger marks the player as in range and shows a prompt, and
 * the interact input in Update calls StartDialogue. StartDialogue freezes the player, fills the
 * sentences queue from the Inspector strings and shows the first line. Each continue input
 * dequeues one more line until the queue is empty. EndDialogue then plays the panel's Out
 * animation, and DeactivateDialogueUI runs 0.3 s later. While save.ErstesTreffen is true the whole
 * StrangErstesTreffen array is queued, and closing shows a 100-coin popup whose OK button leads
 * through closeFoundItemUI and closeUI; after that, one of three single lines is picked at random.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class NPC_Angrus : SaveableMonoBehaviour<AngrusSaveData>
{

    public Player p;

    [Header("Erstes mal ansprechen")]
    [TextArea(3, 10)]
    public string[] StrangErstesTreffen;
    [TextArea(3, 10)]
    public string[] StrangErstesTreffen_Englisch;

    [Header("Zweites mal ansprechen")]
    [TextArea(3, 10)]
    public string Strang1_1ZweitesTreffen;
    [TextArea(3, 10)]
    public string Strang1_1ZweitesTreffen_Englisch;
    [TextArea(3,10)]
    public string Strang1_2ZweitesTreffen;
    [TextArea(3, 10)]
    public string Strang1_2ZweitesTreffen_Englisch;
    [TextArea(3, 10)]
    public string Strang1_3ZweitesTreffen;
    [TextArea(3, 10)]
    public string Strang1_3ZweitesTreffen_Englisch;

    public UIManager ui;

    private bool inRange;
    public bool TapToContinue;
    public bool playing;

    [Header("Dialogue UI")]
    public Sprite DialogueIcon;
    public Image DialoguePortrait;
    public TextMeshProUGUI nameText;
    public TextMeshProUGUI NachrichtTxt;
    public Animator DialogueAnim;
    public GameObject TypeIndicator;
    [Range(-3f, 3)]
    public float pitchVoice = 1f;
    public Queue<string> sentences;

    public Animator InteractionPrompt;


    /// <summary>
    /// Creates the queue only after save data is loaded; until then sentences is null, so
    /// StartDialogue must not run earlier.
    /// </summary>
    protected override void StartPostSaveLoad()
    {
        playing = false;
        sentences = new Queue<string>();
    }

    public void StartDialogue()
    {
        // The prompt plays Close and closePrompt hides it 0.1 s later; handlers that show the
        // prompt again cancel this pending call first, so it does not switch the prompt off
        // afterwards.
        InteractionPrompt.SetTrigger("Close");
        Invoke("closePrompt", 0.1f);

        // Points the camera follower at this NPC; EndDialogue sets it back to null.
        Camera.main.GetComponent<CamerFollow>().NPC = transform.gameObject;
        playing = true;
        Cursor.visible = true;
        //StopPlayer
        p.GetComponent<Movement>().TestAnim.SetBool("Running", false);
        p.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        p.canMove = false;
        GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;

        // Clearing inRange stops Update's interact check from restarting the dialogue while it
        // runs.
        inRange = false;
        sentences.Clear();

        if (!DialogueAnim.gameObject.activeInHierarchy)
        {
            DialogueAnim.gameObject.SetActive(true);
            nameText.text = "Angrus";
            DialoguePortrait.sprite = DialogueIcon;
        }

        // A "Sprache" value of 1 selects the non-_Englisch strings and 0 selects the _Englisch
        // ones; any other value queues nothing, and DisplayNextSentence then ends the dialogue at
        // once.
        if (save.ErstesTreffen)
        {
            if (PlayerPrefs.GetInt("Sprache", 0) == 1)
            {

                foreach (var item in StrangErstesTreffen)
                {
                    sentences.Enqueue(item);
                }
            }

            if (PlayerPrefs.GetInt("Sprache", 0) == 0)
            {
                foreach (var item in StrangErstesTreffen_Englisch)
                {
                    sentences.Enqueue(item);
                }
            }

        }
        else
        {
            // The int overload of Random.Range excludes its upper bound, so randomInt is 0, 1 or
            // 2, one for each Strang1_x line.
            int randomInt = Random.Range(0, 3);

            if (randomInt == 0)
            {
                if (PlayerPrefs.GetInt("Sprache", 0) == 1 )
                {
                    sentences.Enqueue(Strang1_1ZweitesTreffen);
                }

                if (PlayerPrefs.GetInt("Sprache", 0) == 0)
                {
                    sentences.Enqueue(Strang1_1ZweitesTreffen_Englisch);
                }

            }

            if (randomInt == 1)
            {
                if (PlayerPrefs.GetInt("Sprache", 0) == 1)
                {
                    sentences.Enqueue(Strang1_2ZweitesTreffen);
                }

                if (PlayerPrefs.GetInt("Sprache", 0) == 0)
                {
                    sentences.Enqueue(Strang1_2ZweitesTreffen_Englisch);
                }
            }

            if (randomInt == 2)
            {
                if (PlayerPrefs.GetInt("Sprache", 0) == 1)
                {
                    sentences.Enqueue(Strang1_3ZweitesTreffen);
                }

                if (PlayerPrefs.GetInt("Sprache", 0) == 0)
                {
                    sentences.Enqueue(Strang1_3ZweitesTreffen_Englisch);
                }
            }
        }
        // Shows the first line right away; an empty queue ends the dialogue here instead.
        DisplayNextSentence();
    }
    public void EndDialogue()
    {
        Camera.main.GetComponent<CamerFollow>().NPC = null;
        DialogueAnim.SetTrigger("Out");
        // The 0.3 s delay lets the Out animation play before the panel is deactivated.
        Invoke("DeactivateDialogueUI", 0.3f);
    }

    public void DeactivateDialogueUI()
    {
        playing = false;
        DialogueAnim.gameObject.SetActive(false);
        // On the first meeting the player stays frozen until the coin popup is confirmed. The OK
        // button's old listeners are removed so that only closeFoundItemUI runs, and ErstesTreffen
        // is cleared so the next talk takes the random branch.
        if (save.ErstesTreffen)
        {
            ui.ShowCoinsItemPopUp(100);
            ui.OKButton.onClick.RemoveAllListeners();
            ui.OKButton.onClick.AddListener(closeFoundItemUI);
            save.ErstesTreffen = false;
        }
        else
        {
            // The player is still inside the trigger, and OnTriggerEnter2D will not fire again, so
            // range and the highlight material are restored here.
            inRange = true;
            GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().interactMat;
            p.canMove = true;
        }

        // Cancels the pending closePrompt from StartDialogue, then disables and re-enables the
        // prompt, which restarts its Animator from its default state.
        CancelInvoke("closePrompt");
        InteractionPrompt.gameObject.SetActive(false);
        InteractionPrompt.gameObject.SetActive(true);
        p.Save();


    }

    public void closeFoundItemUI()
    {
        // closeUI runs 0.5 s later, after the panel's Close animation, to hide the panel and free
        // the player.
        Time.timeScale = 1;
        ui.FoundItemPanelAnim.SetTrigger("Close");
        Invoke("closeUI", 0.5f);

    }

    public void closeUI()
    {
        ui.amountText.gameObject.SetActive(false);
        ui.FoundItemPanel.SetActive(false);
        p.GetComponent<Player>().canMove = true;

        CancelInvoke("closePrompt");
        InteractionPrompt.gameObject.SetActive(false);
        InteractionPrompt.gameObject.SetActive(true);
        Cursor.visible = false;


    }

    private void Update()
    {
        // Starting a dialogue needs the player in range, the dialogue panel hidden and the player
        // able to move. The keyboard key comes from p.save.InteractKey; a controller uses
        // ControllerInteract.
        if (inRange && Input.GetKeyDown(p.save.InteractKey) && !DialogueAnim.gameObject.activeInHierarchy && p.canMove
            || inRange && !DialogueAnim.gameObject.activeInHierarchy && Input.GetButtonDown("ControllerInteract") && p.canMove)
        {
            StartDialogue();
        }

        // TapToContinue is true only while a line is on screen, so Space, ControllerJump or a left
        // click each advance one line.
        if (TapToContinue && Input.GetKeyDown(KeyCode.Space)
            || TapToContinue && Input.GetButtonDown("ControllerJump")
            || TapToContinue && Input.GetMouseButtonDown(0))
        {
            DisplayNextSentence();
        }
    }

    public void DisplayNextSentence()
    {
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Dialog_Tippen(pitchVoice);
        p.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        TypeIndicator.SetActive(false);

        // Cleared before the empty check, so input stops advancing once the dialogue has ended.
        TapToContinue = false;
        if (sentences.Count == 0 || sentences == null)
        {
            EndDialogue();
            return;
        }

        // Runs when the last queued line is about to be shown, if the delivery step is 1 and
        // "SupplyDrop" is carried: the item is removed, the step becomes 2 and the player saves.
        // For a four-line first meeting this fires on the fourth line; the random branch queues
        // one line, so there it fires on the first.
        if(sentences.Count == 1 && p.save.BringFoodDeliveryToAngrus == 1 && p.save.Items.Contains("SupplyDrop"))
        {
            p.save.Items.Remove("SupplyDrop");
            p.save.BringFoodDeliveryToAngrus = 2;
            p.Save();
        }


        var sentence = sentences.Dequeue();
        NachrichtTxt.text = sentence;
        TapToContinue = true;
        TypeIndicator.SetActive(true);
    }

  

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player") && !DialogueAnim.gameObject.activeInHierarchy)
        {
            inRange = true;
            GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().interactMat;
            CancelInvoke("closePrompt");
            InteractionPrompt.gameObject.SetActive(false);
            InteractionPrompt.gameObject.SetActive(true);
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        // Ignored while the dialogue panel is visible, so leaving during a conversation does not
        // hide the prompt or change the material.
        if (collision.gameObject.CompareTag("Player") && !DialogueAnim.gameObject.activeInHierarchy)
        {
            inRange = false;
            GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;
            InteractionPrompt.SetTrigger("Close");
            Invoke("closePrompt", 0.1f);
        }
    }

    public void closePrompt()
    {
        InteractionPrompt.gameObject.SetActive(false);
    }

}
