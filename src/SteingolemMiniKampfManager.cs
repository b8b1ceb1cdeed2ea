/*
 * A saved arena fight. The first player entry runs a cutscene that freezes the player, switches to
 * the event camera, lowers the doors and sets the golem patrolling. EndEvent reverses this: it
 * moves the player to PlayerPosAfterEvent, raises the doors, shows MakoHaiZahn and records the
 * win. The saved kampfGewonnen flag hides the golem on later loads and blocks the entry trigger,
 * while eventRunning stops repeated entries from restarting the intro.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class SteingolemMiniKampfManagerSaveData
{
    public bool kampfGewonnen;
}

public class SteingolemMiniKampfManager : SaveableMonoBehaviour<SteingolemMiniKampfManagerSaveData>
{
    public Animator[] türen;
    public GameObject CinematicUI;
    public GameObject playerUI;
    public Player p;
    public GameObject EventCam;
    public GameObject normalCam;
    public bool eventRunning;
    public GameObject MakoHaiZahn;
    public GameObject SteinGolem;
    public Transform PlayerPosAfterEvent;

    protected override void StartPostSaveLoad()
    {
        // A fight already won keeps the golem inactive. The entry check in OnTriggerEnter2D reads
        // the same flag, so the intro never plays again.
        if (save.kampfGewonnen)
        {
            SteinGolem.SetActive(false);
        }
    }

    /// <summary>
    /// The intro lasts about 6 seconds: 1 s frozen, 1 s of cinematic UI, 0.5 s after the camera
    /// swap, 2.5 s for the doors to drop, then 1 s for the UI's EndEvent animation before control
    /// returns.
    /// </summary>
    public IEnumerator StartEvent()
    {
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().SwapTrack(null);
        p.canMove = false;
        p.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        // Zeroing velocity and then making the body kinematic keeps the player from drifting or
        // falling while input is off.
        p.GetComponent<Rigidbody2D>().isKinematic = true;
        yield return new WaitForSeconds(1f);
        CinematicUI.SetActive(true);
        playerUI.SetActive(false);
        yield return new WaitForSeconds(1.0f);
        EventCam.SetActive(true);
        // normalCam stays off for the whole fight; only EndEvent switches it back on.
        normalCam.SetActive(false);
        yield return new WaitForSeconds(0.5f);
        foreach (Animator Tür in türen)
        {
            Tür.SetTrigger("Runter");
        }
        yield return new WaitForSeconds(2.5f);
        CinematicUI.GetComponent<Animator>().SetTrigger("EndEvent");
        playerUI.SetActive(true);
        yield return new WaitForSeconds(1f);
        CinematicUI.SetActive(false);
        p.canMove = true;
        p.GetComponent<Rigidbody2D>().isKinematic = false;
        // The golem starts patrolling only after the player has control again.
        SteinGolem.GetComponent<AI_Steingolem>().patrolling = true;
        SteinGolem.GetComponent<Animator>().SetTrigger("Walk");
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().SwapToActionAmbience();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player") && !save.kampfGewonnen && !eventRunning)
        {
            // eventRunning stays true after the intro ends and through the fight until EndEvent
            // clears it, so re-entering the trigger mid-fight does nothing.
            eventRunning = true;
            StartCoroutine(StartEvent());
        }
    }

    /// <summary>
    /// The outro lasts about 6.5 seconds (0.5 + 1 + 1 + 0.5 + 1 + 1 + 0.5 + 1). The player is
    /// teleported while still kinematic, before the cinematic UI appears.
    /// </summary>
    public IEnumerator EndEvent()
    {
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().SwapToDefaultAudio();
        p.canMove = false;
        p.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        p.GetComponent<Rigidbody2D>().isKinematic = true;
        yield return new WaitForSeconds(0.5f);
        p.transform.position = PlayerPosAfterEvent.position;
        yield return new WaitForSeconds(1f);
        CinematicUI.SetActive(true);
        playerUI.SetActive(false);
        yield return new WaitForSeconds(1.0f);
        EventCam.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        foreach (Animator Tür in türen)
        {
            Tür.SetTrigger("Hoch");
        }
        yield return new WaitForSeconds(1.0f);
        MakoHaiZahn.SetActive(true);
        yield return new WaitForSeconds(1f);
        normalCam.SetActive(true);
        EventCam.SetActive(false);
        yield return new WaitForSeconds(0.5f);
        CinematicUI.GetComponent<Animator>().SetTrigger("EndEvent");
        playerUI.SetActive(true);
        yield return new WaitForSeconds(1f);
        CinematicUI.SetActive(false);
        p.canMove = true;
        p.GetComponent<Rigidbody2D>().isKinematic = false;
        // The win is written only after the whole outro has run, so stopping the coroutine early
        // leaves the fight recorded as not won.
        save.kampfGewonnen = true;
        eventRunning = false;
    }
}
