/*
 * StartEvent and StartOctoDialogVorTodesCinematic each pin Maki and Octo to fixed poses, switch to
 * the cinematic camera and fill the shared sentences queue with the opening or ending lines for
 * the saved language. Update advances the queue while DialogUI is shown. When the queue runs out,
 * EndDialog plays the Out animation and DeactivateDialogueUI runs 0.3 s later. That method tells
 * the two dialogs apart by the last text shown: after the ending lines it runs the death sequence
 * and credits, otherwise it returns control and starts TentakelRad.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Octo3D_FightManager : MonoBehaviour
{
    public GameObject playerUI, CinematicUI, DialogUI;

    public Player p;
    public MakiControllerWaterWorld playerHai;
    public Boss_Octo3D octo;

    public GameObject WhiteScreen, BossHealthBar;

    public TextMeshProUGUI dialogNameText, dialogText;
    public Image dialogIcon;
    public Sprite OctoIcon;
    public GameObject TypeIndicator;
    public bool TapToContinue;

    [TextArea(3, 10)]
    public string[] OctosLinesAmAnfang;
    [TextArea(3, 10)]
    public string[] OctosLinesAmAnfang_Englisch;
    [TextArea(3, 10)]
    public string[] OctosLinesAmEnde;
    [TextArea(3, 10)]
    public string[] OctosLinesAmEnde_Englisch;
    /// <summary>
    /// Created in Start, so both dialog coroutines rely on Start having run before they enqueue
    /// into it.
    /// </summary>
    public Queue<string> sentences;

    public Vector3 Maki_PosInFrontOfOcto, Octo_DeathPos;
    public Quaternion Maki_RotInFrontOfOcto, Octo_DeathRot;

    public GameObject PlayerCam, CinematicCam;

    public Material StormySky, normalSky;
    public Animator[] TentakelOcto;
    public Animator HeadAnim;
    public ParticleSystem RoarVFX;
    public GameObject ExplosionVFX;
    public GameObject OctoVisual;
    public GameObject CreditsUI;

    public GameObject ExplosionVFXOcto;
    public AudioSource OctoScreamSFX;

    public void startCutsceneBeforeFinalFight()
    {
        StartCoroutine(StartEvent());
    }

    void Start()
    {
        sentences = new Queue<string>();
    }

    void Update()
    {
        // && binds tighter than ||, so either Space or the controller jump button advances the
        // dialog only while DialogUI is active in the hierarchy.
        if (DialogUI.activeInHierarchy && Input.GetKeyDown(KeyCode.Space) || DialogUI.activeInHierarchy && Input.GetButtonDown("ControllerJump"))
        {
            DisplayNextSentence();
        }
    }

    public IEnumerator StartEvent()
    {
        FindObjectOfType<SoundManager>().SwapTrack(null);

        MakiAndOctoPosInFront();
        p.canMove = false;

        RenderSettings.skybox = StormySky;

        CinematicCam.SetActive(true);
        PlayerCam.SetActive(false);

        playerUI.SetActive(false);   
        yield return new WaitForSeconds(2f);

        DialogUI.SetActive(true);
        dialogNameText.text = "Octavio";
        dialogText.text = "";
        dialogIcon.sprite = OctoIcon;

        // Sprache 1 loads OctosLinesAmAnfang and 0 the English array; any other value enqueues
        // nothing, so DisplayNextSentence finds the queue empty and ends the dialog at once.
        if (PlayerPrefs.GetInt("Sprache") == 1)
        {
            foreach (string Zeile in OctosLinesAmAnfang)
                sentences.Enqueue(Zeile);
        }
        if (PlayerPrefs.GetInt("Sprache") == 0)
        {
            foreach (string Zeile in OctosLinesAmAnfang_Englisch)
                sentences.Enqueue(Zeile);
        }
        DisplayNextSentence();
    }

    public void DisplayNextSentence()
    {
        // The typing sound and indicator reset also run on the final call that finds the queue
        // empty.
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Dialog_Tippen(1);
        TypeIndicator.SetActive(false);
        TapToContinue = false;

        if (sentences.Count == 0 || sentences is null)
        {
            EndDialog();
            return;
        }
        // The line is shown whole, and the indicator and TapToContinue come back on only when a
        // line was actually shown.
        string sentence = sentences.Dequeue();
        dialogText.text = sentence;
        TypeIndicator.SetActive(true);
        TapToContinue = true;

    }
    public void EndDialog()
    {
        // If deactivation is already scheduled, a repeat press during the 0.3 s fade is ignored,
        // so DeactivateDialogueUI runs once per dialog end.
        if (IsInvoking("DeactivateDialogueUI"))
            return;
        DialogUI.GetComponent<Animator>().SetTrigger("Out");
        Invoke("DeactivateDialogueUI", 0.3f);
    }

    public void DeactivateDialogueUI()
    {
        DialogUI.gameObject.SetActive(false);

        // dialogText still holds the last dequeued line, because the empty-queue call does not
        // clear it. Matching it against the final entry of either ending array picks the death
        // sequence, and any other text resumes the fight. Both ending arrays must be non-empty for
        // the indexing.
        if(dialogText.text == OctosLinesAmEnde[OctosLinesAmEnde.Length - 1] || dialogText.text == OctosLinesAmEnde_Englisch[OctosLinesAmEnde_Englisch.Length - 1])
        {
            StartCoroutine(OctoDeathSequenzNachDialog());
        }
        else
        {
            FindObjectOfType<SoundManager>().SwapToBossAmbience();
            octo.canBeDamaged = true;
            octo.StartCoroutine(octo.TentakelRad());
            p.canMove = true;

            playerUI.SetActive(true);
            BossHealthBar.SetActive(true);

            PlayerCam.SetActive(true);
            CinematicCam.SetActive(false);
        }
    }

    public void MakiAndOctoPosInFront()
    {
        playerHai.gameObject.transform.position = Maki_PosInFrontOfOcto;
        playerHai.gameObject.transform.rotation = Maki_RotInFrontOfOcto;
        p.canMove = false;
        FindObjectOfType<MakiControllerWaterWorld>().GetComponent<Rigidbody>().velocity = Vector3.zero;

        octo.transform.position = Octo_DeathPos;
        octo.transform.rotation = Octo_DeathRot;
        octo.GetComponent<Rigidbody>().velocity = Vector3.zero;
    }

    public IEnumerator StartOctoDialogVorTodesCinematic()
    {
        // Damage is disabled and OctoFinalBesiegt is flagged in p.save before any wait, so hits
        // during the pauses change nothing.
        octo.canBeDamaged = false;
        p.save.OctoFinalBesiegt = true;
        yield return new WaitForSeconds(.5f); // WartungsZeit

        MakiAndOctoPosInFront();

        playerUI.SetActive(false);

        CinematicCam.SetActive(true);
        PlayerCam.SetActive(false);

        yield return new WaitForSeconds(.5f); // WartungsZeit
        // WhiteScreen is cleared only after the repositioning and camera switch, so the jump in
        // pose is not seen.
        WhiteScreen.SetActive(false);

        DialogUI.SetActive(true);
        dialogNameText.text = "Octavio";
        dialogText.text = "";
        dialogIcon.sprite = OctoIcon;

        if (PlayerPrefs.GetInt("Sprache") == 1)
        {
            foreach (string Zeile in OctosLinesAmEnde)
                sentences.Enqueue(Zeile);
        }
        if (PlayerPrefs.GetInt("Sprache") == 0)
        {
            foreach (string Zeile in OctosLinesAmEnde_Englisch)
                sentences.Enqueue(Zeile);
        }
        DisplayNextSentence();
    }

    public IEnumerator OctoDeathSequenzNachDialog()
    {
        CinematicUI.SetActive(true);
        playerUI.SetActive(false);
        BossHealthBar.SetActive(false);
        // Timing from the start: roar at 1 s, scream at 1.2 s, explosion with Octo hidden at 3.2
        // s, then save data and credits at 5.2 s.
        yield return new WaitForSeconds(1f);
        HeadAnim.SetTrigger("Brüll");
        yield return new WaitForSeconds(.2f);
        OctoScreamSFX.Play();
        yield return new WaitForSeconds(2f);
        Instantiate(ExplosionVFXOcto, octo.transform.position, Quaternion.identity);
        octo.gameObject.SetActive(false);

        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Bomb_ExplodeSound(transform.position);
        FindObjectOfType<AchievementManager>().ACH_Reckless();
        FindObjectOfType<AchievementManager>().ACH_Demonic();

        yield return new WaitForSeconds(2f);

        p.canMove = false;
        p.save.Octo2DBesiegt = true;
        p.save.OctoFinalBesiegt = true;
        // The save data puts the player in dungeon 3, room 0, at fixed NPCInsel coordinates with
        // both Octo fights marked won, before SaveWithOutPosition is called and the credits show.
        p.save.currentSavedDungeon = 3;
        p.save.currentSavedRoom = 0;
        p.save.SavedPos_NPCInsel[0] = 25.59f;
        p.save.SavedPos_NPCInsel[1] = 0.531f;
        p.save.SavedPos_NPCInsel[2] = 0;

        p.SaveWithOutPosition();
        CreditsUI.SetActive(true);
    }
}
