/*
 * Controls the 2D Octo boss room. On load, p.save.Octo2DBesiegt picks the stage layout, and a won
 * fight also puts a swimming reef shark in the flooded arena. Otherwise the trigger collider
 * starts TriggerIntroCutscene, which closes the door and after 2 s walks Maki left until he is
 * within 0.3 units of makiPosInFrontOfOcto on x. IntroCutscene then opens the pre-fight dialog,
 * one queued line per tap. When the lines run out, deactivateDialogueUI returns control, shows the
 * health bar and calls octo.StartBattle.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Has no fields; the state this manager reads on load comes from p.save.
/// </summary>
[System.Serializable]
public class Octo_Bossfight_ManagerSaveData
{
}

public class Octo_Bossfight_Manager : SaveableMonoBehaviour<Octo_Bossfight_ManagerSaveData>
{
    public Player p;

    [Header("Cinematic Stuff")]
    public Animator CinematicUI;
    public GameObject playerUI;

    [Header("Dialog Stuff")]
    public Animator DialogueAnim;
    public TMPro.TextMeshProUGUI nameText;
    public TMPro.TextMeshProUGUI dialogueText;
    public Sprite OctoDialogueIcon;
    public UnityEngine.UI.Image dialogueIcon;
    public GameObject TapIndicator;
    public bool TapToContinue;

    [Header("Dialog Strings")]
    

    [TextArea(3, 10)]
    public string[] Strang_VorKampf;
    [TextArea(3, 10)]
    public string[] Strang_VorKampf_Englisch;
    public Queue<string> sentences;

    public bool moveMakiTowardsOcto;

    [Header("Positions")]
    public Transform makiPosInFrontOfOcto;

    public bool bossFightStarted;
    public Boss_Octo octo;
    public GameObject BossHealthBar;

    public Animator TürAnim;
    public Sprite groundGanz, groundKaputt, wallGanz, wallKaputt;
    public SpriteRenderer groundSR, WallSR;
    public GameObject[] ObjectsToDeactivateAfterStageChange;
    public GameObject Water, WallRight, DachPhase1, DachPhase2, Glaskuppel;

    protected override void StartPostSaveLoad()
    {
        sentences = new Queue<string>();

        // For a won fight, the player becomes a swimming Riffhai with zero gravity and Betterjump
        // off, first child turned -90° on z, placed at a fixed point in the water.
        if (p.save.Octo2DBesiegt)
        {
            TürAnim.SetTrigger("Unten");
            stageNach2DOctoKampf();
            p.currentHai = Player.Haie.Riffhai;
            p.movement.canCollideWithWater = false;
            p.movement.SwitchToSharkCollider();

            p.movement.swimming = true;
            p.movement.TestAnim.SetTrigger("RiffhaiSwim");
            p.GetComponent<Rigidbody2D>().gravityScale = 0;
            p.GetComponent<Betterjump>().enabled = false;


            p.transform.rotation = Quaternion.Euler(0, 0, 0);
            p.transform.GetChild(0).transform.localRotation = Quaternion.Euler(0, 0, -90);
            p.transform.position = new Vector3(101.9f, 147.8f, 0);
        }
        else
        {
            stageGanz();
        }

    }

    /// <summary>
    /// OnEnable also runs BossBesiegt for a won fight. Its stageKaputt differs from
    /// stageNach2DOctoKampf only by enabling DachPhase2.
    /// </summary>
    private void OnEnable()
    {
        if (p.save.Octo2DBesiegt)
        {
            BossBesiegt();
        }
    }

    public void BossBesiegt()
    {
        // Disabling the trigger keeps OnTriggerEnter2D from starting the intro again.
        GetComponent<BoxCollider2D>().enabled = false;
        octo.gameObject.SetActive(false);

        stageKaputt();
    }

    public void stageKaputt()
    {
        Glaskuppel.SetActive(false);
        foreach (GameObject g in ObjectsToDeactivateAfterStageChange)
        {
            g.SetActive(false);
        }

        DachPhase1.SetActive(false);
        DachPhase2.SetActive(true);

        WallRight.SetActive(true);

        groundSR.sprite = groundKaputt;
        WallSR.sprite = wallKaputt;

        Water.SetActive(true);
    }

    public void stageGanz()
    {
        Glaskuppel.SetActive(true);
        DachPhase1.SetActive(true);
        DachPhase2.SetActive(false);

        WallRight.SetActive(false);

        foreach (GameObject g in ObjectsToDeactivateAfterStageChange)
        {
            g.SetActive(true);
        }

        groundSR.sprite = groundGanz;
        WallSR.sprite = wallGanz;

        Water.SetActive(false);
    }

    public void stageNach2DOctoKampf()
    {
        Glaskuppel.SetActive(false);
        foreach (GameObject g in ObjectsToDeactivateAfterStageChange)
        {
            g.SetActive(false);
        }

        DachPhase1.SetActive(false);
        DachPhase2.SetActive(false);

        WallRight.SetActive(true);

        groundSR.sprite = groundKaputt;
        WallSR.sprite = wallKaputt;

        Water.SetActive(true);
    }

    public IEnumerator TriggerIntroCutscene()
    {
        TürAnim.SetTrigger("Runter");
        bossFightStarted = true;
        p.canMove = false;
        p.GetComponent<Rigidbody2D>().velocity = Vector2.zero;

        yield return new WaitForSeconds(1f);
        playerUI.SetActive(false);
        CinematicUI.gameObject.SetActive(true); 

        yield return new WaitForSeconds(1f);
        startToMoveMakiTowardsOcto();
    }

    public void startToMoveMakiTowardsOcto()
    {
        p.movement.turnLeft();
        moveMakiTowardsOcto = true;
    }

    public IEnumerator IntroCutscene()
    {
        CinematicUI.SetTrigger("EndEvent");
        yield return new WaitForSeconds(.5f);
        playerUI.SetActive(true);
        yield return new WaitForSeconds(.5f);
        CinematicUI.gameObject.SetActive(false);
        startDialogueVorKampf();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.CompareTag("Player") && !bossFightStarted)
        {
            bossFightStarted = true;
            StartCoroutine(TriggerIntroCutscene());
            GetComponent<BoxCollider2D>().enabled = false;
        }
    }

    private void FixedUpdate()
    {
        if (moveMakiTowardsOcto)
        {
            // Only x velocity is forced to -6 each step; the current y velocity is kept.
            p.GetComponent<Rigidbody2D>().velocity = new Vector2(-6, p.GetComponent<Rigidbody2D>().velocity.y);
            p.movement.TestAnim.SetBool("Running", true);
        }

    }


    void Update()
    {
        // Both checks compare x only, because the target point copies the player's y. Example:
        // player at x 105 and target at x 100 gives distance 5, so movement stays locked while he
        // walks left at 6 per second. At 0.3 or less the walk stops, and between 0.3 and 0.4
        // neither branch fires.
        if (moveMakiTowardsOcto && Vector2.Distance(p.transform.position, new Vector2(makiPosInFrontOfOcto.position.x, p.transform.position.y)) >= 0.4f)
        {
            p.canMove = false;
        }

        if(moveMakiTowardsOcto && Vector2.Distance(p.transform.position, new Vector2(makiPosInFrontOfOcto.position.x, p.transform.position.y)) <= 0.3f)
        {
            moveMakiTowardsOcto = false;
            p.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            p.movement.turnLeft();
            StartCoroutine(IntroCutscene());
        }



        // && binds tighter than ||, so Space, the controller jump button or the left mouse button
        // each advance only while TapToContinue is set and the dialog is active. Clearing the flag
        // first makes one frame use one line.
        if (TapToContinue && Input.GetKeyDown(KeyCode.Space) && DialogueAnim.gameObject.activeInHierarchy || (TapToContinue && Input.GetButtonDown("ControllerJump") && DialogueAnim.gameObject.activeInHierarchy || TapToContinue && Input.GetMouseButtonDown(0) && DialogueAnim.gameObject.activeInHierarchy))
        {
            TapToContinue = false;
            DisplayNextSentence();
        }

    }

    public void startDialogueVorKampf()
    {
        WallRight.SetActive(true);

        Cursor.visible = true;
        DialogueAnim.gameObject.SetActive(true);
        nameText.text = "Octavio";
        dialogueIcon.sprite = OctoDialogueIcon;
        // This first entry of Strang_VorKampf is replaced in the same call by the first queued
        // line from DisplayNextSentence.
        dialogueText.text = Strang_VorKampf[0];
        sentences.Clear();
        TapToContinue = false;

        // The queue is cleared first so no earlier lines remain. Sprache 0 loads the English array
        // and 1 loads Strang_VorKampf; any other value leaves the queue empty, and the dialog ends
        // on the first call.
        if (PlayerPrefs.GetInt("Sprache") == 0)
        {
            foreach (string Zeile in Strang_VorKampf_Englisch)
                sentences.Enqueue(Zeile);
        }
        if (PlayerPrefs.GetInt("Sprache") == 1)
        {
            foreach (string Zeile in Strang_VorKampf)
                sentences.Enqueue(Zeile);
        }
        DisplayNextSentence();
    }

    public void DisplayNextSentence()
    {
        TapToContinue = false;
        TapIndicator.SetActive(false);

        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Dialog_Tippen(1);

        // On an empty queue the flag and indicator stay off, so Update sends no further input
        // here.
        if (sentences.Count == 0 || sentences is null)
        {
            EndDialogue();
            return;
        }
        string sentence = sentences.Dequeue();
        dialogueText.text = sentence;
        TapToContinue = true;
        TapIndicator.SetActive(true);
    }

    public void EndDialogue()
    {
        Cursor.visible = false;
        DialogueAnim.GetComponent<Animator>().SetTrigger("Out");
        // deactivateDialogueUI runs 0.3 s after the Out trigger.
        Invoke("deactivateDialogueUI", 0.3f);
    }

    public void deactivateDialogueUI()
    {
        DialogueAnim.gameObject.SetActive(false);
        // Movement, the health bar, octo.StartBattle and the boss ambience all start together once
        // the dialog box is hidden.
        p.canMove = true;
        BossHealthBar.SetActive(true);
        octo.StartBattle();
        FindObjectOfType<SoundManager>().SwapToBossAmbience();

    }
}
