/*
 * Moves a spike straight down at 7 units per second by setting its velocity every frame. It hurts
 * the player by 1 on contact and is destroyed by the first collider it touches that is neither a
 * trigger nor used by an effector.
 */
using UnityEngine;

public class FallingSpike : MonoBehaviour
{
    private void Update()
    {
        GetComponent<Rigidbody2D>().velocity = Vector2.down * 7;
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (!collision.isTrigger && !collision.usedByEffector)
        {
            if (collision.gameObject.CompareTag("Player"))
            {
                collision.gameObject.GetComponent<Player>().Hurt(1);
            }
            Destroy(gameObject);
        }
    }
}
