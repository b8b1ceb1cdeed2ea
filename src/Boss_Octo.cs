/*
 * Runs a two-part boss fight as a chain of coroutines, each starting the next one directly or
 * through a dialog. Part one uses the side view: tentacle whips, a bullet and cannonball volleys.
 * Part two uses the front view: a rotating tentacle wheel, side passes and a downward charge.
 * Hurt, the dialog queue and the per-frame flags (moveUp, chargeDownOnGround,
 * moveInMidAfterStunned, OctoHautAb) are the shared state. Update and FixedUpdate read those flags
 * to move the body, and they end each movement once its target is reached. Each dialog names a
 * phase in currentDialogPhase, and deactivateDialogueUI uses that phase to pick the coroutine that
 * continues the fight.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class Boss_Octo : MonoBehaviour
{
    /// <summary>
    /// Each dialog has two string arrays. The unsuffixed array is used when PlayerPrefs "Sprache"
    /// is 1 and the _Englisch array when it is 0. Any other value queues no lines, so the dialog
    /// ends on its first advance.
    /// </summary>
    [Header("Dialog Strings")]
    [TextArea(3, 10)]
    public string[] Strang_NachSchildAktivierung;
    [TextArea(3, 10)]
    public string[] Strang_NachSchildAktivierung_Englisch;

    [TextArea(3, 10)]
    public string[] Strang_SiehstDuIchBinZuStark;
    [TextArea(3, 10)]
    public string[] Strang_SiehstDuIchBinZuStark_Englisch;

    [TextArea(3, 10)]
    public string[] Strang_NachBossTodUnterWasser;
    [TextArea(3, 10)]
    public string[] Strang_NachBossTodUnterWasser_Englisch;

    [TextArea(3, 10)]
    public string[] Strang_TemuKommtInsBild;
    [TextArea(3, 10)]
    public string[] Strang_TemuKommtInsBild_Englisch;

    [TextArea(3, 10)]
    public string[] Strang_NaGutDannEbenOhneSchild;
    [TextArea(3, 10)]
    public string[] Strang_NaGutDannEbenOhneSchild_Englisch;

    public GameObject Octo_Seitlich;
    public GameObject Octo_Frontal;

    /// <summary>
    /// Side-view tentacles. TentakelPeitsche uses index 0 and 1 and CloseAttack uses index 0, so
    /// the array needs at least two entries.
    /// </summary>
    public GameObject[] Tentakel;

    /// <summary>
    /// Three front-view tentacle sets that are swapped in and out: the idle set, the set shown
    /// during and after a charge, and the set shown while fleeing after the fight.
    /// </summary>
    public GameObject[] Tentakel_Frontal;
    public GameObject[] Tentakel_Frontal_Falling;
    public GameObject[] Tentakel_Frontal_Flucht;

    public Animator headAnim;
    public Animator headAnim_Frontal;
    public Player p;
    public GameObject Bullet;
    public Transform ShootPoint;
    /// <summary>
    /// Last spawned bullet. Its Octo field is pointed at ShootPoint so it knows where the boss
    /// fires from.
    /// </summary>
    public GameObject currentBullet;
    private Rigidbody2D rb;

    public Slider bossHealthBar;
    public float maxLife;
    /// <summary>
    /// Current health. Update copies it into the health bar every frame. Start sets it to maxLife,
    /// and Hurt lowers it.
    /// </summary>
    private float life;
    /// <summary>
    /// Health threshold that ends part one. The first hit that brings life to this value or below,
    /// while phase is 1, starts the shield cutscene.
    /// </summary>
    public float lifeBeforeSchildActive;
    public SpriteRenderer[] spritesToHighlight;
    public BoxCollider2D colliderFürsChecken;
    public bool turnedRight = true;

    public GameObject SchutzSchild;
    /// <summary>
    /// 1 during the side-view fight, 2 from the shield cutscene onward. It only controls whether
    /// the shield threshold can fire again.
    /// </summary>
    public int phase = 1;
    public ParticleSystem schreiVFX;
    public GameObject WhiteScreen;

    public Vector2 MakiPosNachCutscene;
    public Vector2 OctoPosNachCutscene;
    public Vector2 OctoPosImWasser;


    [Header("Dialog Stuff")]
    //Dialog
    public Animator DialogueAnim;
    public TextMeshProUGUI nameText;
    public TextMeshProUGUI dialogueText;
    public Sprite OctoDialogueIcon;
    public Sprite TemuDialogueIcon;
    public Image dialogueIcon;
    public GameObject TapIndicator;
    public bool TapToContinue;

    /// <summary>
    /// Lines of the running dialog. startDialogueVorKampf refills the queue, and
    /// DisplayNextSentence dequeues one line per advance.
    /// </summary>
    public Queue<string> sentences;

    /// <summary>
    /// Name of the running dialog. EndDialogue and deactivateDialogueUI compare it against fixed
    /// strings, so the names must match exactly in all three methods.
    /// </summary>
    private string currentDialogPhase;

    /// <summary>
    /// Counts cannonball volleys. CanonBallAttack fires while it is 9 or less, then switches to the
    /// next dialog. Starting from 0 that gives ten volleys, one per second.
    /// </summary>
    public int canonBulletsBeforeCutscene;
    public GameObject CanonBullet;

    public GameObject TemuMegalodon;
    public bool temuSchwimmtRein;

    public Transform TentakelRadPivot;
    /// <summary>
    /// Target z angle for the tentacle wheel. FixedUpdate turns the pivot toward it while
    /// rotateFrontalTentakelRad is set.
    /// </summary>
    private float zRotFrontalTentakelRad = -45f;
    public bool rotateFrontalTentakelRad;

    public Transform OctoPosUp;
    public Transform OctoPosMid;
    public float speedWhenChargingDown;
    public bool chargeDownOnGround;
    public bool moveUp;
    public bool moveDown;

    public GameObject Octo_VonSeite_Rechts;
    public GameObject Octo_VonSeite_Links;
    public GameObject Collider_ChargeDown;
    public bool moveInMidAfterStunned;
    public GameObject OctoShadow;

    public Vector2 OctoPosImGesprächNachTod;
    public Vector2 MakiPosImGesprächNachTod;
    public bool OctoHautAb;
    public bool shadowFollowPlayer;
    public bool isDead;

    public Animator TürAnim;
    public GameObject GlasKuppel;
    public Octo_Bossfight_Manager manager;

    public AudioSource ScreamLongAudio;
    public AudioSource AttackScreamAudio;

    // Start is called before the first frame update
    public void Start()
    {
        // Health bar, health value and rigidbody must be set up before the tentacle coroutine and
        // the kinematic flag use them below.
        bossHealthBar.maxValue = maxLife;
        bossHealthBar.value = maxLife;
        life = maxLife;
        rb = GetComponent<Rigidbody2D>();

        StartCoroutine(activateTentakelVersetzt());
        transform.position = OctoPosNachCutscene;
        // Kinematic, so the body stays where it is placed and only moves through scripted velocity
        // or position changes.
        rb.isKinematic = true;
        Octo_Seitlich.SetActive(true);
        Octo_Frontal.SetActive(false);

        //dialogue
        sentences = new Queue<string>();
    }

    public void Hurt(int dmg)
    {
        // Damage is ignored while the shield object is active or after death. This makes the whole
        // shield phase invulnerable.
        if(this.SchutzSchild.activeInHierarchy == false && !isDead)
        {
            life -= dmg;
            bossHealthBar.GetComponentInParent<Animator>().SetTrigger("Hurt");
            foreach (SpriteRenderer r in spritesToHighlight)
            {
                // The highlight material is looked up on every hit. resetMat swaps it back 0.2 s
                // later.
                r.material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().hurtMat;
            }
            Invoke("resetMat", 0.2f);
            // StopAllCoroutines cancels any running attack chain before the cutscene. If one hit
            // drops life to 0 or below in phase 1, both blocks run. The second StopAllCoroutines
            // then ends the shield coroutine right after it has set phase to 2, and Die takes
            // over.
            if (life <= lifeBeforeSchildActive && phase == 1)
            {
                StopAllCoroutines();
                StartCoroutine(SchutzschildAktiv());
            }
            if (life <= 0)
            {
                StopAllCoroutines();
                // Cancels the pending resetMat. Die restores the normal material itself.
                CancelInvoke();
                StartCoroutine(Die());
            }
        }
    }

    public IEnumerator Die()
    {
        isDead = true;

        rb.velocity = new Vector2(0,0);
        p.canMove = false;
        p.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);

        // Hit-stop: time is frozen for half a real second. The wait must be realtime because a
        // scaled wait would never finish while timeScale is 0.
        Time.timeScale = 0;
        yield return new WaitForSecondsRealtime(0.5f);
        Time.timeScale = 1f;

        foreach (SpriteRenderer r in spritesToHighlight)
        {
            r.material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;
        }

        yield return new WaitForSeconds(0.5f);

        // The white screen covers the jump in positions and the swap of tentacle sets that follow,
        // until it is turned off again below.
        WhiteScreen.SetActive(true);

        yield return new WaitForSeconds(0.5f);

        headAnim_Frontal.SetTrigger("Stunned");
        TentakelRadPivot.gameObject.SetActive(false);

        foreach (GameObject t in Tentakel_Frontal_Falling)
        {
            t.SetActive(false);
        }
        foreach (GameObject t in Tentakel_Frontal)
        {
            t.SetActive(true);
        }

        transform.position = OctoPosImGesprächNachTod;
        p.transform.position = MakiPosImGesprächNachTod;

        yield return new WaitForSeconds(0.5f);

        WhiteScreen.SetActive(false);
        bossHealthBar.gameObject.SetActive(false);

        yield return new WaitForSeconds(0.5f);

        // This dialog leads to OctoHautAbNachKampf through deactivateDialogueUI.
        startDialogueVorKampf("NachVermeintlichemTod");
    }

    public IEnumerator SchutzschildAktiv()
    {
        // Set before the first yield, so later hits under the threshold no longer restart this
        // cutscene.
        phase = 2;

        p.canMove = false;
        p.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);

        yield return new WaitForSeconds(0.5f);
        
        ScreamLongAudio.Play();
        headAnim.SetTrigger("Schrei");
        Camera.main.GetComponent<CamerFollow>().StartShake(1.8f, 0.5f);

        yield return new WaitForSeconds(0.15f);

        schreiVFX.Play();

        yield return new WaitForSeconds(0.5f);

        WhiteScreen.SetActive(true);

        yield return new WaitForSeconds(0.5f);


        // Everything from here until the screen clears happens behind the white screen. The shield
        // is turned on, both characters are put back at their start positions, and the scale and
        // turnedRight are reset together so TurnDirection stays in step.
        this.SchutzSchild.SetActive(true);
        p.transform.position = MakiPosNachCutscene;
        transform.position = OctoPosNachCutscene;
        transform.localScale = new Vector3(0.89f, 0.89f, 0.89f); turnedRight = true;
        headAnim.SetTrigger("Recover");
        for (int i = 0; i < Tentakel.Length; i++)
        {
            Tentakel[i].GetComponent<Animator>().SetTrigger("Recover");
        }


        yield return new WaitForSeconds(0.7f);
        schreiVFX.Stop();

        yield return new WaitForSeconds(0.4f);

        WhiteScreen.SetActive(false);
        startDialogueVorKampf("NachSchildAktivierung");
    }

    /// <summary>
    /// Ends the fight after the death dialog. It switches to the fleeing tentacles and sets
    /// OctoHautAb, so FixedUpdate pushes the body up at 14 units/s for two seconds. It then writes
    /// the progress flags and a fixed respawn room and position into the save, saves, hands control
    /// to the manager and deactivates the boss object.
    /// </summary>
    public IEnumerator OctoHautAbNachKampf()
    {
        headAnim_Frontal.SetTrigger("Recover");

        foreach (GameObject t in Tentakel_Frontal_Falling)
        {
            t.SetActive(false);
        }
        foreach (GameObject t in Tentakel_Frontal)
        {
            t.SetActive(false);
        }
        foreach (GameObject t in Tentakel_Frontal_Flucht)
        {
            t.SetActive(true);
        }


        OctoHautAb = true;

        yield return new WaitForSeconds(2f);

        p.save.Octo2DBesiegt = true;
        p.save.OctoFinalBesiegt = false;
        p.save.currentSavedDungeon = 8;
        p.save.currentSavedRoom_OctosTempel = 1;
        p.save.SavedPos_OctosTempel[0] = 100.98f;
        p.save.SavedPos_OctosTempel[1] = 147.58f;
        p.save.SavedPos_OctosTempel[2] = 0;
        p.SaveWithOutPosition();

        p.canMove = true;
        manager.stageNach2DOctoKampf();

        transform.gameObject.SetActive(false);
    }

    /// <summary>
    /// The string parameter hides the int field phase, so every use of phase inside this method
    /// means the dialog name. The player is frozen and the UI shown before the lines are queued.
    /// The first line is displayed at once through DisplayNextSentence.
    /// </summary>
    public void startDialogueVorKampf(string phase)
    {
        p.canMove = false;
        p.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);

        Cursor.visible = true;
        DialogueAnim.gameObject.SetActive(true);

        // Only the swim-in dialog shows a hidden name with a black-tinted icon. All other dialogs
        // use the boss name and a white icon.
        if (phase == "TemuKommtSchwimmtRein")
        {
            nameText.text = "????";
            dialogueIcon.sprite = TemuDialogueIcon;
            dialogueIcon.color = Color.black;
        }
        else
        {
            nameText.text = "Octavius";
            dialogueIcon.sprite = OctoDialogueIcon;
            dialogueIcon.color = Color.white;
        }

        // Clearing first stops leftover lines of an earlier dialog from being shown in this one.
        sentences.Clear();

        TapToContinue = false;


        if(phase == "NachSchildAktivierung")
        {
            if(PlayerPrefs.GetInt("Sprache") == 0)
            {
                foreach (string s in Strang_NachSchildAktivierung_Englisch)
                {
                    sentences.Enqueue(s);
                }
            }
            if (PlayerPrefs.GetInt("Sprache") == 1)
            {
                foreach (string s in Strang_NachSchildAktivierung)
                {
                    sentences.Enqueue(s);
                }
            }
            
        }
        else if (phase == "IchBinZuStarkGibAuf")
        {
            if (PlayerPrefs.GetInt("Sprache") == 0)
            {
                foreach (string s in Strang_SiehstDuIchBinZuStark_Englisch)
                {
                    sentences.Enqueue(s);
                }
            }
            if (PlayerPrefs.GetInt("Sprache") == 1)
            {
                foreach (string s in Strang_SiehstDuIchBinZuStark)
                {
                    sentences.Enqueue(s);
                }
            }
            
        }
        else if (phase == "NachVermeintlichemTod")
        {
            if (PlayerPrefs.GetInt("Sprache") == 0)
            {
                foreach (string s in Strang_NachBossTodUnterWasser_Englisch)
                {
                    sentences.Enqueue(s);
                }
            }
            if (PlayerPrefs.GetInt("Sprache") == 1)
            {
                foreach (string s in Strang_NachBossTodUnterWasser)
                {
                    sentences.Enqueue(s);
                }
            }
            
        }
        else if (phase == "TemuKommtSchwimmtRein")
        {
            if (PlayerPrefs.GetInt("Sprache") == 0)
            {
                foreach (string s in Strang_TemuKommtInsBild_Englisch)
                {
                    sentences.Enqueue(s);
                }
            }
            if (PlayerPrefs.GetInt("Sprache") == 1)
            {
                foreach (string s in Strang_TemuKommtInsBild)
                {
                    sentences.Enqueue(s);
                }
            }
            
        }
        else if (phase == "NaGutDannEbenOhneSchild")
        {
            if (PlayerPrefs.GetInt("Sprache") == 0)
            {
                foreach (string s in Strang_NaGutDannEbenOhneSchild_Englisch)
                {
                    sentences.Enqueue(s);
                }
            }
            if (PlayerPrefs.GetInt("Sprache") == 1)
            {
                foreach (string s in Strang_NaGutDannEbenOhneSchild)
                {
                    sentences.Enqueue(s);
                }
            }
            
        }


        currentDialogPhase = phase;
        DisplayNextSentence();
    }

    public void DisplayNextSentence()
    {
        // The typing sound plays on every advance, including the final one that only ends the
        // dialog.
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Dialog_Tippen(1f);
        TapToContinue = false;

        // An empty queue ends the dialog.
        if(sentences.Count == 0 || sentences == null)
        {
            EndDialogue();
            return;
        }

        string sentence = sentences.Dequeue();
        dialogueText.text = sentence;
        TapIndicator.SetActive(true);
        TapToContinue = true;
    }

    public void EndDialogue()
    {
        // This dialog leads straight into the next one without hiding the UI, so
        // deactivateDialogueUI never sees this phase.
        if(currentDialogPhase == "IchBinZuStarkGibAuf")
        {
            startDialogueVorKampf("TemuKommtSchwimmtRein");
        }
        else
        {
            Cursor.visible = false;
            DialogueAnim.GetComponent<Animator>().SetTrigger("Out");
            // The 0.3 s delay lets the "Out" animation play before the UI is deactivated and the
            // next fight step starts.
            Invoke("deactivateDialogueUI", 0.3f);
        }
        
    }

    /// <summary>
    /// Resumes the fight based on which dialog just ended. The cannonball attack and the tentacle
    /// wheel also give movement back to the player. The swim-in phase starts the swimming object,
    /// which FixedUpdate then moves.
    /// </summary>
    public void deactivateDialogueUI()
    {
        DialogueAnim.gameObject.SetActive(false);

        if(currentDialogPhase == "NachSchildAktivierung")
        {
            p.canMove = true;
            StartCoroutine(CanonBallAttack());
        }
        else if(currentDialogPhase == "TemuKommtSchwimmtRein")
        {
            TemuMegalodon.SetActive(true);
            temuSchwimmtRein = true;
        }
        else if(currentDialogPhase == "NaGutDannEbenOhneSchild")
        {
            p.canMove = true;
            StartCoroutine(TentakelRad());
        }
        else if(currentDialogPhase == "NachVermeintlichemTod")
        {
            StartCoroutine(OctoHautAbNachKampf());
        }
    }

    public void resetMat()
    {
        foreach (SpriteRenderer r in spritesToHighlight)
        {
            r.material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;
        }
    }

    // Update is called once per frame
    void Update()
    {
        bossHealthBar.value = life;

        // Because && binds tighter than ||, each of the three inputs counts only while
        // TapToContinue is set and the dialog UI is active. Clearing the flag first means two
        // inputs in the same frame advance only one line.
        if (TapToContinue && Input.GetKeyDown(KeyCode.Space) && DialogueAnim.gameObject.activeInHierarchy || 
            TapToContinue && Input.GetButtonDown("ControllerJump") && DialogueAnim.gameObject.activeInHierarchy ||
             TapToContinue && Input.GetMouseButtonDown(0) && DialogueAnim.gameObject.activeInHierarchy)
        {
            TapToContinue = false;
            DisplayNextSentence();
        }

        // FixedUpdate keeps setting the vertical speed while these flags are set. Update clears
        // them and stops the body once it reaches or passes the mid or upper marker.
        if(moveDown && transform.position.y <= OctoPosMid.position.y)
        {
            moveDown = false;
            rb.velocity = new Vector2(0, 0);
        }
        if (moveUp && transform.position.y >= OctoPosUp.position.y)
        {
            moveUp = false;
            rb.velocity = new Vector2(0, 0);
        }

        
        // When the body is within 0.2 units of the water position after a charge, the return ends
        // and the wheel attack starts again. This closes the front-view attack loop.
        if (moveInMidAfterStunned && Vector2.Distance(transform.position, OctoPosImWasser) <= 0.2f)
        {
            OctoShadow.SetActive(false);

            moveInMidAfterStunned = false;
            rb.velocity = new Vector2(0, 0);
            StartCoroutine(TentakelRad());
        }


        // Only x follows the target, and the shadow keeps its own y. Each frame it covers 20% of
        // the remaining gap: a 10-unit gap shrinks to 8, then 6.4. It follows the player while
        // shadowFollowPlayer is set, otherwise the boss.
        if (OctoShadow.activeInHierarchy)
        {
            Transform referenceToFollow = transform;
            if (shadowFollowPlayer) referenceToFollow = p.transform;
            OctoShadow.transform.position = Vector2.Lerp(OctoShadow.transform.position, new Vector2(referenceToFollow.position.x, OctoShadow.transform.position.y), 0.2f);
        }
        
    }

    private void FixedUpdate()
    {
        // Velocity is written every physics step so the swimming object keeps a constant 20
        // units/s to the left until ExplosionWennTemuGegenSchildSchwimmt deactivates it.
        if (temuSchwimmtRein)
        {
            TemuMegalodon.GetComponent<Rigidbody2D>().velocity = Vector2.left * 20f;
        }

        if (rotateFrontalTentakelRad)
        {
            // DeltaAngle returns the wrapped difference current minus target. While that is
            // positive, the pivot turns 4° clockwise per step. From -45 toward -90 this takes 12
            // steps and ends at -93, so each stop can be up to 4° past its target. TentakelRad
            // also clears the flag after 0.5 s.
            if (Mathf.DeltaAngle(zRotFrontalTentakelRad, TentakelRadPivot.transform.eulerAngles.z) > 0)
            {
                TentakelRadPivot.transform.Rotate(new Vector3(0, 0, -4f));
            }
            else
            {
                rotateFrontalTentakelRad = false;
            }
        }

        if (chargeDownOnGround)
        {
            //mit force unten gegen die Wand
            rb.velocity = Vector2.down * speedWhenChargingDown;
        }

        // Only one of these velocity writes should be active at a time. When several flags are
        // set, the last block in this method decides the velocity.
        if (moveDown)
        {
            rb.velocity = Vector2.down * 9f;
        }
        if (moveUp)
        {
            rb.velocity = Vector2.up * 9f;
        }

        if (moveInMidAfterStunned)
        {
            Vector2 direction = OctoPosImWasser - new Vector2(transform.position.x, transform.position.y);
            direction.Normalize();
            rb.velocity = direction * 10f;
        }

        if (OctoHautAb)
        {
            rb.velocity = Vector2.up * 14f;
        }
    }

    /// <summary>
    /// Switches from part one to part two behind the white screen. The shield is removed and the
    /// player is put into reef-shark swimming: shark collider, no gravity, no jump script,
    /// rotations reset. The boss changes to the front view at the water position, and the front
    /// tentacles appear one by one, 0.1 s apart.
    /// </summary>
    public IEnumerator ExplosionWennTemuGegenSchildSchwimmt()
    {
        yield return new WaitForSeconds(0.5f);

        WhiteScreen.SetActive(true);

        yield return new WaitForSeconds(0.5f);

        SchutzSchild.SetActive(false);
        p.currentHai = Player.Haie.Riffhai;

        p.movement.canCollideWithWater = false;
        p.movement.SwitchToSharkCollider();
        p.movement.swimming = true;
        p.movement.TestAnim.SetTrigger("RiffhaiSwim");
        p.GetComponent<Rigidbody2D>().gravityScale = 0;
        p.GetComponent<Betterjump>().enabled = false;
        p.transform.rotation = Quaternion.Euler(0,0,0);
        p.transform.GetChild(0).transform.localRotation = Quaternion.Euler(0,0,-90);
        TemuMegalodon.SetActive(false);
        Octo_Seitlich.SetActive(false);
        Octo_Frontal.SetActive(true);
        this.transform.position = OctoPosImWasser;
        rb.isKinematic = true;

        manager.stageKaputt();

        // All are hidden first so the loop below can show them one at a time.
        foreach (GameObject t in Tentakel_Frontal)
        {
            t.SetActive(false);
        }
        foreach (GameObject t in Tentakel_Frontal)
        {
            t.SetActive(true);
            yield return new WaitForSeconds(0.1f);
        }

        yield return new WaitForSeconds(0.4f);

        WhiteScreen.SetActive(false);
        p.canMove = false;

        startDialogueVorKampf("NaGutDannEbenOhneSchild");
    }

    /// <summary>
    /// Hides all side tentacles, then shows them one by one 0.15 s apart. With four tentacles the
    /// last one appears after 0.45 s and the coroutine ends 0.15 s later.
    /// </summary>
    public IEnumerator activateTentakelVersetzt()
    {
        foreach (GameObject t in Tentakel)
        {
            t.SetActive(false);
        }
        foreach (GameObject t in Tentakel)
        {
            t.SetActive(true);
            yield return new WaitForSeconds(0.15f);
        }
        
    }

    public void StunnedAfterBallHit()
    {
        // Damage comes first. If this hit crosses the shield threshold, Hurt has already started
        // the cutscene, and the check below skips the stun so RecoverAfterStun cannot restart the
        // attack loop.
        Hurt(12);
        if (life > lifeBeforeSchildActive)
        {
            foreach (GameObject t in Tentakel)
            {
                t.GetComponent<Animator>().SetTrigger("Stunned");
            }
            headAnim.SetTrigger("Stunned");
            // The stunned boss stops being checked through this collider until RecoverAfterStun
            // turns it back on.
            colliderFürsChecken.enabled = false;
            StartCoroutine(RecoverAfterStun());
        }
        
    }

    /// <summary>
    /// After 5 s the head and each tentacle recover 0.15 s apart. The collider comes back on only
    /// once all have recovered, and then the whip attack restarts.
    /// </summary>
    public IEnumerator RecoverAfterStun()
    {
        yield return new WaitForSeconds(5f);
        headAnim.SetTrigger("Recover");
        for (int i = 0; i < Tentakel.Length; i++)
        {
            Tentakel[i].GetComponent<Animator>().SetTrigger("Recover");
            yield return new WaitForSeconds(0.15f);
        }
        colliderFürsChecken.enabled = true;
        StartCoroutine(TentakelPeitsche());
    }

    public void StartBattle()
    {
        StartCoroutine(TentakelPeitsche());
    }

    /// <summary>
    /// Two whip strikes, each 0.8 s wind-up plus 0.2 s scream lead, then 1 s before the bullet, so
    /// 3 s in all. Nothing here loops. The chain continues only when something calls
    /// afterBulletAttack.
    /// </summary>
    public IEnumerator TentakelPeitsche()
    {
        yield return new WaitForSeconds(0.8f);
        AttackScreamAudio.Play();
        headAnim.SetTrigger("Attack");
        yield return new WaitForSeconds(0.2f);
        Tentakel[0].GetComponent<Animator>().SetTrigger("Attack");


        yield return new WaitForSeconds(0.8f);
        AttackScreamAudio.Play();
        headAnim.SetTrigger("Attack");
        yield return new WaitForSeconds(0.2f);
        Tentakel[1].GetComponent<Animator>().SetTrigger("Attack");


        yield return new WaitForSeconds(1f);
        StartCoroutine(ShootBullet());
    }

    public IEnumerator ShootBullet()
    {
        headAnim.SetTrigger("Attack");
        AttackScreamAudio.Play();
        yield return new WaitForSeconds(0.4f);
        currentBullet = Instantiate(Bullet, ShootPoint.position, Quaternion.Euler(90,0,0));
        currentBullet.GetComponent<Octo_Bullet>().Octo = ShootPoint;
    }

    public void afterBulletAttack()
    {
        StartCoroutine(TentakelPeitsche());
    }

    /// <summary>
    /// Volleys repeat every second in a four-step cycle kept in counter: two balls, one ball, three
    /// balls, then one flat long shot, then back to the start. The shots differ only in their
    /// impulse vectors. When the volley count passes 9, the loop starts the next dialog and breaks.
    /// </summary>
    public IEnumerator CanonBallAttack()
    {
        yield return new WaitForSeconds(1f);
        int counter = 0;
        while (true)
        {
            if(canonBulletsBeforeCutscene <= 9)
            {
                headAnim.SetTrigger("Attack");

                if (counter == 0)
                {
                    AttackScreamAudio.Play();
                    GameObject g = Instantiate(CanonBullet, ShootPoint.position, Quaternion.Euler(90, 0, 0));
                    g.GetComponent<Rigidbody2D>().AddForce(new Vector2(4, 18), ForceMode2D.Impulse);
                    GameObject g2 = Instantiate(CanonBullet, ShootPoint.position, Quaternion.Euler(90, 0, 0));
                    g2.GetComponent<Rigidbody2D>().AddForce(new Vector2(10, 18), ForceMode2D.Impulse);
                    counter += 1;
                }
                else if (counter == 1)
                {
                    AttackScreamAudio.Play();
                    GameObject k = Instantiate(CanonBullet, ShootPoint.position, Quaternion.Euler(90, 0, 0));
                    k.GetComponent<Rigidbody2D>().AddForce(new Vector2(7, 18), ForceMode2D.Impulse);
                    counter += 1;
                }
                else if (counter == 2)
                {
                    AttackScreamAudio.Play();
                    GameObject L = Instantiate(CanonBullet, ShootPoint.position, Quaternion.Euler(90, 0, 0));
                    L.GetComponent<Rigidbody2D>().AddForce(new Vector2(4, 18), ForceMode2D.Impulse);
                    GameObject L2 = Instantiate(CanonBullet, ShootPoint.position, Quaternion.Euler(90, 0, 0));
                    L2.GetComponent<Rigidbody2D>().AddForce(new Vector2(7, 18), ForceMode2D.Impulse);
                    GameObject L3 = Instantiate(CanonBullet, ShootPoint.position, Quaternion.Euler(90, 0, 0));
                    L3.GetComponent<Rigidbody2D>().AddForce(new Vector2(10, 18), ForceMode2D.Impulse);
                    counter += 1;
                }
                else if (counter == 3)
                {
                    //hier der lange Schuss
                    AttackScreamAudio.Play();
                    GameObject L3 = Instantiate(CanonBullet, ShootPoint.position, Quaternion.Euler(90, 0, 0));
                    L3.GetComponent<Rigidbody2D>().AddForce(new Vector2(18, 3), ForceMode2D.Impulse);
                    counter = 0;
                }
                
            }
            else
            {
                // This dialog chains into the swim-in dialog through EndDialogue.
                startDialogueVorKampf("IchBinZuStarkGibAuf");
                break;
            }
            canonBulletsBeforeCutscene += 1;
            yield return new WaitForSeconds(1f);
        }
    }


    /// <summary>
    /// Five rounds. Each round sets a target 45° further than the last (-90, -135, -180, -225,
    /// -270) and lets FixedUpdate turn the wheel for 0.5 s. After a 0.3 s pause every child of the
    /// pivot attacks and the scream plays, then 1 s passes. After five rounds it hands over to
    /// HochSchwimmenUndSeitlichRein.
    /// </summary>
    public IEnumerator TentakelRad()
    {
        yield return new WaitForSeconds(0.5f);

        foreach (GameObject t in Tentakel_Frontal)
        {
            t.SetActive(false);
        }

        TentakelRadPivot.gameObject.SetActive(true);

        zRotFrontalTentakelRad = -45 - 45;
        rotateFrontalTentakelRad = true;

        yield return new WaitForSeconds(0.5f);

        rotateFrontalTentakelRad = false;
        yield return new WaitForSeconds(0.3f);

        foreach (Transform t in TentakelRadPivot)
        {
            t.GetComponent<Animator>().SetTrigger("Attack");
        }
        AttackScreamAudio.Play();
        yield return new WaitForSeconds(1f);
        zRotFrontalTentakelRad = -45 - 90;
        rotateFrontalTentakelRad = true;

        yield return new WaitForSeconds(0.5f);

        rotateFrontalTentakelRad = false;
        yield return new WaitForSeconds(0.3f);

        foreach (Transform t in TentakelRadPivot)
        {
            t.GetComponent<Animator>().SetTrigger("Attack");
        }
        AttackScreamAudio.Play();
        yield return new WaitForSeconds(1f);
        zRotFrontalTentakelRad = -45 - 135;
        rotateFrontalTentakelRad = true;

        yield return new WaitForSeconds(0.5f);

        rotateFrontalTentakelRad = false;
        yield return new WaitForSeconds(0.3f);

        foreach (Transform t in TentakelRadPivot)
        {
            t.GetComponent<Animator>().SetTrigger("Attack");
        }
        AttackScreamAudio.Play();
        yield return new WaitForSeconds(1f);
        zRotFrontalTentakelRad = -45 - 180;
        rotateFrontalTentakelRad = true;

        yield return new WaitForSeconds(0.5f);

        rotateFrontalTentakelRad = false;
        yield return new WaitForSeconds(0.3f);

        foreach (Transform t in TentakelRadPivot)
        {
            t.GetComponent<Animator>().SetTrigger("Attack");
        }
        AttackScreamAudio.Play();
        yield return new WaitForSeconds(1f);
        zRotFrontalTentakelRad = -45 - 225;
        rotateFrontalTentakelRad = true;

        yield return new WaitForSeconds(0.5f);

        rotateFrontalTentakelRad = false;
        yield return new WaitForSeconds(0.3f);

        foreach (Transform t in TentakelRadPivot)
        {
            t.GetComponent<Animator>().SetTrigger("Attack");
        }
        AttackScreamAudio.Play();
        yield return new WaitForSeconds(1f);

        StartCoroutine(HochSchwimmenUndSeitlichRein());
    }

    public IEnumerator HochSchwimmenUndSeitlichRein()
    {
        // Non-kinematic so the velocities from FixedUpdate move the body during the rise and the
        // charge that follows.
        rb.isKinematic = false;

        TentakelRadPivot.gameObject.SetActive(false);
        foreach (GameObject t in Tentakel_Frontal)
        {
            t.SetActive(true);
            yield return new WaitForSeconds(0.15f);
        }

        // Rises at 9 units/s until Update stops it at OctoPosUp. The flag is cleared after 2 s
        // anyway.
        moveUp = true;

        yield return new WaitForSeconds(2f);

        moveUp = false;

        // The integer Range excludes its upper bound, so rando is 0 or 1. It picks which side
        // appears first, and each side shows for 3 s.
        int rando = Random.Range(0, 2);

        if(rando == 0)
        {
            Octo_VonSeite_Links.SetActive(true);
            yield return new WaitForSeconds(3f);

            Octo_VonSeite_Links.SetActive(false);
            Octo_VonSeite_Rechts.SetActive(true);
            yield return new WaitForSeconds(3f);

            Octo_VonSeite_Rechts.SetActive(false);
        }
        if (rando == 1)
        {
            Octo_VonSeite_Rechts.SetActive(true);
            yield return new WaitForSeconds(3f);

            Octo_VonSeite_Rechts.SetActive(false);
            Octo_VonSeite_Links.SetActive(true);
            yield return new WaitForSeconds(3f);

            Octo_VonSeite_Links.SetActive(false);
        }

        StartCoroutine(ChargeDownWardsPlayer());
    }

    /// <summary>
    /// The shadow tracks the player for 3 s. The boss is then moved above the player's x, and after
    /// 0.5 s it charges down. The charge ends in OnTriggerEnter2D.
    /// </summary>
    public IEnumerator ChargeDownWardsPlayer()
    {
        OctoShadow.SetActive(true);
        shadowFollowPlayer = true;
        yield return new WaitForSeconds(3f);
        shadowFollowPlayer = false;

        foreach(GameObject t in Tentakel_Frontal)
        {
            t.SetActive(false);
        }
        TentakelRadPivot.gameObject.SetActive(false);
        foreach (GameObject t in Tentakel_Frontal_Falling)
        {
            t.SetActive(true);
        }

        // Only x changes. The shadow, now following the boss, stays at the same x because the boss
        // took the player's position.
        transform.position = new Vector2(p.transform.position.x, transform.position.y);

        yield return new WaitForSeconds(0.5f);
        ScreamLongAudio.Play();
        chargeDownOnGround = true;
        Collider_ChargeDown.SetActive(true);
        
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Reacts only while charging and only to objects on layer 8. The boss is stopped, made
        // kinematic again and placed at a fixed height, then stunned for 4 s before
        // RecoverFromChargeDown.
        if(collision.gameObject.layer == 8 && chargeDownOnGround)
        {
            OctoShadow.SetActive(false);

            chargeDownOnGround = false;
            rb.isKinematic = true;
            rb.velocity = new Vector2(0, 0);
            transform.position = new Vector2(transform.position.x, 144.184f);

            GameObject.FindWithTag("Sound").GetComponent<SoundManager>().StoneBreak(transform.position);

            Camera.main.GetComponent<CamerFollow>().StartShake(0.4f, 1f);
            headAnim_Frontal.SetTrigger("Stunned");
            Collider_ChargeDown.SetActive(false);
            foreach(GameObject t in Tentakel_Frontal_Falling)
            {
                t.GetComponent<Animator>().SetTrigger("FallOnGround");
            }

            Invoke("RecoverFromChargeDown", 4f);
        }
    }

    /// <summary>
    /// Swaps the fallen tentacles back to the idle set and sets moveInMidAfterStunned. FixedUpdate
    /// then steers the body toward the water position at 10 units/s until Update sees it arrive.
    /// </summary>
    public void RecoverFromChargeDown()
    {
        Collider_ChargeDown.SetActive(false);
        foreach (GameObject t in Tentakel_Frontal)
        {
            t.SetActive(true);
        }
        foreach (GameObject t in Tentakel_Frontal_Falling)
        {
            t.SetActive(false);
        }
        headAnim_Frontal.SetTrigger("Recover");
        moveInMidAfterStunned = true;
    }

    /// <summary>
    /// Mirrors the boss by flipping the sign of the x scale at 0.89, and keeps turnedRight matching
    /// the new facing.
    /// </summary>
    public void TurnDirection()
    {
        if(turnedRight)
        {
            transform.localScale = new Vector3(-0.89f, 0.89f, 0.89f);
        }
        else
        {
            transform.localScale = new Vector3(0.89f, 0.89f, 0.89f);
        }
        turnedRight = !turnedRight;
    }

    public void CloseAttack()
    {
        // Starts the close-range attack animation on the first side tentacle only.
        Tentakel[0].GetComponent<Animator>().SetTrigger("Nahkampf");
    }
}
