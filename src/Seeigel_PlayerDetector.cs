/*
 * While the player stays in this trigger and the urchin is not being knocked back, launches the AI
 * toward the player's current position, at most once every 3 seconds.
 */
using UnityEngine;

public class Seeigel_PlayerDetector : MonoBehaviour
{
    public AI_Seeigel ai;
    private bool canAttack = true;

    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.CompareTag("Player") && canAttack && !ai.getsKnockBack)
        {
            canAttack = false;
            Invoke("canAttackAgain", 3f);
            ai.LaunchTowardsPlayer(collision.gameObject.transform.position);
        }
    }

    public void canAttackAgain()
    {
        canAttack = true;
    }
}
