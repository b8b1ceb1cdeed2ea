/*
 * Deals 2 damage to the Player when a Player-tagged collider enters this trigger.
 */
using UnityEngine;

public class FallSpinne_HitBox : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            collision.gameObject.GetComponent<Player>().Hurt(2);
        }
    }
}
