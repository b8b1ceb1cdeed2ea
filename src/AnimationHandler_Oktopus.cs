/*
 * Forwards events to an AI_Oktopus. The shoot event turns aiming off and then fires, and the
 * player staying in or leaving this trigger toggles the aim visual and the in-range flag.
 */
using UnityEngine;

public class AnimationHandler_Oktopus : MonoBehaviour
{
    public AI_Oktopus ai;

    public void TriggerShootFunction()
    {
        ai.canAim = false;
        ai.Shoot();
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            ai.AimVisual.SetActive(true);
            ai.playerInRange = true;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            ai.AimVisual.SetActive(false);
            ai.playerInRange = false;
        }
    }
}
