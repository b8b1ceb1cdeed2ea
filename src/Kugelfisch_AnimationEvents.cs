/*
 * Forwards Explode calls to the linked AI_Kugelfisch, and makes it follow a player who enters this
 * trigger while swimming and stop when any player collider leaves.
 */
using UnityEngine;

public class Kugelfisch_AnimationEvents : MonoBehaviour
{
    public AI_Kugelfisch ai;

    public void Explode()
    {
        ai.Explode();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            if (collision.gameObject.GetComponent<Movement>().swimming)
            {
                ai.followPlayer();
            }
        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
           ai.stopFollowPlayer();
        }
    }
}
