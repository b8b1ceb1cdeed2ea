/*
 * Runs a fight against two NarwaalMiniBossAI opponents. When the player enters this trigger,
 * IntroSequenz freezes the player, sends "Runter" to every animator in türen, shows both opponents
 * with their VFX and scream, then hands back control and starts each opponent's Dash. Each
 * defeated opponent calls narwaalBesiegt, and the second call starts EndEvent. EndEvent sets the
 * saved flag, sends "Hoch" to the türen animators and restores audio. The saved flag and
 * introGestartet together keep the intro from starting again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class NaarwaalKampfManagerSaveData
{
    /// <summary>
    /// Only EndEvent sets this; once it is true, OnTriggerEnter2D no longer starts the intro.
    /// </summary>
    public bool NarwaalBesiegt;
}

public class NaarwaalKampfManager : SaveableMonoBehaviour<NaarwaalKampfManagerSaveData>
{
    public Animator CinematicUI;
    public NarwaalMiniBossAI narwaal;
    public NarwaalMiniBossAI narwaal2;
    public Animator narwaalAnim, naarwaalAnim2;
    public ParticleSystem ScreamVFX, ScreamVFX2;
    public Animator[] türen;
    public Player p;
    public GameObject EventCam;
    public GameObject playerUI;
    /// <summary>
    /// Starts at zero and is never reset here, so the second call to narwaalBesiegt is what ends
    /// the fight.
    /// </summary>
    public int narwaaleBesiegt;
    private bool introGestartet;
    /// <summary>
    /// From entry to the first dash the waits add up to 1 + 1 + 0.5 + 2 + 0.5 + 1 = 6 seconds. The
    /// player stays kinematic with no velocity until control is handed back.
    /// </summary>
    public IEnumerator IntroSequenz()
    {
        p.canMove = false;
        p.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        // Kinematic keeps physics from moving the player during the cutscene; the coroutine only
        // turns it off again after the scream.
        p.GetComponent<Rigidbody2D>().isKinematic = true;
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().SwapTrack(null);

        yield return new WaitForSeconds(1f);

        foreach (Animator t in türen)
        {
            t.SetTrigger("Runter");
        }

        CinematicUI.gameObject.SetActive(true);
        yield return new WaitForSeconds(1f);

        narwaal.gameObject.SetActive(true);
        narwaal2.gameObject.SetActive(true);
        Instantiate(narwaal.BubbleTeleportVFX, narwaal.transform.position, Quaternion.identity);
        Instantiate(narwaal2.BubbleTeleportVFX, narwaal2.transform.position, Quaternion.identity);

        p.canMove = false;
        p.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        narwaalAnim.SetTrigger("SchreiPart1");
        naarwaalAnim2.SetTrigger("SchreiPart1");

        yield return new WaitForSeconds(.5f);
        ScreamVFX.Play();
        ScreamVFX2.Play();
        Camera.main.GetComponent<CamerFollow>().StartShake(2.5f, 0.1f);

        yield return new WaitForSeconds(2f);
        narwaalAnim.SetTrigger("SchreiPart2");
        naarwaalAnim2.SetTrigger("SchreiPart2");
        ScreamVFX.Stop();
        ScreamVFX2.Stop();
        CinematicUI.SetTrigger("EndEvent");



        yield return new WaitForSeconds(.5f);
        CinematicUI.gameObject.SetActive(false);

        narwaalAnim.SetTrigger("Swim");
        naarwaalAnim2.SetTrigger("Swim");
        p.canMove = true;
        p.GetComponent<Rigidbody2D>().isKinematic = false;
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().SwapToActionAmbience();
        yield return new WaitForSeconds(1f);
        // Each Dash is started on its opponent's own MonoBehaviour, so that opponent's
        // StopAllCoroutines on death can cancel it.
        narwaal.StartCoroutine(narwaal.Dash());
        narwaal2.StartCoroutine(narwaal2.Dash());
    }

    public void narwaalBesiegt()
    {
       narwaaleBesiegt++;
        // With the counter starting at 0, the first defeat gives 1 and the second gives 2, which
        // starts EndEvent.
        if (narwaaleBesiegt >= 2)
        {
            StartCoroutine(EndEvent());
        }
    }

    public IEnumerator EndEvent()
    {
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().SwapTrack(null);
        // The flag is set before the first wait, so it is already true while the camera and türen
        // sequence plays.
        save.NarwaalBesiegt = true;
        p.canMove = false;
        p.GetComponent<Rigidbody2D>().velocity = Vector2.zero;

        yield return new WaitForSeconds(1f);
        EventCam.SetActive(true);

        foreach (Animator t in türen)
        {
            t.SetTrigger("Hoch");
        }

        yield return new WaitForSeconds(2f);
        EventCam.SetActive(false);
        p.canMove = true;
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().SwapToDefaultAudio();
    }


    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Only plays the intro while the fight is unsaved, and only once per fight.
        if (collision.CompareTag("Player") && save.NarwaalBesiegt == false && !introGestartet)
        {
            introGestartet = true;
            StartCoroutine(IntroSequenz());
        }
    }
}
