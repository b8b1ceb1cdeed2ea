/*
 * Runs the boss encounter in scripted stages. Entering the trigger starts the intro once: it
 * freezes and faces the player right, stops music with SwapTrack(null), hides the UI and runs the
 * boss's cutscene coroutine. EndBossIntro then gives control back, shows the health bar, lets the
 * boss act and take hits, and switches to boss ambience. TriggerTemuEventAfterFight freezes the
 * player again and moves them into place for the NPC scene after the fight.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BossFight : MonoBehaviour
{

    public Animator CinematicAnim;

    public Player p;

    public bool eventTriggered;

    public BossEnemy BossScript;

    public AudioClip BossMusic;

    public GameObject BossHEalthBar;

    public Transform MakiPosAfterFight;
    public NPC_Temu temuManager;

    public void StartBossEvent()
    {
        p.canMove = false;
        // Clearing canMove alone would leave the current velocity, so the player could keep
        // sliding into the cutscene.
        p.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        p.movement.turnRight();
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().SwapTrack(null);
        p.DeactivateUIBeforeCutscene();


        if (!CinematicAnim.gameObject.activeInHierarchy)
        {
            CinematicAnim.gameObject.SetActive(true);
        }
        // The coroutine runs on BossScript, so it belongs to the boss object's lifetime rather
        // than this trigger's.
        BossScript.StartCoroutine(BossScript.StartCutScene());
    }

    public void EndBossIntro()
    {
        p.ActivateUIAfterCutscene();
        BossHEalthBar.SetActive(true);
        CinematicAnim.SetTrigger("EndEvent");
        // The half-second delay keeps the animator active while it handles the EndEvent trigger,
        // before its object is disabled.
        Invoke(nameof(DeactivateCutsceneUI), .5f);
        p.canMove = true;
        BossScript.countToNextMove();
        BossScript.canBeHitted = true;
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().SwapToBossAmbience();
    }

    public void DeactivateCutsceneUI()
    {
        CinematicAnim.gameObject.SetActive(false);
    }

    public void ToMenu()
    {
        SceneManager.LoadScene(0);
    }

    public void TriggerTemuEventAfterFight()
    {
        p.canMove = false;
        p.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        p.movement.turnRight();
        p.gameObject.transform.position = MakiPosAfterFight.position;
        temuManager.TemuTrifftMakiNachDemBosskampf();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player") && !eventTriggered)
        {
            // Setting the flag first means entering the trigger again never restarts the intro.
            eventTriggered = true;
            StartBossEvent();
        }
    }
}
