/*
 * Deals 2 damage to a player entering this trigger, only while the miniboss's canBeDamaged flag is
 * set.
 */
using UnityEngine;

public class SeesternDamagePlayer : MonoBehaviour
{
    public AI_SeesternMiniboss ai;
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player") && ai.canBeDamaged)
        {
            collision.GetComponent<Player>().Hurt(2);
        }
    }
}
