/*
 * A blade trigger that deals 2 damage to the player and starts the knockback coroutine with Enemy
 * as its argument; it runs on the player's Movement, so it outlives this object.
 */
using UnityEngine;

public class SäbelScript : MonoBehaviour
{
    public GameObject Enemy;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            collision.gameObject.GetComponent<Player>().Hurt(2);
            collision.gameObject.GetComponent<Movement>()
                .StartCoroutine(collision.gameObject.GetComponent<Movement>().GetKnockback(Enemy));
        }
    }
}
