/*
 * Runs the boss encounter from intro to aftermath. Entering the trigger starts startIntroCutscene,
 * which drops the boss into view; Update stops it near its destination, and BossBrülltSpielerAn
 * then hands control back for the fight. BossDeathSequenz marks the save, hides teleports behind
 * white-screen flashes and walks TemuBeimBoss in; Temu's arrival opens a queued dialog, whose end
 * leads through EndDialogue and deactivateDialogueUI into a paged cutscene, and the last page
 * moves the player to the beach. Coroutine steps, Update distance checks and FixedUpdate
 * velocities coordinate through shared flags such as moveBossDownInIntro, moveTemuIn,
 * TapToContinue and cutsceneSwitching.
 */
using TMPro;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DschungelBossManager : SaveableMonoBehaviour<DschungelBossManagerSaveData>
{
    public bool fightStarted;
    public Animator cinematicUI;
    public Animator BossKopfAnim;
    public GameObject playerUiToBlockInCutscene;
    private Player p;
    public Animator BlockadeRanken;
    private bool moveBossDownInIntro;
    public Transform BossDestinationInIntro;
    public Transform BossStartPositionInIntro;
    public GameObject Boss;
    public float BossSpeedWhenMovingDownInIntro;
    public ParticleSystem BlattAufwirbelnWennBossInsBildKommtVFX;
    public Slider bossHealthBar;
    public GameObject WhiteScreen;
    public GameObject ToterBoss;
    public GameObject TemuBeimBoss;
    public Transform TemuPosiVorMaki;
    public Transform MakiPosiVorTemu;
    public bool moveTemuIn;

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

    public string[] dialogNachBoss;

    public string[] dialogNachBoss_Englisch;


    [Header("Plantania Cutscene")]
    public GameObject CutsceneUI;
    private bool cutsceneSwitching;

    public Image CutsceneImage;
    public TextMeshProUGUI CutsceneText;
    public Sprite[] cutscenSprites; 
    public string[] cutsceneTexts_German;
    public string[] cutsceneTexts_Englisch;
    public AudioSource VoiceLineAudioSource;
    public AudioClip[] cutsceneVoiceLines_German;
    public AudioClip[] cutsceneVoiceLines_Englisch;
    public Vector2 MakiPosAmStrand;
    public GameObject StrandObj;
    public GameObject BossRaumObj;
    public GameObject HolzPlattform;
    public Transform MakiPosWhenBossFalling;
    public Animator BossNameAnim;
    public TextMeshProUGUI bossTitleText;
    public TextMeshProUGUI bossNameText;
    public GameObject Water;
    public GameObject Gift;
    protected override void StartPostSaveLoad()
    {
        // StartDialogBetweenTemuAndMaki clears and fills this queue, so it relies on this step
        // having run first.
        sentences = new Queue<string>();
        p = GameObject.FindWithTag("Player").GetComponent<Player>();
        // A defeated boss stays gone on reload: Water replaces Gift, and the trigger collider is
        // disabled so OnTriggerEnter2D cannot restart the intro.
        if (save.bossDead)
        {
            Water.SetActive(true);
            Gift.SetActive(false);
            Boss.SetActive(false);
             GetComponent<BoxCollider2D>().enabled = false;
        }
        else
        {
            Water.SetActive(false);

            Gift.SetActive(true);

            Boss.SetActive(true);
            GetComponent<BoxCollider2D>().enabled = true;
        }
        // The bar's maximum is the boss's life at load time, so the per-frame update in Update
        // shows the remaining share of that starting value.
        bossHealthBar.maxValue = Boss.GetComponent<DschungelBoss>().life;
        bossHealthBar.value = Boss.GetComponent<DschungelBoss>().life;
    }
    private void Update()
    {
        if (moveBossDownInIntro)
        {
            // Only the vertical gap counts, because the comparison point shares the boss's x. The
            // boss stops once it is within 0.3 units of the destination height.
            if (Vector2.Distance(Boss.transform.position, new Vector2(Boss.transform.position.x, BossDestinationInIntro.position.y)) <= 0.3f)
            {
                moveBossDownInIntro = false;
                // FixedUpdate sets a downward velocity only while moveBossDownInIntro is true.
                // Clearing the flag and zeroing the velocity here leaves the boss where it
                // stopped.
                Boss.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
                StartCoroutine(BossBrülltSpielerAn());
            }
                
            
        }
        bossHealthBar.value = Boss.GetComponent<DschungelBoss>().life;
        if ((CutsceneUI.activeInHierarchy && Input.GetKeyDown(KeyCode.Space) || CutsceneUI.activeInHierarchy && Input.GetButtonDown("ControllerJump")) && !cutsceneSwitching)
        {
            // Presses during the 0.4 s page switch are ignored, so each page advances only once.
            StartCoroutine(NextCutscene());
        }
        // moveTemuIn makes this fire once: it is cleared before the dialog starts, and FixedUpdate
        // stops pushing Temu once he is within 0.2 units.
        if (TemuBeimBoss.activeInHierarchy && Vector2.Distance(TemuBeimBoss.transform.position, TemuPosiVorMaki.position) <= 0.2f && moveTemuIn)
        {
            moveTemuIn = false;
            TemuBeimBoss.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            StartDialogBetweenTemuAndMaki();
            cinematicUI.SetTrigger("EndEvent");
            playerUiToBlockInCutscene.SetActive(false);
        }
        //Dialog
        if (DialogueUI.activeInHierarchy && TapToContinue && Input.GetKeyDown(KeyCode.Space) || DialogueUI.activeInHierarchy && TapToContinue && Input.GetButtonDown("ControllerJump") || DialogueUI.activeInHierarchy && TapToContinue && Input.GetMouseButtonDown(0))
        {
            // Space, controller jump or left click advance the dialog, but only while
            // TapToContinue is set. DisplayNextSentence clears that flag and sets it again only
            // after a line is shown.
            DisplayNextSentence();
        }
    }
    /// <summary>
    /// Runs once the boss has reached its intro position. After a roar with camera shake, it gives
    /// movement back to the player, sets fightStarted and unfreezes the boss's rigidbody. Half a
    /// second later it swaps to boss ambience, shows the health bar and starts
    /// SpielerFolgenUndSchnappen. With waits of 1 s, 2 s and 0.5 s, the fight logic begins 3.5 s
    /// after arrival.
    /// </summary>
    public IEnumerator BossBrülltSpielerAn()
    {
        yield return new WaitForSeconds(1f);
        Camera.main.GetComponent<CamerFollow>().StartShake(2, 0.2f);
        BossKopfAnim.SetTrigger("Brüllen");
        FindObjectOfType<DschungelBoss>().ShortRoarSFX.Play();
        yield return new WaitForSeconds(2f);
        playerUiToBlockInCutscene.SetActive(true);
        cinematicUI.SetTrigger("EndEvent");
        p.canMove = true;
        fightStarted = true;
        // Clearing all constraints and then setting freezeRotation leaves only rotation locked.
        Boss.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None;
        Boss.GetComponent<Rigidbody2D>().freezeRotation = true;
        yield return new WaitForSeconds(0.5f);
        cinematicUI.gameObject.SetActive(false);
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().SwapToBossAmbience();
        bossHealthBar.gameObject.SetActive(true);
        Boss.GetComponent<DschungelBoss>().StartCoroutine(Boss.GetComponent<DschungelBoss>().SpielerFolgenUndSchnappen());
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            // fightStarted and save.bossDead keep the intro from replaying after it has begun or
            // after the boss is beaten.
            if (!fightStarted && !save.bossDead)
            {
                StartCoroutine(startIntroCutscene());
            }
        }
    }
    private void FixedUpdate()
    {
        // While Temu is farther than 0.2 units from TemuPosiVorMaki, each physics step pushes him
        // right at 6 units per second.
        if(TemuBeimBoss.activeInHierarchy && Vector2.Distance(TemuBeimBoss.transform.position, TemuPosiVorMaki.position) > 0.2f)
        {
            TemuBeimBoss.GetComponent<Rigidbody2D>().velocity = Vector2.right * 6f;
        }
        // The descent continues while the boss is above the destination height; the 0.3 check in
        // Update ends it.
        if(moveBossDownInIntro && Boss.transform.position.y > BossDestinationInIntro.position.y)
        {
            Boss.GetComponent<Rigidbody2D>().velocity = Vector2.down * BossSpeedWhenMovingDownInIntro;
        }
    }
    /// <summary>
    /// Fills the queue for the current Sprache setting and shows the first line right away: 1 picks
    /// dialogNachBoss, 0 picks dialogNachBoss_Englisch. Any other value enqueues nothing, so the
    /// first DisplayNextSentence call ends the dialog at once.
    /// </summary>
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
        if (PlayerPrefs.GetInt("Sprache", 0) == 1)
        {
            foreach (string sentence in dialogNachBoss)
            {
                sentences.Enqueue(sentence);
            }
        }
        if (PlayerPrefs.GetInt("Sprache", 0) == 0)
        {
            foreach (string sentence in dialogNachBoss_Englisch)
            {
                sentences.Enqueue(sentence);
            }
        }
            
            
        

        DisplayNextSentence();

    }
    /// <summary>
    /// Each call plays the typing sound, then either shows the next dequeued line or, on an empty
    /// queue, ends the dialog. TapToContinue stays false after the last line, so further input does
    /// nothing.
    /// </summary>
    public void DisplayNextSentence()
    {
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Dialog_Tippen(1);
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
    /// <summary>
    /// Plays the "Out" trigger and deactivates the UI 0.5 s later; deactivateDialogueUI then starts
    /// the cutscene.
    /// </summary>
    public void EndDialogue()
    {
        Cursor.visible = false;
        DialogueUI.GetComponent<Animator>().SetTrigger("Out");
        Invoke("deactivateDialogueUI", 0.5f);

    }
    public void deactivateDialogueUI()
    {
        TapToContinue = false;
        DialogueUI.SetActive(false);
        StartCutscene();
    }
    /// <summary>
    /// Shows page 0 of the image, text and voice arrays for the chosen language. cutsceneSwitching
    /// is reset so the first press can advance.
    /// </summary>
    public void StartCutscene()
    {
        VoiceLineAudioSource.Stop();
        CutsceneUI.SetActive(true);
        cutsceneSwitching = false;
        CutsceneImage.sprite = cutscenSprites[0];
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
    /// <summary>
    /// Finds the next page by position: the index of the current sprite, text and clip in their
    /// arrays, plus one. For example, showing cutscenSprites[2] moves to entry 3 of each array. The
    /// arrays must therefore keep pages in the same order, and texts must differ, because IndexOf
    /// returns the first match. On the last sprite the cutscene closes instead.
    /// </summary>
    public IEnumerator NextCutscene()
    {
        VoiceLineAudioSource.Stop();

        if (CutsceneImage.sprite == cutscenSprites[cutscenSprites.Length-1])
        {
            FindObjectOfType<SoundManager>().Antwort();
            CutsceneUI.SetActive(false);
            StrandObj.SetActive(true);
            // The player is placed at MakiPosAmStrand, and the saved Plantania position is
            // overwritten with room 0 and those coordinates, so a reload also resumes at the
            // beach.
            p.transform.position = MakiPosAmStrand;
            p.save.currentSavedRoom_Plantania = 0;
            p.save.SavedPos_Plantania[0] = MakiPosAmStrand.x;
            p.save.SavedPos_Plantania[1] = MakiPosAmStrand.y;
            p.save.SavedPos_Plantania[2] = 0;
            p.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            // Undoes the kinematic setting made in BossDeathSequenz.
            p.GetComponent<Rigidbody2D>().isKinematic = false;
            FindObjectOfType<PlantaniaManager>().StartTemuEventAmStrand();
            BossRaumObj.gameObject.SetActive(false);
        }
        else
        {
            FindObjectOfType<SoundManager>().Tagebuch_Blättern();
            CutsceneUI.GetComponent<Animator>().SetTrigger("Switch");
            // Blocks Update from starting another NextCutscene during the 0.4 s Switch animation;
            // the page contents change only after it.
            cutsceneSwitching = true;
            yield return new WaitForSeconds(0.4f);
            cutsceneSwitching = false;
            CutsceneImage.sprite = cutscenSprites[System.Array.IndexOf(cutscenSprites, CutsceneImage.sprite) + 1];
            if (PlayerPrefs.GetInt("Sprache", 0) == 0)
            {
                CutsceneText.text = cutsceneTexts_Englisch[System.Array.IndexOf(cutsceneTexts_Englisch, CutsceneText.text) + 1];
                VoiceLineAudioSource.clip = cutsceneVoiceLines_Englisch[System.Array.IndexOf(cutsceneVoiceLines_Englisch, VoiceLineAudioSource.clip) + 1];
            }
            if (PlayerPrefs.GetInt("Sprache", 0) == 1)
            {
                CutsceneText.text = cutsceneTexts_German[System.Array.IndexOf(cutsceneTexts_German, CutsceneText.text) + 1];
                VoiceLineAudioSource.clip = cutsceneVoiceLines_German[System.Array.IndexOf(cutsceneVoiceLines_German, VoiceLineAudioSource.clip) + 1];
            }

                
            VoiceLineAudioSource.Play();
        }
        
    }
    /// <summary>
    /// Locks the player and raises BlockadeRanken. After 1 s it places the boss at its start
    /// position and begins the descent that FixedUpdate and Update handle. The name banner stays
    /// for 3 s and is removed after its 0.5 s Out animation. Control is returned by
    /// BossBrülltSpielerAn, not here.
    /// </summary>
    public IEnumerator startIntroCutscene()
    {
        // Disabling the trigger first keeps the player from starting the intro again while still
        // inside it.
        GetComponent<BoxCollider2D>().enabled = false;
        playerUiToBlockInCutscene.SetActive(false);
        cinematicUI.gameObject.SetActive(true);
        p.canMove = false;
        p.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        BlockadeRanken.SetTrigger("Hoch");
        yield return new WaitForSeconds(1f);
        Boss.transform.position = BossStartPositionInIntro.position;
        moveBossDownInIntro = true;
        yield return new WaitForSeconds(1f);
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().BlattAufwirbelSound();
        BlattAufwirbelnWennBossInsBildKommtVFX.Play();
        BossNameAnim.gameObject.SetActive(true);
        // Sprache 1 gives the German title and 0 the English one; any other value leaves the text
        // as it was.
        if (PlayerPrefs.GetInt("Sprache", 0) == 1)
        {
            bossTitleText.text = "Inselwächter";
        }
        if(PlayerPrefs.GetInt("Sprache", 0) == 0)
            
        {
            bossTitleText.text = "Island Guard";
        }
        
            bossNameText.text = "Plantora";
        yield return new WaitForSeconds(3f);
        BossNameAnim.SetTrigger("Out");
        yield return new WaitForSeconds(0.5f);
        BossNameAnim.gameObject.SetActive(false);
    }
    /// <summary>
    /// Writes both save flags first, then hides the boss. White-screen flashes cover moving the
    /// player to MakiPosiVorTemu and swapping Gift for Water, and ToterBoss is shown for 3 s. It
    /// then lowers BlockadeRanken and activates TemuBeimBoss with moveTemuIn set, so Update starts
    /// the dialog when Temu arrives, about 7.5 s in.
    /// </summary>
    public IEnumerator BossDeathSequenz()
    {
        save.bossDead = true;
       p.save.plantaniaGeschafft = true;
        bossHealthBar.gameObject.SetActive(false);
        p.canMove = false;
        p.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        // Kinematic keeps the player from falling or being pushed during the teleports;
        // NextCutscene turns it off again.
        p.GetComponent<Rigidbody2D>().isKinematic = true;
        Boss.SetActive(false);
        // Switching off and on re-enables WhiteScreen even if it was still active, so its Animator
        // starts again from its default state.
        WhiteScreen.SetActive(false);
        WhiteScreen.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        p.transform.position = MakiPosiVorTemu.position;
        p.movement.turnLeft();
        yield return new WaitForSeconds(0.5f);
        WhiteScreen.SetActive(false);
        yield return new WaitForSeconds(0.5f);
        ToterBoss.SetActive(true);
        yield return new WaitForSeconds(3f);
        WhiteScreen.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        GameObject.FindWithTag("Player").transform.position = MakiPosiVorTemu.position;
        Water.SetActive(true);
        Gift.SetActive(false);
        yield return new WaitForSeconds(0.5f);
        WhiteScreen.SetActive(false);
        yield return new WaitForSeconds(0.5f);
        cinematicUI.gameObject.SetActive(true);
        playerUiToBlockInCutscene.SetActive(false);
        yield return new WaitForSeconds(0.5f);
        BlockadeRanken.SetTrigger("Runter");
        yield return new WaitForSeconds(0.5f);
        TemuBeimBoss.SetActive(true);
        moveTemuIn = true;
        // The player stays locked while Temu walks in.
        p.canMove = false;
    }

}
