/*
 * Runs a scripted cutscene as a chain of steps. startTemuCutscene freezes the player and shows
 * Pelipe's lines. When the dialog UI closes on Pelipe's last line, Temu walks in and shows his
 * lines; when it closes on his last line, he walks out and EndEvent restores control and writes
 * save values. Lines are queued in the language chosen by the PlayerPrefs key "Sprache" and
 * advanced with Space or ControllerJump. FixedUpdate drives Temu's walking, and Update detects his
 * arrival. The queue is created in Start, so the cutscene must begin after Start has run.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Harbonia_Events : MonoBehaviour
{
    public GameObject playerUI;
    public GameObject CinematicUI;
    public GameObject DialogUI;

    public Transform Temu;
    public Transform TemuPosInFrontOfMaki;
    public Transform TemuPosRaus;
    public bool moveTemuIn;
    public bool moveOutTemu;

    public Player p;

    //UI
    public TextMeshProUGUI dialogNameText;
    public TextMeshProUGUI dialogText;
    public Image dialogIcon;
    public Sprite TemuIcon;
    public Sprite PelipeIcon;

    public GameObject TypeIndicator;

    public bool TapToContinue;
    public bool eventRunning;
    [TextArea(3, 10)]
    public string[] TemusLines;
    [TextArea(3, 10)]
    public string[] TemusLines_Englisch;
    [TextArea(3, 10)]
    public string[] PelipesLines;
    [TextArea(3, 10)]
    public string[] PelipesLines_Englisch;
    /// <summary>
    /// Shared by both dialogs. StartTemusDialog clears it first, whereas startTemuCutscene appends
    /// to whatever is already queued.
    /// </summary>
    public Queue<string> sentences;

    public void Start()
    {
        sentences = new Queue<string>();

    }

    public IEnumerator startTemuCutscene()
    {
        // eventRunning is set at once, but the dialog UI appears only after the 2-second wait.
        // Until then the Update input check stays false because DialogUI is inactive.
        eventRunning = true;
        p.canMove = false;
        p.movement.turnRight();
        p.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        // A zero velocity plus kinematic mode keeps the player in place; EndEvent reverses both.
        p.GetComponent<Rigidbody2D>().isKinematic = true;
        yield return new WaitForSeconds(2);
        DialogUI.SetActive(true);
        dialogNameText.text = "Pelipe";
        dialogText.text = "";
        dialogIcon.sprite = PelipeIcon;
        // Only the values 1 and 0 fill the queue; any other value leaves it empty, so
        // DisplayNextSentence ends the dialog straight away.
        if(PlayerPrefs.GetInt("Sprache", 0) == 1) //Deutsch
        {
            foreach (string sentence in PelipesLines)
            {
                sentences.Enqueue(sentence);
            }
        }
        if (PlayerPrefs.GetInt("Sprache", 0) == 0) //Englisch
        {
            foreach (string sentence in PelipesLines_Englisch)
            {
                sentences.Enqueue(sentence);
            }
        }
        DisplayNextSentence();
    }

    public IEnumerator TemuKommtAufMakiZu()
    {
        Temu.gameObject.SetActive(true);
        yield return new WaitForSeconds(1f);
        CinematicUI.SetActive(true);
        playerUI.SetActive(false);
        yield return new WaitForSeconds(1);
        p.movement.turnLeft();
        // Mirrors Temu horizontally and places him at TemuPosRaus, the same point he walks back to
        // later. TemuGoesOutOfDialog sets the scale back to 1 before he leaves.
        Temu.transform.localScale = new Vector3(-1, 1, 1);
        Temu.transform.position = TemuPosRaus.position;
        Temu.gameObject.SetActive(true);
        moveTemuIn = true;
    }
    public void TemuKommtBeiMakiAn()
    {
        CinematicUI.GetComponent<Animator>().SetTrigger("EndEvent");
        Invoke("StartTemusDialog", 1);
    }
    public void StartTemusDialog()
    {
        CinematicUI.SetActive(false);
        sentences.Clear();
        dialogText.text = "";
        dialogNameText.text = "Temu";
        dialogIcon.sprite = TemuIcon;
        DialogUI.SetActive(true);
        if (PlayerPrefs.GetInt("Sprache", 0) == 1) //Deutsch
        {
            foreach (string sentence in TemusLines)
            {
                sentences.Enqueue(sentence);
            }
        }
        if (PlayerPrefs.GetInt("Sprache", 0) == 0) //Englisch
        {
            foreach (string sentence in TemusLines_Englisch)
            {
                sentences.Enqueue(sentence);
            }
        }
        DisplayNextSentence();
    }
    private void Update()
    {
        if(Temu.gameObject.activeInHierarchy)
        {
            if (moveTemuIn)
            {
                // Both arrival checks compare only the x axis, because the target point uses
                // Temu's own y. For example, Temu at x 9.8 with a target x of 10 gives a distance
                // of 0.2, which is at most 0.3, so the walk stops.
                if (Vector2.Distance(Temu.position, new Vector2(TemuPosInFrontOfMaki.position.x, Temu.position.y)) <= 0.3f)
                {
                    moveTemuIn = false;
                    Temu.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
                    StartTemusDialog();
                }
            }
            if (moveOutTemu)
            {
                if (Vector2.Distance(Temu.position, new Vector2(TemuPosRaus.position.x, Temu.position.y)) <= 0.3f)
                {
                    moveOutTemu = false;
                    Temu.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
                    Temu.gameObject.SetActive(false);
                    // Temu is deactivated before EndEvent starts. The coroutine runs on this
                    // component, so it is not stopped by his deactivation.
                    StartCoroutine(EndEvent());
                }
            }
        }
        // && binds tighter than ||, so this means: dialog UI active, eventRunning set, and either
        // Space or ControllerJump pressed this frame.
        if (DialogUI.activeInHierarchy && Input.GetKeyDown(KeyCode.Space) && eventRunning || DialogUI.activeInHierarchy && Input.GetButtonDown("ControllerJump") && eventRunning)
        {
            DisplayNextSentence();
        }
    }
    private void FixedUpdate()
    {
        if(moveTemuIn)
        {
            // The velocity is reassigned in every physics step, 9 units per second right while
            // entering and left while leaving, until Update clears the flag.
            Temu.GetComponent<Rigidbody2D>().velocity = Vector2.right*9;
        }
        if(moveOutTemu)
        {
            Temu.GetComponent<Rigidbody2D>().velocity = Vector2.left* 9;
        }
    }
    public void DisplayNextSentence()
    {
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Dialog_Tippen(1);
        TypeIndicator.SetActive(false);
        TapToContinue = false;
        // An empty queue ends the dialog instead of showing a line. The typing sound above still
        // plays on that last press.
        if (sentences.Count == 0 || sentences == null)
        {
            EndDialog();
            return;
        }
        string sentence = sentences.Dequeue();
        dialogText.text = sentence;
        TypeIndicator.SetActive(true);
        TapToContinue = true;
    }
    public void EndDialog()
    {
        // While the 0.3-second out animation is pending, further presses do not schedule a second
        // DeactivateDialogueUI.
        if (IsInvoking("DeactivateDialogueUI"))
            return;
        DialogUI.GetComponent<Animator>().SetTrigger("Out");
        Invoke("DeactivateDialogueUI", 0.3f);
    }
    public void DeactivateDialogueUI()
    {
        DialogUI.gameObject.SetActive(false);
        // The finished dialog is recognised by matching the shown text against the last line of
        // each array, in either language; text that matches neither starts nothing. Each array
        // needs at least one entry, or indexing at Length - 1 throws.
        if (dialogText.text == PelipesLines[PelipesLines.Length-1] || dialogText.text == PelipesLines_Englisch[PelipesLines_Englisch.Length - 1])
        {
            StartCoroutine(TemuKommtAufMakiZu());
            return;
        }
        if(dialogText.text == TemusLines[TemusLines.Length - 1] || dialogText.text == TemusLines_Englisch[TemusLines_Englisch.Length - 1])
        {
            StartCoroutine(TemuGoesOutOfDialog());
        }
    }

    public IEnumerator TemuGoesOutOfDialog()
    {
        CinematicUI.SetActive(true);
        yield return new WaitForSeconds(1);
        moveOutTemu = true;
        Temu.transform.localScale = new Vector3(1, 1, 1);
    }

    public IEnumerator EndEvent()
    {
        CinematicUI.GetComponent<Animator>().SetTrigger("EndEvent");
        yield return new WaitForSeconds(1);
        CinematicUI.SetActive(false);
        p.canMove = true;
        // Clears the flag, marks the run done in the save, then writes a fixed NPC-island position
        // (25.59, 0.531, 0), dungeon 3 and room 0 before SaveWithOutPosition persists them.
        p.save.FinalesTreffenMitTemuAufNPCInsel = false;
        p.GetComponent<Rigidbody2D>().isKinematic = false;
        eventRunning = false;
        playerUI.SetActive(true);
        p.save.SavedPos_NPCInsel[0] = 25.59f;
        p.save.SavedPos_NPCInsel[1] = 0.531f;
        p.save.SavedPos_NPCInsel[2] = 0;
        p.save.currentSavedDungeon = 3;
        p.save.currentSavedRoom = 0;
        p.SaveWithOutPosition();
    }

}
