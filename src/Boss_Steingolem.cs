/*
 * Runs a two-phase boss fight and the slideshow cutscene that follows the boss's death, then
 * writes save data and loads another scene. BossMoveIn sets moveUpAtStart. FixedUpdate turns that
 * flag into upward body velocity, and Update notices arrival at idlePosInBattle and starts
 * IntroSequenz. IntroSequenz starts a chain of coroutines in which each attack starts the next, in
 * the order Faust, Erschaffe, HändeFliegenSeitlich, KopfStampftAufBoden, then back to Faust, so
 * the chain repeats until Hurt stops it. Coroutines and the per-frame methods share boolean flags
 * such as spawnFelsen, bossChargedFürKopfStampfer, bossRastAufBoden and moveDownAtEnd. Coroutines
 * set these flags, and Update and FixedUpdate act on them each frame. Hurt is the only method here
 * that breaks the chain; it stops every coroutine and starts either the phase-2 scream or the
 * death sequence.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Rendering.Universal;
using UnityEngine.UI;
using UnityEngine.Video;

/// <summary>
/// None of the serialized references is null-checked, so each one used by Start, Update or a
/// coroutine must be assigned before the fight runs.
/// </summary>
public class Boss_Steingolem : MonoBehaviour
{
    public int maxLife;
    /// <summary>
    /// Start resets this to maxLife, Hurt lowers it, and Update copies it into healthBar every
    /// frame.
    /// </summary>
    public int life;
    /// <summary>
    /// Hurt switches to phase 2 once, on the first hit that leaves life at or below this value but
    /// still above zero. For example, with lifeForPhase2 = 50, a hit taking life from 55 to 48
    /// starts phase 2, while a hit taking it from 55 to -5 goes straight to SteinBoss_Die.
    /// </summary>
    public int lifeForPhase2;

    [Space]
    public bool moveUpAtStart;
    /// <summary>
    /// Start places the body here, and the climb begins from this point.
    /// </summary>
    public Transform startPosBeforeBattle;
    public Transform idlePosInBattle;

    [Space]

    public Transform HandPosObenBeiFaustPunch;
    /// <summary>
    /// Update stops the rising head once its y reaches this transform's y.
    /// </summary>
    public Transform kopfObenBeiChargePos;

    /// <summary>
    /// Hands and head are teleported back to these positions whenever an attack, the phase change
    /// or the death sequence resets them.
    /// </summary>
    public Transform Hand_Rechts_DefaultPos, Hand_Links_DefaultPos, kopfDefaultPos;

    /// <summary>
    /// Body rigidbody, whose velocity is set only by FixedUpdate and Update.
    /// </summary>
    public Rigidbody2D rb;
    /// <summary>
    /// The head is driven through this Animator's own transform and Rigidbody2D as well as its
    /// triggers, "Schrei" for screams and "Attack" before attacks. Start disables it, and
    /// BossMoveIn enables it again.
    /// </summary>
    public Animator KopfAnim;
    /// <summary>
    /// Overlay shown during intro, phase change and death. Its "EndEvent" trigger is set shortly
    /// before the object is hidden or the slideshow starts.
    /// </summary>
    public Animator CutsceneUI;
    /// <summary>
    /// Hidden whenever CutsceneUI is shown, and shown again when the overlay is dismissed.
    /// </summary>
    public GameObject playerUI;
    [Space]

    public Boss_Steingolem_Hand handR;
    public Boss_Steingolem_Hand handL;

    /// <summary>
    /// Attacks first deactivate every child of both hands and then activate one of these pairs, so
    /// only the chosen pair stays visible.
    /// </summary>
    public GameObject FaustR, FaustL;
    public GameObject KrabbelhandR, KrabbelhandL;
    public GameObject SchafferHandR, SchafferHandL;

    [Space]
    [Header("Werte")]

    public float faustFollowPlayerSpeed;
    public float faustChargeDownSpeed;
    public float KrabbelHandFlySpeed;

    /// <summary>
    /// FixedUpdate uses this as the head's upward speed while bossChargedFürKopfStampfer is true,
    /// and it is also scaled by 1.5 in phase 2.
    /// </summary>
    public float KopfFliegtHochSpeed;
    /// <summary>
    /// FixedUpdate uses this as the head's downward speed while bossRastAufBoden is true, and it is
    /// also scaled by 1.5 in phase 2.
    /// </summary>
    public float KopfStampftAufBodenSpeed;

    [Space]
    public ParticleSystem FeuerBallQuelle;
    /// <summary>
    /// Prefab whose SteinGolem_Feuerball component gets speed and dir right after each Instantiate.
    /// </summary>
    public GameObject Feuerball;
    /// <summary>
    /// Each point spawns one fireball per volley, and the fireball flies along that point's right
    /// axis.
    /// </summary>
    public Transform[] feuerballSpawnPoints;

    [Space]
    [Header("Meteor Spawning")]
    public bool spawnFelsen;

    /// <summary>
    /// Seconds between meteors while spawnFelsen is true.
    /// </summary>
    public float timeBetweenFelsSpawns;
    /// <summary>
    /// Grows every frame and resets to 0 when a meteor spawns.
    /// </summary>
    private float timerBetweenFelsSpawns;

    /// <summary>
    /// The meteor x range runs from felsSpawnL.x to felsSpawnR.x, and the spawn y is always
    /// felsSpawnL.y.
    /// </summary>
    public Transform felsSpawnL, felsSpawnR;

    [Space]

    public GameObject Meteor;

    [Space]
    public bool bossChargedFürKopfStampfer;
    /// <summary>
    /// While true, FixedUpdate pushes the head down every physics step. If both head flags are true
    /// at once, the upward assignment comes later in FixedUpdate and wins.
    /// </summary>
    public bool bossRastAufBoden;

    [Space]
    public PolygonCollider2D krabbelHandLCollider;
    public PolygonCollider2D krabbelHandRCollider;

    /// <summary>
    /// The two Faust colliders are enabled only during Faust attacks.
    /// </summary>
    public BoxCollider2D faustRechtsCollider;
    public BoxCollider2D faustLinksCollider;

    /// <summary>
    /// Max value comes from maxLife in Start. The Animator on its parent receives "Hurt" on every
    /// hit.
    /// </summary>
    public Slider healthBar;

    /// <summary>
    /// inVorderGrund is called before each slam and inHintergrund after it, at start and at the
    /// phase change.
    /// </summary>
    public Boss_Steingolem_Kopf_AnimationEvents kopfLogic;

    /// <summary>
    /// Played together for 2 seconds in the phase-2 scream and the death scream.
    /// </summary>
    public ParticleSystem[] feuerSchreiVFXs;

    /// <summary>
    /// During death each explosion object is activated in turn, and the matching part from the next
    /// line is deactivated, except the upper body, which only explodes.
    /// </summary>
    public GameObject Explosion_HandR, Explosion_HandL, Explosion_Kopf, Explosion_Oberkörper;
    public GameObject HandR, HandL, Kopf;
    /// <summary>
    /// Set at the end of SteinBoss_Die. FixedUpdate then lowers the body at 4 units per second
    /// until Update sees the threshold y.
    /// </summary>
    public bool moveDownAtEnd;

    [Space]
    public Player p;

    [Header("Plantania Cutscene")]
    public GameObject CutsceneUIObject;
    public Image CutsceneImage;
    public TextMeshProUGUI CutsceneText;

    /// <summary>
    /// The slide count and the end of the slideshow come from this array. The slideshow ends when
    /// the shown sprite equals its last element.
    /// </summary>
    public Sprite[] cutscenSprites;
    /// <summary>
    /// The language is chosen by PlayerPrefs "Sprache": 1 selects the German arrays and 0 the
    /// English ones. Entries must line up by position with cutscenSprites, because each array is
    /// stepped by finding the current item in it and taking the next one.
    /// </summary>
    public string[] cutsceneTexts_German, cutsceneTexts_Englisch;
    public AudioSource VoiceLineAudioSource;
    public AudioClip[] cutsceneVoiceLines_German, cutsceneVoiceLines_Englisch;

    /// <summary>
    /// Receives the "Runter" trigger in BossMoveIn.
    /// </summary>
    public Animator TürAnim;


    /// <summary>
    /// Resets health, disarms every damage object and collider, and makes both hands kinematic so
    /// gravity and collisions cannot move them before IntroSequenz releases them. It then parks the
    /// body at the pre-battle position and keeps the head Animator off until BossMoveIn.
    /// </summary>
    private void Start()
    {
        healthBar.maxValue = maxLife;
        healthBar.value = maxLife;
        life = maxLife;

        handR.damageObjKrabbelHand.inAttack = false;
        handL.damageObjKrabbelHand.inAttack = false;
        handR.damageObjFaust.inAttack = false;
        handL.damageObjFaust.inAttack = false;
        krabbelHandLCollider.enabled = false;
        krabbelHandRCollider.enabled = false;
        faustLinksCollider.enabled = false;
        faustRechtsCollider.enabled = false;

        handR.GetComponent<Rigidbody2D>().isKinematic = true;
        handL.GetComponent<Rigidbody2D>().isKinematic = true;

        this.transform.position = startPosBeforeBattle.position;
        kopfLogic.inHintergrund();

        KopfAnim.enabled = false;
    }


    void Update()
    {
        // Input advances the slideshow only while the cutscene object is active, so Space or
        // "ControllerJump" presses during the fight do nothing here.
        if ((CutsceneUIObject.activeInHierarchy && Input.GetKeyDown(KeyCode.Space)) || (CutsceneUIObject.activeInHierarchy && Input.GetButtonDown("ControllerJump")))
        {
            NextCutscene();
        }

        // Clearing the flag stops FixedUpdate from re-applying upward velocity, and zeroing the
        // velocity makes the head hang at the ceiling until bossRastAufBoden sends it down.
        if (bossChargedFürKopfStampfer && KopfAnim.transform.position.y >= kopfObenBeiChargePos.position.y)
        {
            bossChargedFürKopfStampfer = false;
            KopfAnim.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        }


        // Each interval while spawnFelsen is true a meteor falls at a random x between the spawns.
        if (spawnFelsen && timerBetweenFelsSpawns >= timeBetweenFelsSpawns)
        {
            // The timer is reset to 0 instead of subtracting the interval, so any overshoot is
            // dropped. With a 1.0 s interval and the timer at 1.03, the next meteor comes about
            // 1.0 s later.
            timerBetweenFelsSpawns = 0;
            // Random.Range with floats can return either bound, so meteors can spawn exactly at
            // felsSpawnL or felsSpawnR.
            Instantiate(Meteor, new Vector2(Random.Range(felsSpawnL.position.x, felsSpawnR.position.x), felsSpawnL.position.y), Quaternion.identity);
        }

        // The timer keeps counting while spawnFelsen is false. When spawning is switched on after
        // a long pause, the first meteor falls on the next frame.
        timerBetweenFelsSpawns += Time.deltaTime;

        if (moveUpAtStart)
        {
            // The 0.2 tolerance lets the arrival check succeed even though the body moves in
            // discrete physics steps. Clearing moveUpAtStart in the same branch makes IntroSequenz
            // start only once.
            if (Vector2.Distance(transform.position, idlePosInBattle.position) <= 0.2f)
            {
                moveUpAtStart = false;
                rb.velocity = Vector2.zero;

                StartCoroutine(IntroSequenz());
            }
        }

        // Mirroring life here means a hit from Hurt shows on the bar on the next Update.
        healthBar.value = life;

        // The check runs once the descent flag is set and the body's y is 146.35 or lower.
        // Clearing the flag makes it fire once, and the slideshow is started 1 s later through
        // Invoke.
        if (moveDownAtEnd && this.transform.position.y <= 146.35f)
        {
            moveDownAtEnd = false;
            CutsceneUI.SetTrigger("EndEvent");
            // Invoke looks the method up by its name string, so renaming
            // StartCutsceneAfterBossDeath would stop the slideshow from starting.
            this.Invoke("StartCutsceneAfterBossDeath", 1);
        }
    }

    /// <summary>
    /// Shows the first slide and plays its voice line. A "Sprache" value other than 0 or 1 matches
    /// neither branch and leaves text and clip as they were.
    /// </summary>
    public void StartCutsceneAfterBossDeath()
    {
        CutsceneUIObject.SetActive(true);
        CutsceneImage.sprite = cutscenSprites[0];
        VoiceLineAudioSource.Stop();

        if (PlayerPrefs.GetInt("Sprache", 0) == 1)
        {
            CutsceneText.text = cutsceneTexts_German[0];
            VoiceLineAudioSource.clip = cutsceneVoiceLines_German[0];
        }

        if (PlayerPrefs.GetInt("Sprache", 0) == 0)
        {
            CutsceneText.text = cutsceneTexts_Englisch[0];
            VoiceLineAudioSource.clip = cutsceneVoiceLines_Englisch[0];
        }

        VoiceLineAudioSource.Play();

    }

    public void NextCutscene()
    {
        // The slideshow is over when the shown sprite is the last array element. Pressing on that
        // slide saves progress and leaves the scene instead of advancing.
        if (CutsceneImage.sprite == cutscenSprites[cutscenSprites.Length - 1])
        {
            FindObjectOfType<SoundManager>().Antwort();

            // All these save fields are written before SaveWithOutPosition so that the save
            // includes them. The dungeon and rooms get fixed values, and the stored positions get
            // fixed coordinates.
            p.save.currentSavedDungeon = 3;

            p.save.currentSavedRoom_Vulcanio = 0;
            p.save.currentSavedRoom_NPCInsel = 0;

            p.save.SavedPos_NPCInsel[0] = 25.59f;
            p.save.SavedPos_NPCInsel[1] = 0.531f;
            p.save.SavedPos_NPCInsel[2] = 0;

            p.save.SavedPos_Vulcanio[0] = -1.665f;
            p.save.SavedPos_Vulcanio[1] = -4.733f;
            p.save.SavedPos_Vulcanio[2] = 0;

            p.save.VulkanGeschafft = true;
            p.save.FinalesTreffenMitTemuAufNPCInsel = true;

            //SAVE
            p.SaveWithOutPosition();

            // FadeOut starts now, and the scene load waits 2 s so the fade can play first.
            FindObjectOfType<SceneTrans>().GetComponent<Animator>().SetTrigger("FadeOut");
            this.Invoke("switchScenes", 2f);
        }
        else
        {
            FindObjectOfType<SoundManager>().Tagebuch_Blättern();
            // The next sprite is found from the index of the current one. With 3 sprites showing
            // index 1, this shows index 2, and the next press takes the ending branch.
            CutsceneImage.sprite = cutscenSprites[System.Array.IndexOf(cutscenSprites, CutsceneImage.sprite) + 1];

            VoiceLineAudioSource.Stop();
            if (PlayerPrefs.GetInt("Sprache", 0) == 1)
            {
                // Text and clip are advanced by searching for the currently shown text and clip in
                // their own arrays, so each array's order must match the sprite order for the
                // slides to stay in step.
                CutsceneText.text = cutsceneTexts_German[System.Array.IndexOf(cutsceneTexts_German, CutsceneText.text) + 1];
                VoiceLineAudioSource.clip = cutsceneVoiceLines_German[System.Array.IndexOf(cutsceneVoiceLines_German, VoiceLineAudioSource.clip) + 1];
            }

            if (PlayerPrefs.GetInt("Sprache", 0) == 0)
            {
                CutsceneText.text = cutsceneTexts_Englisch[System.Array.IndexOf(cutsceneTexts_Englisch, CutsceneText.text) + 1];
                VoiceLineAudioSource.clip = cutsceneVoiceLines_Englisch[System.Array.IndexOf(cutsceneVoiceLines_Englisch, VoiceLineAudioSource.clip) + 1];
            }

            VoiceLineAudioSource.Play();
        }
    }

    public void switchScenes()
    {
        // Loads the scene at build index 3.
        UnityEngine.SceneManagement.SceneManager.LoadScene(3);
    }

    /// <summary>
    /// Stops all audio, shows the overlay and hides player UI. After 0.5 s it lowers the door and
    /// enables the head Animator, then sets moveUpAtStart, which leads through FixedUpdate and
    /// Update to IntroSequenz.
    /// </summary>
    public IEnumerator BossMoveIn()
    {
        FindObjectOfType<SoundManager>().StopAllAudioSources();
        CutsceneUI.gameObject.SetActive(true);
        playerUI.SetActive(false);
        yield return new WaitForSeconds(0.5f);
        TürAnim.SetTrigger("Runter");
        KopfAnim.enabled = true;
        moveUpAtStart = true;
    }

    /// <summary>
    /// Hands control back after the arrival scream. About 3 s after arrival it restores the UI,
    /// player movement and player physics and switches to boss ambience. About 4 s after arrival it
    /// releases hands and head from kinematic mode and starts the phase-1 chain.
    /// </summary>
    public IEnumerator IntroSequenz()
    {
        yield return new WaitForSeconds(0.5f);
        KopfAnim.SetTrigger("Schrei");
        this.GetComponent<AudioSource>().Play();
        yield return new WaitForSeconds(2f);
        CutsceneUI.SetTrigger("EndEvent");
        yield return new WaitForSeconds(0.5f);
        healthBar.gameObject.SetActive(true);
        CutsceneUI.gameObject.SetActive(false);
        playerUI.SetActive(true);
        FindObjectOfType<Player>().canMove = true;
        // This undoes the kinematic player state that SteinBoss_Die also sets, so the player
        // responds to physics during the fight.
        FindObjectOfType<Player>().GetComponent<Rigidbody2D>().isKinematic = false;
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().SwapToBossAmbience();
        yield return new WaitForSeconds(1);
        handR.GetComponent<Rigidbody2D>().isKinematic = false;
        handL.GetComponent<Rigidbody2D>().isKinematic = false;
        KopfAnim.GetComponent<Rigidbody2D>().isKinematic = false;
        StartCoroutine(FaustAttacke_Phase1());
    }

    /// <summary>
    /// Started by Hurt after every other coroutine is stopped. It freezes the player, disarms and
    /// resets hands and head, and plays a 2 s fire scream. It then explodes left hand, right hand,
    /// upper body and head 0.5, 0.5 and 0.7 s apart and sets moveDownAtEnd, about 6.7 s after
    /// starting.
    /// </summary>
    public IEnumerator SteinBoss_Die()
    {
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().SwapTrack(null);

        // Meteors stop first so none fall during the death cutscene.
        spawnFelsen = false;
        p.canMove = false;
        p.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        p.GetComponent<Rigidbody2D>().isKinematic = true;
        CutsceneUI.gameObject.SetActive(true);
        playerUI.SetActive(false);

        healthBar.gameObject.SetActive(false);

        handR.damageObjKrabbelHand.inAttack = false;
        handL.damageObjKrabbelHand.inAttack = false;
        handR.damageObjFaust.inAttack = false;
        handL.damageObjFaust.inAttack = false;
        krabbelHandLCollider.enabled = false;
        krabbelHandRCollider.enabled = false;
        faustLinksCollider.enabled = false;
        faustRechtsCollider.enabled = false;


        // Deactivating every child and then activating only the Faust pair leaves both hands
        // showing the Faust pose while they sit idle at their default positions.
        foreach (Transform item in handR.transform)
        {
            item.gameObject.SetActive(false);
        }

        foreach (Transform item in handL.transform)
        {
            item.gameObject.SetActive(false);
        }
        FaustR.SetActive(true);
        FaustL.SetActive(true);
        handL.currentState = Boss_Steingolem_Hand.state.idle;
        handR.currentState = Boss_Steingolem_Hand.state.idle;
        handL.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        handR.GetComponent<Rigidbody2D>().velocity = Vector2.zero;

        handL.transform.position = Hand_Links_DefaultPos.position;
        handR.transform.position = Hand_Rechts_DefaultPos.position;

        // Hands become kinematic again so nothing moves them while the explosions play.
        handR.GetComponent<Rigidbody2D>().isKinematic = true;
        handL.GetComponent<Rigidbody2D>().isKinematic = true;

        KopfAnim.transform.position = kopfDefaultPos.position;

        yield return new WaitForSeconds(1f);
        this.GetComponent<AudioSource>().Play();
        KopfAnim.SetTrigger("Schrei");

        foreach (var item in feuerSchreiVFXs)
        {
            item.Play();
        }

        Camera.main.GetComponent<CamerFollow>().StartShake(2f, 0.4f);
        yield return new WaitForSeconds(2f);
        foreach (var item in feuerSchreiVFXs)
        {
            item.Stop();
        }

        yield return new WaitForSeconds(1f);

        Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.8f);
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Bomb_ExplodeSound(Explosion_HandL.transform.position);
        Explosion_HandL.SetActive(true);
        HandL.SetActive(false);

        yield return new WaitForSeconds(0.5f);

        Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.8f);
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Bomb_ExplodeSound(Explosion_HandR.transform.position);
        Explosion_HandR.SetActive(true);
        HandR.SetActive(false);

        yield return new WaitForSeconds(0.5f);

        Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.8f);
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Bomb_ExplodeSound(Explosion_Oberkörper.transform.position);
        Explosion_Oberkörper.SetActive(true);

        yield return new WaitForSeconds(0.7f);
        Camera.main.GetComponent<CamerFollow>().StartShake(0.2f, 1f);
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Bomb_ExplodeSound(Kopf.transform.position);
        Explosion_Kopf.SetActive(true);
        Kopf.SetActive(false);
        yield return new WaitForSeconds(1f);

        moveDownAtEnd = true;
    }


    /// <summary>
    /// Flags are turned into velocities every physics step, so the set speed is held while a flag
    /// stays true. When moveUpAtStart and moveDownAtEnd are both true, down is assigned last and
    /// wins.
    /// </summary>
    private void FixedUpdate()
    {
        if (moveUpAtStart)
            rb.velocity = Vector2.up * 4;

        if (moveDownAtEnd)
            rb.velocity = Vector2.down * 4;

        if (bossRastAufBoden)
        {
            KopfAnim.GetComponent<Rigidbody2D>().velocity = Vector2.down * KopfStampftAufBodenSpeed;
        }

        // This comes after the bossRastAufBoden block, so during overlap the head rises until
        // Update clears bossChargedFürKopfStampfer. Only after that does the downward push take
        // effect.
        if (bossChargedFürKopfStampfer)
        {
            KopfAnim.GetComponent<Rigidbody2D>().velocity = Vector2.up * KopfFliegtHochSpeed;
        }

    }

    #region AttackSequenzen Steingolem Phase 1

    /// <summary>
    /// Punches with each hand in turn. The hand hovers over the player for 2 s, stops, waits 1 s,
    /// screams, arms its fist damage and charges down. Left goes first, then right, and
    /// Erschaffe_Phase1 starts about 8 s after this coroutine began.
    /// </summary>
    public IEnumerator FaustAttacke_Phase1()
    {
        krabbelHandLCollider.enabled = false;
        krabbelHandRCollider.enabled = false;

        // Only the Faust colliders are active in this attack. The krabbel ones are switched off
        // first so that no previous pose keeps dealing contact damage.
        faustLinksCollider.enabled = true;
        faustRechtsCollider.enabled = true;

        foreach (Transform item in handR.transform)
        {
            item.gameObject.SetActive(false);
        }

        foreach (Transform item in handL.transform)
        {
            item.gameObject.SetActive(false);
        }

        FaustR.SetActive(true);
        FaustL.SetActive(true);

        // Kinematic hands ignore gravity and collision forces, but they still move by any velocity
        // set on them.
        handR.GetComponent<Rigidbody2D>().isKinematic = true;
        handL.GetComponent<Rigidbody2D>().isKinematic = true;

        handL.currentState = Boss_Steingolem_Hand.state.hoverOverPlayerBeforeCharge;
        yield return new WaitForSeconds(2f);
        // Velocity is zeroed before the switch to idle, so the hover motion ends and the hand
        // waits in place during the 1 s pause before the charge.
        handL.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        handL.currentState = Boss_Steingolem_Hand.state.idle;

        yield return new WaitForSeconds(1f);

        KopfAnim.SetTrigger("Attack");
        FindObjectOfType<SoundManager>().Steingolem_AttackScream();


        FaustL.GetComponent<Steingolem_Faust_DamageObject>().inAttack = true;
        handL.currentState = Boss_Steingolem_Hand.state.chargeDownwardsPlayer;


        yield return new WaitForSeconds(1f);

        handR.currentState = Boss_Steingolem_Hand.state.hoverOverPlayerBeforeCharge;
        yield return new WaitForSeconds(2f);
        handR.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        handR.currentState = Boss_Steingolem_Hand.state.idle;

        yield return new WaitForSeconds(1f);

        KopfAnim.SetTrigger("Attack");
        FindObjectOfType<SoundManager>().Steingolem_AttackScream();

        FaustR.GetComponent<Steingolem_Faust_DamageObject>().inAttack = true;
        handR.currentState = Boss_Steingolem_Hand.state.chargeDownwardsPlayer;

        yield return new WaitForSeconds(1f);

        // Each attack starts the next one here instead of looping inside itself, so
        // StopAllCoroutines in Hurt cuts the chain at whatever step is running.
        StartCoroutine(Erschaffe_Phase1());
    }

    /// <summary>
    /// Puts both hands in Schaffer pose with every collider off, winds up for 5 s, then fires three
    /// volleys from the spawn points at speed 15. These are a simultaneous burst, a staggered round
    /// 0.2 s apart and a final burst. With 4 spawn points this makes 12 fireballs.
    /// </summary>
    public IEnumerator Erschaffe_Phase1()
    {
        krabbelHandLCollider.enabled = false;
        krabbelHandRCollider.enabled = false;
        faustLinksCollider.enabled = false;
        faustRechtsCollider.enabled = false;

        foreach (Transform item in handR.transform)
        {
            item.gameObject.SetActive(false);
        }

        foreach (Transform item in handL.transform)
        {
            item.gameObject.SetActive(false);
        }

        SchafferHandL.SetActive(true);
        SchafferHandR.SetActive(true);
        handL.currentState = Boss_Steingolem_Hand.state.getInErschafferMode;
        handR.currentState = Boss_Steingolem_Hand.state.getInErschafferMode;

        yield return new WaitForSeconds(2f);
        FeuerBallQuelle.Play();
        yield return new WaitForSeconds(3f);

        KopfAnim.SetTrigger("Attack");
        FindObjectOfType<SoundManager>().Steingolem_AttackScream();
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Feuerball_Spawn();

        foreach (Transform item in feuerballSpawnPoints)
        {
            // speed and dir are set after Instantiate has already run the fireball's Awake. The
            // values are therefore visible to its Start and later updates, but not to Awake.
            GameObject f = Instantiate(Feuerball, item.position, Quaternion.identity);
            f.GetComponent<SteinGolem_Feuerball>().speed = 15f;
            f.GetComponent<SteinGolem_Feuerball>().dir = item.transform.right;
        }

        yield return new WaitForSeconds(1f);

        // In this round the fireballs come one spawn point at a time with 0.2 s between them, and
        // each plays its own spawn sound.
        foreach (var item in feuerballSpawnPoints)
        {
            GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Feuerball_Spawn();
            GameObject g = Instantiate(Feuerball, item.position, Quaternion.identity);
            g.GetComponent<SteinGolem_Feuerball>().speed = 15f;
            g.GetComponent<SteinGolem_Feuerball>().dir = item.transform.right;
            yield return new WaitForSeconds(0.2f);
        }

        yield return new WaitForSeconds(1f);

        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Feuerball_Spawn();

        KopfAnim.SetTrigger("Attack");
        FindObjectOfType<SoundManager>().Steingolem_AttackScream();

        foreach (var item in feuerballSpawnPoints)
        {
            GameObject f = Instantiate(Feuerball, item.position, Quaternion.identity);
            f.GetComponent<SteinGolem_Feuerball>().speed = 15f;
            f.GetComponent<SteinGolem_Feuerball>().dir = item.transform.right;
        }

        // The particle source stops after the last volley, and the hands switch to Krabbel pose
        // 0.5 s later.
        FeuerBallQuelle.Stop();

        yield return new WaitForSeconds(0.5f);

        StartCoroutine(HändeFliegenSeitlich_Phase1());
    }

    /// <summary>
    /// Turns both hands into crawl hands with their colliders on. The left hand flies at the player
    /// first and the right 1.5 s later, each with damage armed. After 4 s both are disarmed and the
    /// head slam starts.
    /// </summary>
    public IEnumerator HändeFliegenSeitlich_Phase1()
    {
        krabbelHandLCollider.enabled = true;
        krabbelHandRCollider.enabled = true;
        faustLinksCollider.enabled = false;
        faustRechtsCollider.enabled = false;

        foreach (Transform item in handR.transform)
        {
            item.gameObject.SetActive(false);
        }

        foreach (Transform item in handL.transform)
        {
            item.gameObject.SetActive(false);
        }

        KrabbelhandR.SetActive(true);
        KrabbelhandL.SetActive(true);

        yield return new WaitForSeconds(0.5f);

        KopfAnim.SetTrigger("Attack");
        FindObjectOfType<SoundManager>().Steingolem_AttackScream();

        handL.currentState = Boss_Steingolem_Hand.state.flySidewardsTowardsPlayer;
        handL.damageObjKrabbelHand.inAttack = true;

        yield return new WaitForSeconds(1.5f);

        KopfAnim.SetTrigger("Attack");
        FindObjectOfType<SoundManager>().Steingolem_AttackScream();

        handR.currentState = Boss_Steingolem_Hand.state.flySidewardsTowardsPlayer;
        handR.damageObjKrabbelHand.inAttack = true;

        yield return new WaitForSeconds(4f);

        // Damage is disarmed before the next attack, because the krabbel damage objects stay armed
        // until this point.
        handR.damageObjKrabbelHand.inAttack = false;
        handL.damageObjKrabbelHand.inAttack = false;

        StartCoroutine(KopfStampftAufBoden_Phase1());
    }

    /// <summary>
    /// Parks both hands at their defaults in Faust pose with every collider off, then moves the
    /// head forward and lifts it. The head is told to attack 1 s later and starts pressing down 0.2
    /// s after that. After 5 s it is reset to its default position and background layer, and the
    /// Faust attack repeats 0.5 s later.
    /// </summary>
    public IEnumerator KopfStampftAufBoden_Phase1()
    {
        krabbelHandLCollider.enabled = false;
        krabbelHandRCollider.enabled = false;
        faustLinksCollider.enabled = false;
        faustRechtsCollider.enabled = false;

        handL.currentState = Boss_Steingolem_Hand.state.idle;
        handR.currentState = Boss_Steingolem_Hand.state.idle;

        handL.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        handR.GetComponent<Rigidbody2D>().velocity = Vector2.zero;

        // Hands are placed by transform, not by physics, so the jump is instant and whatever hand
        // state came before does not matter.
        handL.transform.position = Hand_Links_DefaultPos.position;
        handR.transform.position = Hand_Rechts_DefaultPos.position;

        foreach (Transform item in handR.transform)
        {
            item.gameObject.SetActive(false);
        }

        foreach (Transform item in handL.transform)
        {
            item.gameObject.SetActive(false);
        }

        FaustR.SetActive(true);
        FaustL.SetActive(true);

        yield return new WaitForSeconds(0.5f);

        kopfLogic.inVorderGrund();
        // The head rises until it reaches kopfObenBeiChargePos. If it needs longer than the 1.2 s
        // until bossRastAufBoden is set, it keeps rising until Update clears the charge flag, and
        // only then is it pushed down.
        bossChargedFürKopfStampfer = true;

        yield return new WaitForSeconds(1f);
        KopfAnim.SetTrigger("Attack");
        FindObjectOfType<SoundManager>().Steingolem_AttackScream();

        yield return new WaitForSeconds(0.2f);
        // bossRastAufBoden is set back to false after the slam, and the head's velocity is zeroed
        // before it is moved back to its default position.
        bossRastAufBoden = true;

        yield return new WaitForSeconds(5f);

        bossRastAufBoden = false;
        KopfAnim.GetComponent<Rigidbody2D>().velocity = Vector2.zero;

        KopfAnim.transform.position = kopfDefaultPos.position;
        kopfLogic.inHintergrund();

        yield return new WaitForSeconds(0.5f);

        StartCoroutine(FaustAttacke_Phase1());
    }

    #endregion

    #region AttackSequenzen Steingolem Phase 2

    /// <summary>
    /// Faster punch pattern with four punches, left, right, left, right. Hovers last 1 s and pauses
    /// 0.5 s or 0.2 s, and the attack ends 9.4 s after it starts. Meteors are switched on at 2.0 s
    /// and off at the end. On the first pass they are already on from GeschreiFürZweitePhase.
    /// </summary>
    public IEnumerator FaustAttacke_Phase2()
    {
        krabbelHandLCollider.enabled = false;
        krabbelHandRCollider.enabled = false;

        faustLinksCollider.enabled = true;
        faustRechtsCollider.enabled = true;

        foreach (Transform item in handR.transform)
        {
            item.gameObject.SetActive(false);
        }

        foreach (Transform item in handL.transform)
        {
            item.gameObject.SetActive(false);
        }

        FaustR.SetActive(true);
        FaustL.SetActive(true);

        handR.GetComponent<Rigidbody2D>().isKinematic = true;
        handL.GetComponent<Rigidbody2D>().isKinematic = true;

        handL.currentState = Boss_Steingolem_Hand.state.hoverOverPlayerBeforeCharge;
        yield return new WaitForSeconds(1f);
        handL.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        handL.currentState = Boss_Steingolem_Hand.state.idle;

        yield return new WaitForSeconds(0.5f);

        KopfAnim.SetTrigger("Attack");
        FindObjectOfType<SoundManager>().Steingolem_AttackScream();

        FaustL.GetComponent<Steingolem_Faust_DamageObject>().inAttack = true;
        handL.currentState = Boss_Steingolem_Hand.state.chargeDownwardsPlayer;

        yield return new WaitForSeconds(0.5f);

        spawnFelsen = true;

        yield return new WaitForSeconds(0.5f);

        handR.currentState = Boss_Steingolem_Hand.state.hoverOverPlayerBeforeCharge;
        yield return new WaitForSeconds(1f);
        handR.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        handR.currentState = Boss_Steingolem_Hand.state.idle;

        yield return new WaitForSeconds(0.5f);

        KopfAnim.SetTrigger("Attack");

        FindObjectOfType<SoundManager>().Steingolem_AttackScream();

        FaustR.GetComponent<Steingolem_Faust_DamageObject>().inAttack = true;
        handR.currentState = Boss_Steingolem_Hand.state.chargeDownwardsPlayer;

        yield return new WaitForSeconds(0.5f);

        // Before its second hover the left hand is lifted back to the HandPosObenBeiFaustPunch
        // height and keeps its x. It then starts above the player again after punching down.
        handL.transform.position = new Vector2(handL.transform.position.x, HandPosObenBeiFaustPunch.position.y);

        handL.currentState = Boss_Steingolem_Hand.state.hoverOverPlayerBeforeCharge;
        yield return new WaitForSeconds(1f);
        handL.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        handL.currentState = Boss_Steingolem_Hand.state.idle;

        yield return new WaitForSeconds(0.2f);

        KopfAnim.SetTrigger("Attack");
        FindObjectOfType<SoundManager>().Steingolem_AttackScream();

        FaustL.GetComponent<Steingolem_Faust_DamageObject>().inAttack = true;
        handL.currentState = Boss_Steingolem_Hand.state.chargeDownwardsPlayer;

        yield return new WaitForSeconds(0.5f);

        handR.transform.position = new Vector2(handR.transform.position.x, HandPosObenBeiFaustPunch.position.y);

        handR.currentState = Boss_Steingolem_Hand.state.hoverOverPlayerBeforeCharge;
        yield return new WaitForSeconds(1f);
        handR.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        handR.currentState = Boss_Steingolem_Hand.state.idle;

        yield return new WaitForSeconds(0.2f);

        KopfAnim.SetTrigger("Attack");
        FindObjectOfType<SoundManager>().Steingolem_AttackScream();

        FaustR.GetComponent<Steingolem_Faust_DamageObject>().inAttack = true;
        handR.currentState = Boss_Steingolem_Hand.state.chargeDownwardsPlayer;

        yield return new WaitForSeconds(2f);

        // Meteors stop here. In phase 2 they fall only during the Faust attack.
        spawnFelsen = false;

        StartCoroutine(Erschaffe_Phase2());
    }

    /// <summary>
    /// Same wind-up as phase 1, but 1 s shorter. It fires five volleys at speed 25 with 0.3 s gaps:
    /// burst, staggered round at 0.1 s, burst, staggered round, burst. With 4 spawn points this
    /// makes 20 fireballs.
    /// </summary>
    public IEnumerator Erschaffe_Phase2()
    {
        krabbelHandLCollider.enabled = false;
        krabbelHandRCollider.enabled = false;
        faustLinksCollider.enabled = false;
        faustRechtsCollider.enabled = false;

        foreach (Transform item in handR.transform)
        {
            item.gameObject.SetActive(false);
        }

        foreach (Transform item in handL.transform)
        {
            item.gameObject.SetActive(false);
        }

        SchafferHandL.SetActive(true);
        SchafferHandR.SetActive(true);

        handL.currentState = Boss_Steingolem_Hand.state.getInErschafferMode;
        handR.currentState = Boss_Steingolem_Hand.state.getInErschafferMode;

        yield return new WaitForSeconds(2f);

        FeuerBallQuelle.Play();

        yield return new WaitForSeconds(2f);

        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Feuerball_Spawn();
        KopfAnim.SetTrigger("Attack");
        FindObjectOfType<SoundManager>().Steingolem_AttackScream();

        foreach (Transform item in feuerballSpawnPoints)
        {
            GameObject f = Instantiate(Feuerball, item.position, Quaternion.identity);
            f.GetComponent<SteinGolem_Feuerball>().speed = 25f;
            f.GetComponent<SteinGolem_Feuerball>().dir = item.transform.right;
        }

        yield return new WaitForSeconds(0.3f);

        foreach (var item in feuerballSpawnPoints)
        {
            GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Feuerball_Spawn();
            GameObject g = Instantiate(Feuerball, item.position, Quaternion.identity);
            g.GetComponent<SteinGolem_Feuerball>().speed = 25f;
            g.GetComponent<SteinGolem_Feuerball>().dir = item.transform.right;
            yield return new WaitForSeconds(0.1f);
        }

        yield return new WaitForSeconds(0.3f);

        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Feuerball_Spawn();
        KopfAnim.SetTrigger("Attack");
        FindObjectOfType<SoundManager>().Steingolem_AttackScream();

        foreach (var item in feuerballSpawnPoints)
        {
            GameObject f = Instantiate(Feuerball, item.position, Quaternion.identity);
            f.GetComponent<SteinGolem_Feuerball>().speed = 25f;
            f.GetComponent<SteinGolem_Feuerball>().dir = item.transform.right;
        }

        yield return new WaitForSeconds(0.3f);

        foreach (var item in feuerballSpawnPoints)
        {
            GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Feuerball_Spawn();
            GameObject g = Instantiate(Feuerball, item.position, Quaternion.identity);
            g.GetComponent<SteinGolem_Feuerball>().speed = 25f;
            g.GetComponent<SteinGolem_Feuerball>().dir = item.transform.right;
            yield return new WaitForSeconds(0.1f);
        }

        yield return new WaitForSeconds(0.3f);

        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Feuerball_Spawn();

        KopfAnim.SetTrigger("Attack");

        foreach (var item in feuerballSpawnPoints)
        {
            GameObject f = Instantiate(Feuerball, item.position, Quaternion.identity);
            f.GetComponent<SteinGolem_Feuerball>().speed = 25f;
            f.GetComponent<SteinGolem_Feuerball>().dir = item.transform.right;
        }

        FeuerBallQuelle.Stop();

        yield return new WaitForSeconds(0.5f);

        StartCoroutine(HändeFliegenSeitlich_Phase2());
    }

    /// <summary>
    /// Like phase 1, but the right hand follows 1 s after the left instead of 1.5 s, and the flight
    /// lasts 5 s before damage is disarmed.
    /// </summary>
    public IEnumerator HändeFliegenSeitlich_Phase2()
    {
        krabbelHandLCollider.enabled = true;
        krabbelHandRCollider.enabled = true;
        faustLinksCollider.enabled = false;
        faustRechtsCollider.enabled = false;

        foreach (Transform item in handR.transform)
        {
            item.gameObject.SetActive(false);
        }

        foreach (Transform item in handL.transform)
        {
            item.gameObject.SetActive(false);
        }

        KrabbelhandR.SetActive(true);
        KrabbelhandL.SetActive(true);

        yield return new WaitForSeconds(0.5f);

        KopfAnim.SetTrigger("Attack");
        FindObjectOfType<SoundManager>().Steingolem_AttackScream();

        handL.damageObjKrabbelHand.inAttack = true;
        handL.currentState = Boss_Steingolem_Hand.state.flySidewardsTowardsPlayer;

        yield return new WaitForSeconds(1f);

        KopfAnim.SetTrigger("Attack");
        FindObjectOfType<SoundManager>().Steingolem_AttackScream();

        handR.damageObjKrabbelHand.inAttack = true;
        handR.currentState = Boss_Steingolem_Hand.state.flySidewardsTowardsPlayer;

        yield return new WaitForSeconds(5f);

        handR.damageObjKrabbelHand.inAttack = false;
        handL.damageObjKrabbelHand.inAttack = false;

        StartCoroutine(KopfStampftAufBoden_Phase2());
    }

    /// <summary>
    /// Runs the phase-1 slam twice with 2.5 s on the ground each time, resetting the hands between
    /// slams. The head goes back to the background with inHintergrund, and the Faust phase-2 attack
    /// restarts, only after the second slam.
    /// </summary>
    public IEnumerator KopfStampftAufBoden_Phase2()
    {
        krabbelHandLCollider.enabled = false;
        krabbelHandRCollider.enabled = false;
        faustLinksCollider.enabled = false;
        faustRechtsCollider.enabled = false;

        handL.currentState = Boss_Steingolem_Hand.state.idle;
        handR.currentState = Boss_Steingolem_Hand.state.idle;

        handL.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        handR.GetComponent<Rigidbody2D>().velocity = Vector2.zero;

        handL.transform.position = Hand_Links_DefaultPos.position;
        handR.transform.position = Hand_Rechts_DefaultPos.position;

        foreach (Transform item in handR.transform)
        {
            item.gameObject.SetActive(false);
        }

        foreach (Transform item in handL.transform)
        {
            item.gameObject.SetActive(false);
        }

        FaustR.SetActive(true);
        FaustL.SetActive(true);

        yield return new WaitForSeconds(0.5f);

        kopfLogic.inVorderGrund();
        bossChargedFürKopfStampfer = true;

        yield return new WaitForSeconds(1f);
        KopfAnim.SetTrigger("Attack");
        FindObjectOfType<SoundManager>().Steingolem_AttackScream();

        yield return new WaitForSeconds(0.2f);
        bossRastAufBoden = true;

        yield return new WaitForSeconds(2.5f);

        bossRastAufBoden = false;

        // The head is teleported home between the two slams while staying in the foreground, so
        // the second charge starts from kopfDefaultPos.
        KopfAnim.transform.position = kopfDefaultPos.position;


        krabbelHandLCollider.enabled = false;
        krabbelHandRCollider.enabled = false;
        faustLinksCollider.enabled = false;
        faustRechtsCollider.enabled = false;

        handL.currentState = Boss_Steingolem_Hand.state.idle;
        handR.currentState = Boss_Steingolem_Hand.state.idle;

        handL.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        handR.GetComponent<Rigidbody2D>().velocity = Vector2.zero;

        handL.transform.position = Hand_Links_DefaultPos.position;
        handR.transform.position = Hand_Rechts_DefaultPos.position;

        foreach (Transform item in handR.transform)
        {
            item.gameObject.SetActive(false);
        }

        foreach (Transform item in handL.transform)
        {
            item.gameObject.SetActive(false);
        }

        FaustR.SetActive(true);
        FaustL.SetActive(true);

        yield return new WaitForSeconds(0.5f);

        kopfLogic.inVorderGrund();
        bossChargedFürKopfStampfer = true;

        yield return new WaitForSeconds(1f);
        KopfAnim.SetTrigger("Attack");
        FindObjectOfType<SoundManager>().Steingolem_AttackScream();

        yield return new WaitForSeconds(0.2f);
        bossRastAufBoden = true;

        yield return new WaitForSeconds(2.5f);

        bossRastAufBoden = false;
        // Velocity is cleared before the head is placed at its default position so it does not
        // keep falling from there.
        kopfLogic.GetComponent<Rigidbody2D>().velocity = Vector2.zero;

        KopfAnim.transform.position = kopfDefaultPos.position;
        kopfLogic.inHintergrund();

        StartCoroutine(FaustAttacke_Phase2());
    }

    /// <summary>
    /// Runs once, when Hurt first crosses lifeForPhase2. It disarms and resets hands and head,
    /// shows the overlay and plays a 2 s fire scream. About 4 s after starting it raises the attack
    /// speeds, turns meteors on and starts the phase-2 chain.
    /// </summary>
    public IEnumerator GeschreiFürZweitePhase()
    {
        handR.damageObjKrabbelHand.inAttack = false;
        handL.damageObjKrabbelHand.inAttack = false;
        handR.damageObjFaust.inAttack = false;
        handL.damageObjFaust.inAttack = false;
        krabbelHandLCollider.enabled = false;
        krabbelHandRCollider.enabled = false;
        faustLinksCollider.enabled = false;
        faustRechtsCollider.enabled = false;

        foreach (Transform item in handR.transform)
        {
            item.gameObject.SetActive(false);
        }

        foreach (Transform item in handL.transform)
        {
            item.gameObject.SetActive(false);
        }

        FaustR.SetActive(true);
        FaustL.SetActive(true);
        handL.currentState = Boss_Steingolem_Hand.state.idle;
        handR.currentState = Boss_Steingolem_Hand.state.idle;
        handL.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        handR.GetComponent<Rigidbody2D>().velocity = Vector2.zero;

        handL.transform.position = Hand_Links_DefaultPos.position;
        handR.transform.position = Hand_Rechts_DefaultPos.position;

        handR.GetComponent<Rigidbody2D>().isKinematic = true;
        handL.GetComponent<Rigidbody2D>().isKinematic = true;

        KopfAnim.transform.position = kopfDefaultPos.position;

        CutsceneUI.gameObject.SetActive(true);
        playerUI.SetActive(false);

        kopfLogic.inHintergrund();

        yield return new WaitForSeconds(1f);
        KopfAnim.SetTrigger("Schrei");
        this.GetComponent<AudioSource>().Play();

        foreach (var item in feuerSchreiVFXs)
        {
            item.Play();
        }

        yield return new WaitForSeconds(2f);
        foreach (var item in feuerSchreiVFXs)
        {
            item.Stop();
        }

        CutsceneUI.SetTrigger("EndEvent");
        yield return new WaitForSeconds(0.5f);
        CutsceneUI.gameObject.SetActive(false);
        playerUI.SetActive(true);

        yield return new WaitForSeconds(0.5f);

        // Each speed is multiplied by 1.5 once, because the Phase check in Hurt lets this
        // coroutine start only once. For example, a faustChargeDownSpeed of 20 becomes 30.
        faustChargeDownSpeed *= 1.5f;
        faustFollowPlayerSpeed *= 1.5f;
        KopfFliegtHochSpeed *= 1.5f;
        KopfStampftAufBodenSpeed *= 1.5f;
        KrabbelHandFlySpeed *= 1.5f;

        spawnFelsen = true;

        FindObjectOfType<Player>().canMove = true;

        StartCoroutine(FaustAttacke_Phase2());
    }
    #endregion

    /// <summary>
    /// Starts at 1 and is set to 2 in Hurt. No code here sets it back, which keeps the phase change
    /// from repeating.
    /// </summary>
    public int Phase = 1;

    /// <summary>
    /// Subtracts damage and plays the bar's hurt animation, then picks a branch. Phase 2 starts
    /// when life is at or below lifeForPhase2, still above zero and Phase is 1. Death starts when
    /// life is zero or below. For example, with lifeForPhase2 = 50, 52 minus 5 gives 47 and starts
    /// phase 2, and later hits only count toward death.
    /// </summary>
    public void Hurt(int dmg)
    {
        life -= dmg;
        healthBar.GetComponentInParent<Animator>().SetTrigger("Hurt");

        if (life <= lifeForPhase2 && life > 0 && Phase == 1)
        {
            // StopAllCoroutines halts whichever attack coroutine is waiting. The flags that attack
            // set stay as they were, and the coroutine started next resets hands, colliders and
            // damage objects itself.
            StopAllCoroutines();
            Phase = 2;
            StartCoroutine(GeschreiFürZweitePhase());
        }
        else if (life <= 0)
        {
            StopAllCoroutines();
            StartCoroutine(SteinBoss_Die());
        }
    }
}
