/*
 * Starts the linked AI_Kugelfisch following a Player-tagged collider on trigger entry, with no
 * swimming check, and stops it on exit.
 */
using UnityEngine;

public class Kugelfisch_PlayerDetection : MonoBehaviour
{
    public AI_Kugelfisch ai;
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            ai.followPlayer();
        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            ai.stopFollowPlayer();
        }
    }
}
