/*
 * Runs the beach cutscene in which Temu talks to Maki and then walks away, and shows the waterfall
 * for the saved floor. StartTemuEventAmStrand places both characters and starts the dialogue one
 * second later. Update advances one sentence per input, and an empty queue closes the panel and
 * starts MoveTemuOut. FixedUpdate pushes Temu left until Update sees it near the exit point, which
 * leads to EndEvent saving progress. The sentence queue is created only in StartPostSaveLoad, so
 * that must run before any dialogue call.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class PlantaniaManager : SaveableMonoBehaviour<PlantaniaManagerSaveData>
{
    [Header("Temu Und Maki Dialog")]
    public GameObject TypeIndicator;
    public bool inRange;
    public bool TapToContinue;
    public Queue<string> sentences;
    public GameObject DialogueUI;
    public TextMeshProUGUI dialogueText;
    public TextMeshProUGUI dialogueName;
    public Image dialogueIcon;
    public Sprite TemuSprite;
    [TextArea(3, 10)]
    public string[] dialogMitTemuAmStrand;
    [TextArea(3, 10)]
    public string[] dialogMitTemuAmStrand_Englisch;
    [Header("Plantania Cutscene")]
    public GameObject CinematicUI;
    public GameObject TemuObj;
    public GameObject[] Wasserfälle;
    public Transform TemuPosAmStrand;
    public Transform TemuPosAmStrandAußerhalb;
    public Transform MakiPosAmStrand;
    public bool moveTemuOut;
    public Player p;
    public GameObject playerUI;
    public void StartTemuEventAmStrand()
    {
        TemuObj.SetActive(true);
        TemuObj.transform.position = TemuPosAmStrand.position;
        // A negative x scale mirrors Temu's sprite; MoveTemuOut later sets it positive so Temu
        // turns before leaving.
        TemuObj.transform.localScale = new Vector3(-1.1895f, 1.1895f, 1.1895f);
        FindObjectOfType<Player>().transform.position = MakiPosAmStrand.position;
        // Movement is locked and a body made kinematic so the cutscene positions hold; EndEvent
        // restores both on the player.
        FindObjectOfType<Player>().canMove = false;
        FindObjectOfType<Rigidbody2D>().velocity = Vector2.zero;
        FindObjectOfType<Rigidbody2D>().isKinematic = true;
        FindObjectOfType<Movement>().turnLeft();
        Invoke("StartDialogBetweenTemuAndMaki", 1f);
    }

    public void StartDialogBetweenTemuAndMaki()
    {
        DialogueUI.SetActive(true);
        dialogueIcon.sprite = TemuSprite;
        Cursor.visible = true;
        sentences.Clear();

        DialogueUI.gameObject.SetActive(true);
        dialogueIcon.sprite = TemuSprite;
        dialogueText.text = "";
        dialogueName.text = "Temu";

        // With "Sprache" at 1 the first array is queued, at 0 the English one; any other value
        // queues nothing, so the dialogue closes at once.
        if (PlayerPrefs.GetInt("Sprache", 0) == 1)
        {
            foreach (string sentence in dialogMitTemuAmStrand)
            {
                sentences.Enqueue(sentence);
            }
        }
        if (PlayerPrefs.GetInt("Sprache", 0) == 0)
        {
            foreach (string sentence in dialogMitTemuAmStrand_Englisch)
            {
                sentences.Enqueue(sentence);
            }
        }
        DisplayNextSentence();
    }

    public void DisplayNextSentence()
    {
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Dialog_Tippen(1f);
        // The flag stays false until a sentence is shown, so Update ignores input after the
        // dialogue has ended.
        TapToContinue = false;
        if (sentences.Count == 0 || sentences == null)
        {
            EndDialogue();
            return;
        }

        string sentence = sentences.Dequeue();
        dialogueText.text = sentence;
        TypeIndicator.SetActive(true);
        TapToContinue = true;
    }

    public void EndDialogue()
    {
        Cursor.visible = false;
        DialogueUI.GetComponent<Animator>().SetTrigger("Out");
        Invoke("deactivateDialogueUI", 0.5f);
    }
    public void deactivateDialogueUI()
    {
        DialogueUI.SetActive(false);
        StartCoroutine(MoveTemuOut());
    }
    void Update()
    {
        // Clearing moveTemuOut first makes this fire only once, and the 1-second Invoke lets the
        // "EndEvent" animation play before the UI is hidden.
        if(TemuObj.activeInHierarchy && Vector2.Distance(TemuObj.transform.position, TemuPosAmStrandAußerhalb.position) <= 0.2f && moveTemuOut)
        {
            moveTemuOut = false;
            TemuObj.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            CinematicUI.GetComponent<Animator>().SetTrigger("EndEvent");
            Invoke("EndEvent", 1f);
        }

        // Space, the ControllerJump button or a left click each advance the dialogue, but only
        // while the panel is active and a sentence is waiting.
        if (DialogueUI.activeInHierarchy && TapToContinue && Input.GetKeyDown(KeyCode.Space) || DialogueUI.activeInHierarchy && TapToContinue && Input.GetButtonDown("ControllerJump") || DialogueUI.activeInHierarchy && TapToContinue && Input.GetMouseButtonDown(0))
        {
            DisplayNextSentence();
        }
    }

    private void FixedUpdate()
    {
        // Temu moves left at 8 units per second until within 0.2 of the exit point.
        if (TemuObj.activeInHierarchy && moveTemuOut && Vector2.Distance(TemuObj.transform.position, TemuPosAmStrandAußerhalb.position) > 0.2f)
        {
            TemuObj.GetComponent<Rigidbody2D>().velocity = Vector2.left * 8f;
        }
    }

    public void EndEvent()
    {
        CinematicUI.SetActive(false);
        p.canMove = true;
        p.GetComponent<Rigidbody2D>().isKinematic = false;
        
        // Plantania is marked done and its saved room reset to 0 before saving without the
        // player's position.
        p.save.plantaniaGeschafft = true;
        p.save.currentSavedRoom_Plantania = 0;
        playerUI.SetActive(true);
        p.SaveWithOutPosition();
    }

    public IEnumerator MoveTemuOut()
    {
        CinematicUI.SetActive(true);
        yield return new WaitForSeconds(1f);
        TemuObj.transform.localScale = new Vector3(1.1895f, 1.1895f, 1.1895f);
        yield return new WaitForSeconds(.5f);
        moveTemuOut = true;
    }
    protected override void StartPostSaveLoad()
    {
        foreach(GameObject Wf in Wasserfälle)
        {
            Wf.SetActive(false);
        }
        // Only the waterfall at index etageFreigeschaltet stays active, so that value must be a
        // valid index into Wasserfälle.
        Wasserfälle[save.etageFreigeschaltet].SetActive(true);
        //clear sentences
        sentences = new Queue<string>();
    }

    public void refreshWasserfälle()
    {
        foreach (GameObject Wf in Wasserfälle)
        {
            Wf.SetActive(false);
        }
        Wasserfälle[save.etageFreigeschaltet].SetActive(true);
    }
}
