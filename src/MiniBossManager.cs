/*
 * Runs the mini boss fight from saved state through the intro cutscene to defeat. On load, a dead
 * boss with a stored corpse position is swapped for its corpse; otherwise the boss and the trigger
 * are enabled. Entering the trigger freezes the player and plays the FragezeichenOn cutscene.
 * ReplaceObjectByCorpse stores the corpse, saves, and hands over to BossDefeated and EndEvent.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MiniBossManager : SaveableMonoBehaviour<MiniBossDungeon1SaveData>
{
    bool started = false;

    public BossAI Boss;
    public Animator TürAnim;
    public Animator CinematicAnim;
    public Animator NPCBubble;
    public Player Player;
    public Animator FragezeichenBoss;
    public GameObject BossHealthBar;
    public Animator Käfig;
    public BoxCollider2D KäfigCollider;
    public GameObject Corpse;

    public float[] BossCorpsePos;

    public GameObject Schlüssel;

    protected override void StartPostSaveLoad()
    {
        // A dead boss with an empty CorpsePos takes the else branch, so the boss is shown, but the
        // trigger still refuses to start the fight because MiniBossDead is true.
        if (save.MiniBossDead && save.CorpsePos.Length != 0)
        {
            Corpse.SetActive(true);
            Corpse.transform.position = new Vector2(save.CorpsePos[0], save.CorpsePos[1]);
            Boss.Parent.gameObject.SetActive(false);

            // Disabling this trigger keeps the intro from firing again.
            GetComponent<BoxCollider2D>().enabled = false;

            if(save.keyCollected)
            {
                Schlüssel.SetActive(false);
            }
            else
            {
                Schlüssel.SetActive(true);
            }
        }
        else
        {
            GetComponent<BoxCollider2D>().enabled = true;
            Corpse.SetActive(false);
            Boss.Parent.gameObject.SetActive(true);
        }
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // The started flag, the active boss and the saved death flag each block a second start.
        if(collision.gameObject.CompareTag("Player") && !started && Boss.Parent.gameObject.activeInHierarchy == true && save.MiniBossDead == false)
        {
            openCinematicUI();

            started = true;
        }
    }

    /// <summary>
    /// Timed from the start: question mark on at 0.5 s, Off trigger at 1.5 s, hidden at 1.6 s, boss
    /// flipped at 2.1 s, action music and boss animation at 3.1 s, health bar and UI at 7.1 s,
    /// cutscene UI gone at 7.6 s.
    /// </summary>
    public IEnumerator FragezeichenOn()
    {
        yield return new WaitForSeconds(0.5f);

        FragezeichenBoss.gameObject.SetActive(true);

        yield return new WaitForSeconds(1f);

        FragezeichenBoss.SetTrigger("Off");

        yield return new WaitForSeconds(0.1f);
        FragezeichenBoss.gameObject.SetActive(false);

        yield return new WaitForSeconds(0.5f);
        Boss.Parent.transform.localScale = new Vector2(-1, 1);

        yield return new WaitForSeconds(1f);

        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().SwapToActionAmbience();

        Boss.StartAnimation();

        yield return new WaitForSeconds(4f);

        BossHealthBar.gameObject.SetActive(true);

        Player.GetComponent<Player>().ActivateUIAfterCutscene();

        CinematicAnim.SetTrigger("EndEvent");

        Invoke("DeactivateCutsceneUI", 0.5f);
    }


    public void openDoors()
    {
        TürAnim.SetTrigger("Open");
    }

    public void closeDoors()
    {
        TürAnim.SetTrigger("Close");
    }
    public void openCinematicUI()
    {
        Player.GetComponent<Player>().DeactivateUIBeforeCutscene();

        if (CinematicAnim.gameObject.activeInHierarchy == false)
        {
            CinematicAnim.gameObject.SetActive(true);
        }

        // The player stays frozen until EndEvent sets canMove back to true.
        Player.canMove = false;
        Player.GetComponent<Rigidbody2D>().velocity = Vector2.zero;

        StartCoroutine(FragezeichenOn());

        // The doors close 2 s in, while the coroutine is still running.
        Invoke("closeDoors", 2);
    }
    public void BossDefeated()
    {
        BossHealthBar.SetActive(false);

        Invoke("DeactivateBossHealthbar", 0.3f);
        Player.GetComponent<Player>().ActivateUIAfterCutscene();

        CinematicAnim.SetTrigger("EndEvent");

        Invoke("DeactivateCutsceneUI", 0.5f);

        


        // EndEvent runs at once; the cutscene UI and health bar are turned off later by the Invoke
        // calls above.
        EndEvent();

    }

    public void DeactivateCutsceneUI()
    {
        CinematicAnim.gameObject.SetActive(false);
    }
    
    public void DeactivateBossHealthbar()
    {
        BossHealthBar.gameObject.SetActive(false);
    }

    public void EndEvent()
    {
        if(Schlüssel != null)
        {
            Schlüssel.SetActive(true);
        }
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().SwapToDefaultAudio();

        openDoors();
        Player.canMove = true;
    }

    public void ReplaceObjectByCorpse()
    {
        // The corpse takes the boss's x but keeps its own y.
        Vector2 CorpsePosition = new Vector2(Boss.gameObject.transform.position.x, Corpse.transform.position.y);
        Corpse.SetActive(true);

        Corpse.transform.position = CorpsePosition;
        
        Boss.Parent.gameObject.SetActive(false);
        save.CorpsePos = new float[2];
        save.CorpsePos[0] = CorpsePosition.x;
        save.CorpsePos[1] = CorpsePosition.y;
        save.MiniBossDead = true;

        // Save is called only after CorpsePos and MiniBossDead are written.
        Player.GetComponent<Player>().Save();

        BossDefeated();
    }
}
