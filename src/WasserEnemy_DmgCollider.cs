/*
 * Deals dmg to a Player entering the trigger, but only while its CircleCollider2D and sprite are
 * both enabled.
 */
using UnityEngine;

public class WasserEnemy_DmgCollider : MonoBehaviour
{
    public int dmg;
    public SpriteRenderer sprite;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player") && GetComponent<CircleCollider2D>().enabled && sprite.enabled )
        {
            collision.GetComponent<Player>().Hurt(dmg);
        }
    }
}
