/*
 * Drives one companion character through a fixed sequence of scripted meetings with the player,
 * with the stage stored in the saved Phase value. After a save is loaded,
 * AktualisiereTemusStandort turns on only the trigger and character object for the current Phase
 * and records it as currentTrigger. Trigger handlers freeze the player and either start a dialogue
 * at once or set a movement flag that Update polls each frame until a walk ends, which then starts
 * the dialogue. Dialogue lines flow from StartDialogue through a shared queue into
 * DisplayNextSentence, and when it runs out, EndDialogue and DeactivateDialogueUI pick the
 * follow-up by currentTrigger's room. That follow-up may grant items, advance Phase, save, or
 * start another walk.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Phase runs from 0 to 7; methods here advance it to 1, 2, 4, 6 and 7, and each change only
/// affects which objects are shown the next time AktualisiereTemusStandort runs.
/// </summary>
public class NPC_Temu : SaveableMonoBehaviour<TemuManagerSave>
{
    

    public GameObject Player;

    public Animator DialogueUI;

    public Animator CutsceneUI;
    public TextMeshProUGUI DialogueName;
    public TextMeshProUGUI DialogueText;
    public Image DialogueIcon;
    public GameObject TypeIndicator;
    /// <summary>
    /// Set only while a sentence is on screen; Update reads it to accept Space, the ControllerJump
    /// button or a left click as the request for the next line.
    /// </summary>
    bool TapToContinue;
    public Sprite TemuSpriteIcon;
    /// <summary>
    /// Holds the lines of the running dialogue; StartDialogue clears and refills it and
    /// DisplayNextSentence consumes it one line per call.
    /// </summary>
    Queue<string> sentences;
    [Header("Maki Läuft an Zelle vorbei")]
    public string[] TextPhase0_Deutsch;
    public string[] TextPhase0_Englisch;
    public Transform DestinationAfterDialogue;
    /// <summary>
    /// This and the other public bool flags below are polled by Update; while one is true its
    /// object is pushed toward a target each frame, and the arrival branch clears it.
    /// </summary>
    public bool moveMakiAfterZellentraktEvent;
    public BoxCollider2D EventTriggerCollider;
    [Header("Maki + Temu sprechen zum ersten Mal")]
    public string[] TextPhase1_Deutsch;
    public string[] TextPhase1ZweitesMalAnsprechen_Deutsch;
    public string[] TextPhase1_Englisch;
    public string[] TextPhase1ZweitesMalAnsprechen_Englisch;
    public bool moveTemuTowardsMakiOnFirstTime;
    public Transform TemuPositionOnFirstMeet;
    public GameObject TemuSprite;

    [Header("Maki schließt die Tür auf, Temu bedankt sich. Temu geht vor")]
    public string[] TextPhase3_Deutsch;
    public string[] TextPhase3_Englisch;
    public Animator ZellenTürÖffnenCutsceneAnimator;
    public Transform TemuLeaveOnDoorPosition;
    public bool TemuLeaveRoom;

    [Header("Maki betritt den Aufzugsraum und findet Temu vor")]
    public string[] TextPhase4_Deutsch;
    public string[] TextPhase4ZweitesMalAnsprechen_Deutsch;
    public string[] TextPhase4_Englisch;
    public string[] TextPhase4ZweitesMalAnsprechen_Englisch;
    public GameObject TemuImAufzugraum;

    [Header("Temu hält Maki im Wasserraum auf")]
    public string[] TextPhase5_Deutsch;
    public string[] TextPhase5_Englisch;
    public Transform TemuImWasserRaumPosVorMaki;
    public Transform TemuVerlässtWasserraumPos;
    public bool TemuMoveTowardsMakiInWasserRaum;
    public bool TemuLeavingWasserraum;
    public GameObject TemuImWasserRaum;

    [Header("Temu vor dem Bosskampf")]
    public string[] TextPhase7_Deutsch;
    public string[] TextPhase7ZweitesMalAnsprechen_Deutsch;
    public string[] TextPhase7_Englisch;
    public string[] TextPhase7ZweitesMalAnsprechen_Englisch;
    public bool TemuMoveTowardsMakiVorBoss;
    public Transform TemuVorMakiPosVorBoss;
    public GameObject TemuVorBoss;

    [Header("Temu nach dem Bosskampf")]
    public string[] TextPhase8_Deutsch;
    public string[] TextPhase8_Englisch;
    public GameObject TemuAfterBossObj;
    public bool moveTemuInAfterBossFight;
    public bool moveMakiAusScreen;
    public bool moveTemuAusScreen;
    public Transform TemuDestinationInfrontMakiAfterBoss;
    public Transform TemuUndMakiVerlassenBildNachDialogNachBossPos;

    [Header("Temu am Strand")]
    public string[] TextPhase9_Deutsch;
    public string[] TextPhase9_Englisch;


    public string[] TextPhase9_2_Deutsch;
    public string[] TextPhase9_2_Englisch;

    /// <summary>
    /// The trigger of the current meeting. StartDialogue points the camera at it, and
    /// DeactivateDialogueUI uses its room to choose what happens after a dialogue, so it must be
    /// set before any dialogue starts.
    /// </summary>
    public TemuTrigger currentTrigger;
    public TemuTrigger ZellentraktTrigger;
    public TemuTrigger TemusZelleTrigger;
    public TemuTrigger AufzugRaumTrigger;
    public TemuTrigger WasserraumTrigger;
    public TemuTrigger VorBossTrigger;
    public TemuTrigger NachBossTrigger;
    public TemuTrigger StrandTrigger;
    public TemuTrigger[] allTemuTriggers;
    public UIManager ui;
    public GameObject FeuersäuleLinks;
    public BoxCollider2D WallLinks;
    public BoxCollider2D WallLinks2;
    public GameObject CreditUI;

    /// <summary>
    /// Runs once the saved state is available, so save.Phase can be read here.
    /// </summary>
    protected override void StartPostSaveLoad()
    {
        // Outside build index 1 the whole component is switched off, and AktualisiereTemusStandort
        // also does nothing there.
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex != 1)
        {
            transform.gameObject.SetActive(false);
        }
        // The queue must exist before any dialogue; StartDialogue calls Clear on it.
        sentences = new Queue<string>();
        AktualisiereTemusStandort();
         
    }

    /// <summary>
    /// Rebuilds which triggers and character objects are active from save.Phase and sets
    /// currentTrigger to match. A Phase outside 0 to 7 leaves everything as it was.
    /// </summary>
    public void AktualisiereTemusStandort()
    {
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == 1)
        {
            // Each case sets every trigger explicitly so that leftover state from an earlier phase
            // cannot stay visible.
            switch (save.Phase)
            {
                // In Phase 0 both cell-block triggers are on: the one that starts the first call
                // for help and the one at the cell itself.
                case (0):
                    ZellentraktTrigger.gameObject.SetActive(true);
                    TemusZelleTrigger.gameObject.SetActive(true);
                    AufzugRaumTrigger.gameObject.SetActive(false);
                    WasserraumTrigger.gameObject.SetActive(false);
                    VorBossTrigger.gameObject.SetActive(false);
                    TemuImAufzugraum.gameObject.SetActive(false);
                    TemuImWasserRaum.SetActive(false);
                    TemuVorBoss.SetActive(false);
                    NachBossTrigger.gameObject.SetActive(false);
                    StrandTrigger.gameObject.SetActive(false);
                    currentTrigger = ZellentraktTrigger;
                    break;

                case (1):
                    ZellentraktTrigger.gameObject.SetActive(false);
                    TemusZelleTrigger.gameObject.SetActive(true);
                    AufzugRaumTrigger.gameObject.SetActive(false);
                    WasserraumTrigger.gameObject.SetActive(false);
                    VorBossTrigger.gameObject.SetActive(false);
                    TemuImAufzugraum.gameObject.SetActive(false);
                    TemuImWasserRaum.SetActive(false);
                    TemuVorBoss.SetActive(false);
                    NachBossTrigger.gameObject.SetActive(false);
                    StrandTrigger.gameObject.SetActive(false);
                    currentTrigger = TemusZelleTrigger;
                    break;
                case (2):
                    ZellentraktTrigger.gameObject.SetActive(false);
                    TemusZelleTrigger.gameObject.SetActive(false);
                    AufzugRaumTrigger.gameObject.SetActive(true);
                    WasserraumTrigger.gameObject.SetActive(false);
                    VorBossTrigger.gameObject.SetActive(false);
                    TemuImAufzugraum.gameObject.SetActive(true);
                    TemuImWasserRaum.SetActive(false);
                    TemuVorBoss.SetActive(false);
                    NachBossTrigger.gameObject.SetActive(false);
                    StrandTrigger.gameObject.SetActive(false);
                    currentTrigger = AufzugRaumTrigger;
                    break;
                    
                case (3):
                    ZellentraktTrigger.gameObject.SetActive(false);
                    TemusZelleTrigger.gameObject.SetActive(false);
                    AufzugRaumTrigger.gameObject.SetActive(false);
                    WasserraumTrigger.gameObject.SetActive(true);
                    VorBossTrigger.gameObject.SetActive(false);
                    TemuImAufzugraum.gameObject.SetActive(false);
                    TemuImWasserRaum.SetActive(true);
                    TemuVorBoss.SetActive(false);
                    NachBossTrigger.gameObject.SetActive(false);
                    StrandTrigger.gameObject.SetActive(false);
                    currentTrigger = WasserraumTrigger;
                    break;
                case (4):
                    ZellentraktTrigger.gameObject.SetActive(false);
                    TemusZelleTrigger.gameObject.SetActive(false);
                    AufzugRaumTrigger.gameObject.SetActive(false);
                    WasserraumTrigger.gameObject.SetActive(false);
                    TemuImAufzugraum.gameObject.SetActive(false);
                    TemuImWasserRaum.SetActive(false);
                    // The character before the boss is shown at load only if that first
                    // conversation already happened; otherwise TemuTrifftMakiVorDemBosskampf
                    // activates it when the meeting is triggered.
                    if (VorBossTrigger.save.heared)
                    {
                        TemuVorBoss.SetActive(true);
                    }
                    VorBossTrigger.gameObject.SetActive(true);
                    NachBossTrigger.gameObject.SetActive(false);
                    StrandTrigger.gameObject.SetActive(false);
                    currentTrigger = VorBossTrigger;
                    break;

                case (5):
                    ZellentraktTrigger.gameObject.SetActive(false);
                    TemusZelleTrigger.gameObject.SetActive(false);
                    AufzugRaumTrigger.gameObject.SetActive(false);
                    WasserraumTrigger.gameObject.SetActive(false);
                    TemuImAufzugraum.gameObject.SetActive(false);
                    TemuImWasserRaum.SetActive(false);
                    VorBossTrigger.gameObject.SetActive(false);
                    NachBossTrigger.gameObject.SetActive(true);
                    StrandTrigger.gameObject.SetActive(false);
                    currentTrigger = NachBossTrigger;
                    break;

                // Phase 6 turns on the beach trigger but keeps the after-boss trigger as
                // currentTrigger.
                case (6):
                    ZellentraktTrigger.gameObject.SetActive(false);
                    TemusZelleTrigger.gameObject.SetActive(false);
                    AufzugRaumTrigger.gameObject.SetActive(false);
                    WasserraumTrigger.gameObject.SetActive(false);
                    TemuImAufzugraum.gameObject.SetActive(false);
                    TemuImWasserRaum.SetActive(false);
                    VorBossTrigger.gameObject.SetActive(false);
                    NachBossTrigger.gameObject.SetActive(false);
                    StrandTrigger.gameObject.SetActive(true);
                    currentTrigger = NachBossTrigger;
                    break;

                // Phase 7 turns off every trigger listed here.
                case (7):
                    ZellentraktTrigger.gameObject.SetActive(false);
                    TemusZelleTrigger.gameObject.SetActive(false);
                    AufzugRaumTrigger.gameObject.SetActive(false);
                    WasserraumTrigger.gameObject.SetActive(false);
                    TemuImAufzugraum.gameObject.SetActive(false);
                    TemuImWasserRaum.SetActive(false);
                    VorBossTrigger.gameObject.SetActive(false);
                    NachBossTrigger.gameObject.SetActive(false);
                    StrandTrigger.gameObject.SetActive(false);
                    currentTrigger = NachBossTrigger;
                    break;
            }
        }
       
    }

    /// <summary>
    /// First meeting in the cell block. It disables the event collider so the trigger cannot fire
    /// again during the dialogue; Update turns it back on once the player has been walked off
    /// afterward.
    /// </summary>
    public void TemuBemerktJemandenAußerhalbDerZelleUndBittetUmHilfe()
    {
        ZellentraktTrigger.EventCollider.enabled = false;
        Player.GetComponent<Player>().canMove = false;
        Player.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        // Sprache 0, which is also the default when the key is missing, selects English and 1
        // selects German. Any other value starts no dialogue, and the player stays frozen.
        if (PlayerPrefs.GetInt("Sprache", 0) == 0) //Englisch
        {
            StartDialogue(TextPhase0_Englisch);
        }
        else if(PlayerPrefs.GetInt("Sprache", 0)==1) //Deutsch
        {
            
            StartDialogue(TextPhase0_Deutsch);
        }
        // A positive x scale is flipped negative and turndirectionController is set to 1, so the
        // player turns left toward the speaker; a player already facing left is left alone.
        if (Player.transform.localScale.x > 0)
        {
            Player.GetComponent<Movement>().turndirectionController = 1;
            Vector3 temp;
            temp = Player.transform.localScale;
            temp = new Vector3(-temp.x, temp.y, temp.z); ;
            Player.transform.localScale = temp;
        }
    }

    

    /// <summary>
    /// Coroutine for the first talk at the cell. After a one-second pause with the cutscene UI
    /// shown, it only sets a flag. Update then walks the character sprite right and starts
    /// StarteDialogBeimErstenTreffen when it arrives.
    /// </summary>
    public IEnumerator MakiSprichtTemuDasErsteMalAn()
    {
        ZellentraktTrigger.GetComponent<BoxCollider2D>().enabled = false;
        TemusZelleTrigger.EventCollider.enabled = false;
        Player.GetComponent<Player>().canMove = false;
        Player.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        Player.GetComponent<Player>().DeactivateUIBeforeCutscene();
        if (!CutsceneUI.gameObject.activeInHierarchy) { CutsceneUI.gameObject.SetActive(true); }
        // The flag is set only after this delay, so the character starts walking one second after
        // the cutscene UI appears.
        yield return new WaitForSeconds(1f);
        moveTemuTowardsMakiOnFirstTime = true;
    }

    /// <summary>
    /// Talking at the cell again without the key: same freeze, shorter dialogue.
    /// DeactivateDialogueUI then frees the player because the key flag is unset.
    /// </summary>
    public void MakiSprichtTemuDasZweiteMalOhneSchlüsselAn()
    {
        Player.GetComponent<Player>().canMove = false;
        Player.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        if (PlayerPrefs.GetInt("Sprache", 0) == 0) //Englisch
        {
            StartDialogue(TextPhase1ZweitesMalAnsprechen_Englisch);
        }
        else if (PlayerPrefs.GetInt("Sprache", 0) == 1) //Deutsch
        {

            StartDialogue(TextPhase1ZweitesMalAnsprechen_Deutsch);
        }
    }

    /// <summary>
    /// Called from Update when the first walk ends; it only picks the Phase 1 dialogue by language.
    /// </summary>
    public void StarteDialogBeimErstenTreffen()
    {
        Player.GetComponent<Player>().canMove = false;
        Player.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        if (PlayerPrefs.GetInt("Sprache", 0) == 0) //Englisch
        {
            StartDialogue(TextPhase1_Englisch);
        }
        else if (PlayerPrefs.GetInt("Sprache", 0) == 1) //Deutsch
        {

            StartDialogue(TextPhase1_Deutsch);
        }
    }

    /// <summary>
    /// Coroutine that opens the cell door. Timing: 1 s, then the door animator's Open trigger, 1.5
    /// s, then the cutscene UI ends, 0.5 s, then the UI is hidden and the thank-you dialogue
    /// starts, about 3 s in total.
    /// </summary>
    public IEnumerator MakiBefreitTemuAusDerZelleUndTemuBedanktSich()
    {
        Player.GetComponent<Player>().canMove = false;
        Player.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        Player.GetComponent<Player>().DeactivateUIBeforeCutscene();
        if (!CutsceneUI.gameObject.activeInHierarchy) { CutsceneUI.gameObject.SetActive(true); }
        yield return new WaitForSeconds(1f);
        // The door's Open trigger fires only after the cutscene UI has been shown for a second.
        ZellenTürÖffnenCutsceneAnimator.SetTrigger("Open");
        yield return new WaitForSeconds(1.5f);
        CutsceneUI.SetTrigger("EndEvent");
        Player.GetComponent<Player>().ActivateUIAfterCutscene();
        yield return new WaitForSeconds(0.5f);
        CutsceneUI.gameObject.SetActive(false);
        // The second line of this dialogue is the one DisplayNextSentence watches to mark the key
        // quest as done.
        if (PlayerPrefs.GetInt("Sprache", 0) == 0) //Englisch
        {
            StartDialogue(TextPhase3_Englisch);
        }
        else if (PlayerPrefs.GetInt("Sprache", 0) == 1) //Deutsch
        {

            StartDialogue(TextPhase3_Deutsch);
        }
    }

    /// <summary>
    /// Water room meeting. After 0.5 s the character runs right toward the player, and Update
    /// starts the dialogue 0.5 s after arrival.
    /// </summary>
    public void TemuHältMakiImWasserRaumAuf()
    {
        Player.GetComponent<Player>().canMove = false;
        Player.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        Player.GetComponent<Player>().DeactivateUIBeforeCutscene();
        if (!CutsceneUI.gameObject.activeInHierarchy) { CutsceneUI.gameObject.SetActive(true); }
        // Invoke finds the method by its name as a string, so renaming
        // TemuStartRunningTowardsMakiInWasserraum would stop the walk from starting without a
        // compile error. The same holds for every Invoke in this class.
        Invoke("TemuStartRunningTowardsMakiInWasserraum", 0.5f);
    }
    public void TemuStartRunningTowardsMakiInWasserraum()
    {
        TemuMoveTowardsMakiInWasserRaum = true;
    }

    /// <summary>
    /// The character object is activated here before the walk, because at load it stays hidden
    /// until this first meeting has happened.
    /// </summary>
    public void TemuTrifftMakiVorDemBosskampf()
    {
        TemuVorBoss.SetActive(true);
        Player.GetComponent<Player>().canMove = false;
        Player.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        Player.GetComponent<Player>().DeactivateUIBeforeCutscene();
        if (!CutsceneUI.gameObject.activeInHierarchy) { CutsceneUI.gameObject.SetActive(true); }
        Invoke("TemuStartRunningTowardsMakiVorBoss", 0.5f);
    }

    /// <summary>
    /// Repeat talk before the boss. DeactivateDialogueUI sees the heard flag and only frees the
    /// player.
    /// </summary>
    public void MakiSprichtTemuVormBossNochmalsAn()
    {
        Player.GetComponent<Player>().canMove = false;
        Player.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        if (PlayerPrefs.GetInt("Sprache", 0) == 0) //Englisch
        {
            StartDialogue(TextPhase7ZweitesMalAnsprechen_Englisch);
        }
        else if (PlayerPrefs.GetInt("Sprache", 0) == 1) //Deutsch
        {

            StartDialogue(TextPhase7ZweitesMalAnsprechen_Deutsch);
        }
    }

    public void TemuStartRunningTowardsMakiVorBoss()
    {
        TemuMoveTowardsMakiVorBoss = true;

    }

    /// <summary>
    /// Sets currentTrigger by hand because this meeting starts in the same session as the boss
    /// fight, without a reload through AktualisiereTemusStandort.
    /// </summary>
    public void TemuTrifftMakiNachDemBosskampf()
    {
        currentTrigger = NachBossTrigger;
        currentTrigger.gameObject.SetActive(true);
        Player.GetComponent<Player>().canMove = false;
        Player.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        if (!CutsceneUI.gameObject.activeInHierarchy) { CutsceneUI.gameObject.SetActive(true); }
        // Unlike the other walk-ins, no UI is hidden and no Invoke is used here; the walk starts
        // on the next Update.
        moveTemuInAfterBossFight = true;
        
    }

    /// <summary>
    /// Beach dialogue. Its follow-up in DeactivateDialogueUI sets Phase 7.
    /// </summary>
    public void MakiSprichtTemuAmStrandAn()
    {
        Player.GetComponent<Player>().canMove = false;
        Player.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        if (PlayerPrefs.GetInt("Sprache", 0) == 0) //Englisch
        {
            StartDialogue(TextPhase9_Englisch);
        }
        else if (PlayerPrefs.GetInt("Sprache", 0) == 1) //Deutsch
        {

            StartDialogue(TextPhase9_Deutsch);
        }
    }

    /// <summary>
    /// Talking in the elevator room picks the short repeat text once this trigger's heard flag is
    /// set.
    /// </summary>
    public void MakiSprichtMitTemuImAufzugRaum()
    {
        Player.GetComponent<Player>().canMove = false;
        Player.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        // The flag read here is set in DeactivateDialogueUI after the first talk, together with
        // granting the key.
        if (currentTrigger.save.heared) //1x Reden
        {
            if (PlayerPrefs.GetInt("Sprache", 0) == 0) //Englisch
            {
                StartDialogue(TextPhase4ZweitesMalAnsprechen_Englisch);
            }
            else if (PlayerPrefs.GetInt("Sprache", 0) == 1) //Deutsch
            {

                StartDialogue(TextPhase4ZweitesMalAnsprechen_Deutsch);
            }
        }
        else
        {
            if (PlayerPrefs.GetInt("Sprache", 0) == 0) //Englisch
            {
                StartDialogue(TextPhase4_Englisch);
            }
            else if (PlayerPrefs.GetInt("Sprache", 0) == 1) //Deutsch
            {

                StartDialogue(TextPhase4_Deutsch);
            }
        }
    }

   

    float pitchVoic = 1f;

    

    /// <summary>
    /// Advances the dialogue and runs every scripted walk. Each walk has a pair of checks on the
    /// same horizontal distance: 0.2 or more keeps pushing the object, below 0.2 stops it and runs
    /// the next step.
    /// </summary>
    void Update()
    {

        // TapToContinue is false during the text update in DisplayNextSentence and after
        // EndDialogue, so extra presses are ignored there.
        if ((TapToContinue && Input.GetKeyDown(KeyCode.Space) || TapToContinue && Input.GetButtonDown("ControllerJump") || TapToContinue && Input.GetMouseButtonDown(0)))
        {
            DisplayNextSentence();

        }

        // The target's y is placed into the first point, so this measures only the horizontal gap.
        // Example: player x 3.1, target x 3.0 gives 0.1, which counts as arrived. The push is
        // always to the left at 6, so the target must lie left of the player.
        if (moveMakiAfterZellentraktEvent && Vector2.Distance(new Vector2(Player.transform.position.x, DestinationAfterDialogue.transform.position.y), DestinationAfterDialogue.transform.position) >= 0.2f)
        {
            
            Player.GetComponent<Player>().canMove = false;
            Player.GetComponent<Rigidbody2D>().velocity = new Vector2(-6, Player.GetComponent<Rigidbody2D>().velocity.y);
            Player.GetComponent<Movement>().TestAnim.SetBool("Running", true);
        }
        // On arrival the event collider disabled in
        // TemuBemerktJemandenAußerhalbDerZelleUndBittetUmHilfe is turned back on, so the call for
        // help can fire again when the player walks back.
        if (moveMakiAfterZellentraktEvent && Vector2.Distance(new Vector2(Player.transform.position.x, DestinationAfterDialogue.transform.position.y), DestinationAfterDialogue.transform.position) < 0.2f)
        {
            Player.GetComponent<Movement>().TestAnim.SetBool("Running", false);
            ZellentraktTrigger.EventCollider.enabled = true;
            moveMakiAfterZellentraktEvent = false;
            Player.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            Player.GetComponent<Player>().canMove = true;
        }

        // The character sprite is pushed right at 4 while the player is held still; the meeting
        // point must therefore be to the sprite's right.
        if (moveTemuTowardsMakiOnFirstTime && Vector2.Distance(new Vector2(TemuSprite.transform.position.x, TemuPositionOnFirstMeet.transform.position.y), TemuPositionOnFirstMeet.transform.position) >= 0.2f)
        {
            Player.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            TemuSprite.gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(4, TemuSprite.gameObject.GetComponent<Rigidbody2D>().velocity.y);
        }
        // Arrival ends the cutscene UI, which DeactivateCutsceneUI hides 0.5 s later after its
        // EndEvent animation, and then starts the first-meeting dialogue right away.
        if (moveTemuTowardsMakiOnFirstTime && Vector2.Distance(new Vector2(TemuSprite.transform.position.x, TemuPositionOnFirstMeet.transform.position.y), TemuPositionOnFirstMeet.transform.position) < 0.2f)
        {
            TemuSprite.gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            Player.GetComponent<Player>().ActivateUIAfterCutscene();
            CutsceneUI.SetTrigger("EndEvent");
            // The delay lets the EndEvent animation play before the object is switched off.
            Invoke("DeactivateCutsceneUI", 0.5f);
            moveTemuTowardsMakiOnFirstTime = false;

            StarteDialogBeimErstenTreffen();
        }

        // After the door opens and the key was found, the character walks right to the door
        // position.
        if (TemuLeaveRoom && Vector2.Distance(new Vector2(TemuSprite.transform.position.x, TemuLeaveOnDoorPosition.transform.position.y), TemuLeaveOnDoorPosition.transform.position) >= 0.2f)
        {
            Player.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            TemuSprite.gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(4, TemuSprite.gameObject.GetComponent<Rigidbody2D>().velocity.y);
        }
        // Arrival moves the story to Phase 2, saves, hides this sprite and the cell trigger, and
        // clears currentTrigger. Nothing may start a dialogue until currentTrigger is set again,
        // because StartDialogue reads it.
        if (TemuLeaveRoom && Vector2.Distance(new Vector2(TemuSprite.transform.position.x, TemuLeaveOnDoorPosition.transform.position.y), TemuLeaveOnDoorPosition.transform.position) < 0.2f)
        {
            TemuSprite.gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            save.Phase = 2;
            Player.GetComponent<Player>().Save();
            TemuLeaveRoom = false;
            TemuSprite.SetActive(false);
            Player.GetComponent<Player>().canMove = true;
            Player.GetComponent<Player>().Save();
            currentTrigger.gameObject.SetActive(false);
            currentTrigger = null;
        }

        // Water room walk-in: pushed right at 6 until the horizontal gap to the spot in front of
        // the player is below 0.2.
        if (TemuMoveTowardsMakiInWasserRaum && Vector2.Distance(new Vector2(TemuImWasserRaum.transform.position.x, TemuImWasserRaumPosVorMaki.position.y), TemuImWasserRaumPosVorMaki.position) >= 0.2f)
        {
            TemuImWasserRaum.gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(6, TemuImWasserRaum.gameObject.GetComponent<Rigidbody2D>().velocity.y);
            Player.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        }
        // The flag is cleared first in the arrival branch, so this runs only once; the dialogue
        // starts 0.5 s later through Invoke.
        if (TemuMoveTowardsMakiInWasserRaum && Vector2.Distance(new Vector2(TemuImWasserRaum.transform.position.x, TemuImWasserRaumPosVorMaki.position.y), TemuImWasserRaumPosVorMaki.position) < 0.2f)
        {
            TemuMoveTowardsMakiInWasserRaum = false;
            TemuImWasserRaum.gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            Player.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            Player.GetComponent<Player>().ActivateUIAfterCutscene();
            CutsceneUI.SetTrigger("EndEvent");
            Invoke("DeactivateCutsceneUI", 0.5f);
            Invoke("TemuStartDialogueAfterWalkingOnMakiInWasserraum", 0.5f);
        }
        // Leaving walk after the water room dialogue: a positive x scale (1, 1) is set before the
        // push left at 6.
        if (TemuLeavingWasserraum && Vector2.Distance(new Vector2(TemuImWasserRaum.transform.position.x, TemuVerlässtWasserraumPos.position.y), TemuVerlässtWasserraumPos.position)>=0.2f)
        {
            TemuImWasserRaum.gameObject.transform.localScale = new Vector2(1,1);
            TemuImWasserRaum.gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(-6, TemuImWasserRaum.gameObject.GetComponent<Rigidbody2D>().velocity.y);
        }
        // On arrival the character and its trigger are hidden, Phase becomes 4, and the player's
        // Save is called.
        if (TemuLeavingWasserraum && Vector2.Distance(new Vector2(TemuImWasserRaum.transform.position.x, TemuVerlässtWasserraumPos.position.y), TemuVerlässtWasserraumPos.position) < 0.2f)
        {
            TemuLeavingWasserraum = false;
            TemuImWasserRaum.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            TemuImWasserRaum.SetActive(false);
            WasserraumTrigger.gameObject.SetActive(false);
            save.Phase = 4;
            Player.GetComponent<Player>().Save();
        }

        // Before the boss the character runs left at 6, so its spot must be to its left.
        if (TemuMoveTowardsMakiVorBoss && Vector2.Distance(new Vector2(TemuVorBoss.transform.position.x, TemuVorMakiPosVorBoss.position.y), TemuVorMakiPosVorBoss.position) >= 0.2f)
        {
            TemuVorBoss.gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(-6, TemuVorBoss.gameObject.GetComponent<Rigidbody2D>().velocity.y);
            Player.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        }
        // Same arrival pattern as the water room: stop, end the cutscene UI, and start the
        // dialogue 0.5 s later.
        if (TemuMoveTowardsMakiVorBoss && Vector2.Distance(new Vector2(TemuVorBoss.transform.position.x, TemuVorMakiPosVorBoss.position.y), TemuVorMakiPosVorBoss.position) < 0.2f)
        {
            TemuVorBoss.gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            TemuMoveTowardsMakiVorBoss = false;
            Player.GetComponent<Player>().ActivateUIAfterCutscene();
            CutsceneUI.SetTrigger("EndEvent");
            Invoke("DeactivateCutsceneUI", 0.5f);
            Invoke("TemuStartDialogueAfterWalkingOnMakiVorBoss", 0.5f);
        }

        // After the boss the character runs left at 6 toward the spot in front of the player; the
        // player is held still.
        if (moveTemuInAfterBossFight && Vector2.Distance(new Vector2(TemuAfterBossObj.transform.position.x, TemuDestinationInfrontMakiAfterBoss.position.y), TemuDestinationInfrontMakiAfterBoss.position) >= 0.2f)
        {
            TemuAfterBossObj.gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.left * 6;
            Player.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        }
        // This arrival does not call ActivateUIAfterCutscene, because
        // TemuTrifftMakiNachDemBosskampf did not hide that UI.
        if (moveTemuInAfterBossFight && Vector2.Distance(new Vector2(TemuAfterBossObj.transform.position.x, TemuDestinationInfrontMakiAfterBoss.position.y), TemuDestinationInfrontMakiAfterBoss.position) < 0.2f)
        {
            moveTemuInAfterBossFight = false;
            TemuAfterBossObj.gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            CutsceneUI.SetTrigger("EndEvent");
            Invoke("DeactivateCutsceneUI", 0.5f);
            Invoke("StarteDialogMitMakiNachBossKampf", 0.5f);
        }

        // After the post-boss dialogue the character walks left at 5 to the exit point, set by the
        // NachBoss branch of DeactivateDialogueUI.
        if (moveTemuAusScreen && Vector2.Distance(new Vector2(TemuAfterBossObj.transform.position.x, TemuUndMakiVerlassenBildNachDialogNachBossPos.position.y), TemuUndMakiVerlassenBildNachDialogNachBossPos.position) >= 0.2f)
        {
            TemuAfterBossObj.gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.left * 5;
        }
        if (moveTemuAusScreen && Vector2.Distance(new Vector2(TemuAfterBossObj.transform.position.x, TemuUndMakiVerlassenBildNachDialogNachBossPos.position.y), TemuUndMakiVerlassenBildNachDialogNachBossPos.position) < 0.2f)
        {
            moveTemuAusScreen = false;
            TemuAfterBossObj.gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        }
        // The player's run to the exit also measures the character's distance, not the player's.
        // So the player runs left at 6 until the character is within 0.2 of the exit point,
        // wherever the player is at that moment.
        if (moveMakiAusScreen && Vector2.Distance(new Vector2(TemuAfterBossObj.transform.position.x, TemuUndMakiVerlassenBildNachDialogNachBossPos.position.y), TemuUndMakiVerlassenBildNachDialogNachBossPos.position) >= 0.2f)
        {
            Player.GetComponent<Rigidbody2D>().velocity = Vector2.left * 6;
            Player.GetComponent<Movement>().TestAnim.SetBool("Running", true);
        }
        // The end of this run sets Phase 6.
        if (moveMakiAusScreen && Vector2.Distance(new Vector2(TemuAfterBossObj.transform.position.x, TemuUndMakiVerlassenBildNachDialogNachBossPos.position.y), TemuUndMakiVerlassenBildNachDialogNachBossPos.position) < 0.2f)
        {
            moveMakiAusScreen = false;
            Player.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            Player.GetComponent<Movement>().TestAnim.SetBool("Running", false);
            save.Phase = 6;
        }
    }

    /// <summary>
    /// Invoked 0.5 s after the EndEvent trigger so the closing animation can play first.
    /// </summary>
    public void DeactivateCutsceneUI()
    {

        CutsceneUI.gameObject.SetActive(false);
    }

    /// <summary>
    /// Invoked 0.5 s after the after-boss walk-in ends; only the language choice happens here.
    /// </summary>
    public void StarteDialogMitMakiNachBossKampf()
    {
        if (PlayerPrefs.GetInt("Sprache", 0) == 0) //Englisch
        {
            StartDialogue(TextPhase8_Englisch);
        }
        else if (PlayerPrefs.GetInt("Sprache", 0) == 1) //Deutsch
        {

            StartDialogue(TextPhase8_Deutsch);
        }
    }
    /// <summary>
    /// Faces the player right before the boss dialogue: a negative x scale is flipped and
    /// turndirectionController is set to 0. This is the mirror of the left turn used in the other
    /// meetings.
    /// </summary>
    public void TemuStartDialogueAfterWalkingOnMakiVorBoss()
    {
        if (Player.transform.localScale.x < 0)
        {
            Player.GetComponent<Movement>().turndirectionController = 0;
            Vector3 temp;
            temp = Player.transform.localScale;
            temp = new Vector3(-temp.x, temp.y, temp.z); ;
            Player.transform.localScale = temp;
        }

        if (PlayerPrefs.GetInt("Sprache", 0) == 0) //Englisch
        {
            StartDialogue(TextPhase7_Englisch);
        }
        else if (PlayerPrefs.GetInt("Sprache", 0) == 1) //Deutsch
        {

            StartDialogue(TextPhase7_Deutsch);
        }
    }

    /// <summary>
    /// Faces the player left, then starts the water room dialogue. The last line of TextPhase5 is
    /// later matched in closeUI to open the tutorial.
    /// </summary>
    public void TemuStartDialogueAfterWalkingOnMakiInWasserraum()
    {
        if (Player.transform.localScale.x > 0)
        {
            Player.GetComponent<Movement>().turndirectionController = 1;
            Vector3 temp;
            temp = Player.transform.localScale;
            temp = new Vector3(-temp.x, temp.y, temp.z); ;
            Player.transform.localScale = temp;
        }

        if (PlayerPrefs.GetInt("Sprache", 0) == 0) //Englisch
        {
            StartDialogue(TextPhase5_Englisch);
        }
        else if (PlayerPrefs.GetInt("Sprache", 0) == 1) //Deutsch
        {

            StartDialogue(TextPhase5_Deutsch);
        }
    }

    

    /// <summary>
    /// Shared entry for every dialogue. It points the camera at currentTrigger, shows the cursor
    /// and UI, loads all lines into the queue, and shows the first one. An empty array goes
    /// straight through DisplayNextSentence to EndDialogue.
    /// </summary>
    public void StartDialogue(string [] Dialogue)
    {
        // This throws if currentTrigger is null, as it is right after the character leaves the
        // cell, so every caller needs a trigger set first.
        Camera.main.GetComponent<CamerFollow>().NPC = currentTrigger.gameObject;
        Cursor.visible = true;
        Player.GetComponent<Movement>().TestAnim.SetBool("Running", false);
        Player.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        // Clearing first drops any lines left from an interrupted dialogue, so only the new array
        // is shown.
        sentences.Clear();
        DialogueUI.gameObject.SetActive(true);
        DialogueIcon.sprite = TemuSpriteIcon;
        foreach (string sentence in Dialogue)
        {
            sentences.Enqueue(sentence);
        }
        DisplayNextSentence();
    }

    /// <summary>
    /// Shows one line per call and ends the dialogue when none are left. Speaker name and icon
    /// colour are chosen by comparing the line's text against the stored arrays, and two specific
    /// lines also set quest progress.
    /// </summary>
    public void DisplayNextSentence()
    {
        
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Dialog_Tippen(1f);
        Player.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        TapToContinue = false;
        TypeIndicator.SetActive(false);
        // Count zero means the previous call showed the last line, so this call, from the next
        // press, closes the dialogue instead.
        if (sentences.Count == 0)
        {
            EndDialogue();
            return;
        }
        string sentence = sentences.Dequeue();
        DialogueText.text = ("");
        DialogueText.text = (sentence);

        DialogueName.text = "Temu";
        DialogueIcon.color = Color.white;
        // A line found in either Phase 0 array is shown with a black icon and the name "????"; all
        // other lines reset to the white icon and "Temu" set just above.
        foreach(string s in TextPhase0_Deutsch)
        {
            if(s == sentence) 
            {
                DialogueIcon.color = Color.black;
                DialogueName.text = "????";
            }
        }
        foreach (string s in TextPhase0_Englisch)
        {
            if (s == sentence)
            {
                DialogueIcon.color = Color.black;
                DialogueName.text = "????";
            }
        }
        // The last line of the first-meeting text, in either language, sets FindTemusCellKey to 1
        // and opens the quest UI. This reads the last element on every call, so both Phase 1
        // arrays must be non-empty.
        if(sentence == TextPhase1_Deutsch[TextPhase1_Deutsch.Length-1] || sentence == TextPhase1_Englisch[TextPhase1_Englisch.Length - 1])
        {
            Player.GetComponent<Player>().save.FindTemusCellKey = 1;
            ui.StartCoroutine(ui.openTemusQuestUI());
        }
        // The second line of the thank-you text sets FindTemusCellKey to 2 and shows the
        // quest-done UI. Index 1 is read on every call, so both Phase 3 arrays need at least two
        // entries.
        if (sentence == TextPhase3_Deutsch[1] || sentence == TextPhase3_Englisch[1])
        {
            Player.GetComponent<Player>().save.FindTemusCellKey = 2;
            ui.StartCoroutine(ui.openTemusQuestErledigtUI());
        }
        
        // Input is accepted again only after the text and side effects are set.
        TapToContinue = true;
        TypeIndicator.SetActive(true);
    }


    /// <summary>
    /// Releases the camera, hides the cursor and plays the UI's Out animation; the follow-up in
    /// DeactivateDialogueUI runs 0.4 s later.
    /// </summary>
    public void EndDialogue()
    {
        Camera.main.GetComponent<CamerFollow>().NPC = null;
        Cursor.visible = false;
        DialogueUI.SetTrigger("Out");
        TapToContinue = false;
        // DialogueText is not cleared here, so closeUI can still read the last line that was
        // shown.
        Invoke("DeactivateDialogueUI", 0.4f);

    }
    /// <summary>
    /// The follow-up after each dialogue, chosen by currentTrigger's room. The rooms are tested one
    /// after another, so exactly the branch for that room runs.
    /// </summary>
    public void DeactivateDialogueUI()
    {
        DialogueIcon.color = Color.white;
        DialogueUI.gameObject.SetActive(false);
        // Starts the walk left that Update runs, after the call for help.
        if (currentTrigger.currentRoom == TemuTrigger.Raum.Zellentrakt)
        {
            moveMakiAfterZellentraktEvent = true;
        }
        // The cell conversation has three outcomes: a first talk, a repeat without the key, and a
        // repeat with the key, which sends the character out.
        if (currentTrigger.currentRoom == TemuTrigger.Raum.TemusZelle)
        {
            if (TemusZelleTrigger.save.heared) //Gespräch schon mal geführt
            {
                // With the key found, the player stays frozen and the exit walk in Update frees
                // them on arrival.
                if (Player.GetComponent<Player>().save.TemuZellenKeyFound)
                {
                    TemuLeaveRoom = true;
                }
                else
                {
                    Player.GetComponent<Player>().canMove = true;
                }
            }
            else //1. Mal Gespräch
            {
                // The first talk marks both cell-block triggers as heard, moves Phase to 1 and
                // saves, so a reload shows only the cell trigger.
                TemusZelleTrigger.save.heared = true;
                ZellentraktTrigger.save.heared = true;
                Player.GetComponent<Player>().canMove = true;
                save.Phase = 1;
                Player.GetComponent<Player>().Save();
            }
        }

        // After a repeat talk in the elevator room the outline material and inRange are set on the
        // trigger's sprite, so it shows as talkable again without leaving and re-entering.
        if(currentTrigger.currentRoom == TemuTrigger.Raum.AufzugRaum) 
        {
            if (AufzugRaumTrigger.save.heared) //Gespräch schon mal geführt
            {
                if (currentTrigger.TemuSprite != null)
                {
                    currentTrigger.TemuSprite.GetComponent<Renderer>().material = currentTrigger.outlineMat;
                    currentTrigger.inRange = true;
                }
                Player.GetComponent<Player>().canMove = true;
            }
            else //1. Mal Gespräch
            {
                // The first talk grants the elevator key by setting Dungeon1Keys to 1 and shows
                // the item popup.
                Player.GetComponent<Player>().save.Dungeon1Keys = 1;
                ui.ShowAufzugSchlüsselItemPopUp(1);
                // Old listeners are removed before adding closeFoundItemUI, so one press does not
                // run handlers left from earlier popups.
                ui.OKButton.onClick.RemoveAllListeners();
                ui.OKButton.onClick.AddListener(closeFoundItemUI);
                AufzugRaumTrigger.save.heared = true;
                Player.GetComponent<Player>().canMove = true;
                Player.GetComponent<Player>().Save();
            }
        }

        // The water room dialogue has no repeat branch: it always marks the trigger as heard,
        // grants the shark teeth, and sends the character away.
        if (currentTrigger.currentRoom == TemuTrigger.Raum.WasserRaum)
        {
            WasserraumTrigger.save.heared = true;
            WasserraumTrigger.EventCollider.enabled = false;
            // Switching from the event collider to the speak collider stops the walk-in from
            // replaying.
            WasserraumTrigger.SpeakCollider.enabled = true;
            Player.GetComponent<Player>().canMove = true;
            Player.GetComponent<Player>().save.SharkTeeths = 1;
            ui.ShowSharkTeethItemPopUp(1);
            ui.OKButton.onClick.RemoveAllListeners();
            ui.OKButton.onClick.AddListener(closeFoundItemUI);
            // The leave walk and the item popup run at the same time; Update handles the walk and
            // closeFoundItemUI handles the popup.
            TemuLeavingWasserraum = true;
        }

        // Before the boss, the outline is restored on every exit; only the first talk also swaps
        // the colliders and saves.
        if (currentTrigger.currentRoom == TemuTrigger.Raum.VorBoss)
        {
            if (currentTrigger.TemuSprite != null)
            {
                currentTrigger.TemuSprite.GetComponent<Renderer>().material = currentTrigger.outlineMat;
                currentTrigger.inRange = true;
            }
            // The heard flag read here is also what AktualisiereTemusStandort uses after a reload
            // to decide whether to show the character before the boss.
            if (VorBossTrigger.save.heared) //Gespräch schon mal geführt
            {
                Player.GetComponent<Player>().canMove = true;
            }
            else //1. Mal Gespräch
            {
                VorBossTrigger.save.heared = true;
                VorBossTrigger.EventCollider.enabled=false;
                VorBossTrigger.SpeakCollider.enabled = true;
                Player.GetComponent<Player>().canMove = true;
                Player.GetComponent<Player>().Save();
            }

                
           }
        
        // Clears the left side of the arena by disabling both wall colliders and hiding the fire
        // column. The character walks out first and the player follows 1 s later.
        if (currentTrigger.currentRoom == TemuTrigger.Raum.NachBoss)
        {
            WallLinks2.enabled = false;
            WallLinks.enabled = false;
            FeuersäuleLinks.SetActive(false);
            moveTemuAusScreen = true;
            // The one-second gap lets the character move ahead of the player.
            Invoke("moveMakiRaus",1f);
        
        }
        // Finishing the beach talk sets Phase 7, restores the outline and frees the player.
        if (currentTrigger.currentRoom == TemuTrigger.Raum.AmStrand)
        {
            save.Phase = 7;
            if (currentTrigger.TemuSprite != null)
            {
                currentTrigger.TemuSprite.GetComponent<Renderer>().material = currentTrigger.outlineMat;
                currentTrigger.inRange = true;
            }
            Player.GetComponent<Player>().canMove = true;
        }
    }

    /// <summary>
    /// OK handler for the item popups. It restores the time scale before using Invoke, because
    /// Invoke counts scaled time and would not fire while the time scale is 0.
    /// </summary>
    public void closeFoundItemUI()
    {
        Time.timeScale = 1;
        ui.FoundItemPanelAnim.SetTrigger("Close");
        Invoke("closeUI", 0.5f);
    }
    /// <summary>
    /// Hides the popup after its Close animation. Whether the player is freed depends on which
    /// dialogue line is still in DialogueText.
    /// </summary>
    public void closeUI()
    {
        ui.amountText.gameObject.SetActive(false);
        ui.FoundItemPanel.SetActive(false);
        // If the water room dialogue was the last one shown, the reef shark tutorial opens and the
        // player stays frozen. After the elevator key popup, the player is freed and the cursor
        // hidden.
        if(DialogueText.text == TextPhase5_Englisch[TextPhase5_Englisch.Length - 1] || DialogueText.text == TextPhase5_Deutsch[TextPhase5_Deutsch.Length - 1])
        {
            FindObjectOfType<UIManager>().openReefsharkTutorial();
            
        }
        else
        {
            Player.GetComponent<Player>().canMove = true;
            Cursor.visible = false;
        }

    }
    /// <summary>
    /// Invoked 1 s after the post-boss dialogue; it turns the player left before Update starts
    /// running them off screen.
    /// </summary>
    public void moveMakiRaus()
    {
        moveMakiAusScreen = true;
        Player.GetComponent<Movement>().turnLeft();
    }

}
