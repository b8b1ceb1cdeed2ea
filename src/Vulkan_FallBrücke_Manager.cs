/*
 * Plays the falling-bridge event when started as a coroutine. It breaks the stone switch, locks
 * the player and shows the cinematic UI and event camera while the animator plays "Runter", then
 * returns control. startEventCountDown then waits timeForEvent seconds before triggering "Hoch"
 * and restoring the switch so it can be used again. p is looked up in Start, so BrückeFällt must
 * not run before Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Vulkan_FallBrücke_Manager : MonoBehaviour
{
    public GameObject playerUI;
    public Animator cinematicUI;
    public GameObject EventCamera;
    Player p;
    public float timeForEvent;

    public GameObject SteinSchalter;
    public GameObject SteinDestroyVFX;
    void Start()
    {
        p = GameObject.FindWithTag("Player").GetComponent<Player>();
    }

    public IEnumerator BrückeFällt()
    {
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().StoneBreak(this.transform.position);

        Instantiate(SteinDestroyVFX, SteinSchalter.transform.position, Quaternion.identity);
        SteinSchalter.SetActive(false);

        yield return new WaitForSeconds(1);

        p.canMove = false;
        p.GetComponent<Rigidbody2D>().velocity = Vector2.zero;

        cinematicUI.gameObject.SetActive(true);
        playerUI.SetActive(false);

      

        yield return new WaitForSeconds(0.5f);

        EventCamera.SetActive(true);

        yield return new WaitForSeconds(0.5f);

        GetComponent<Animator>().SetTrigger("Runter");

        yield return new WaitForSeconds(2);

        EventCamera.SetActive(false);

        cinematicUI.SetTrigger("EndEvent");
        yield return new WaitForSeconds(1);
        p.canMove = true;
        playerUI.SetActive(true);


        // The countdown begins only after the player has control back.
        StartCoroutine(startEventCountDown());

    }

    public IEnumerator startEventCountDown()
    {

        yield return new WaitForSeconds(timeForEvent);

        GetComponent<Animator>().SetTrigger("Hoch");
        SteinSchalter.SetActive(true);
    }
}
