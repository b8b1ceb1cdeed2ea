/*
 * Damages the player and breaks vases on contact, through both trigger overlaps and solid
 * collisions. A Player-tagged object takes damage through Player.Hurt and, when knockback is set,
 * also gets a knockback coroutine. A Vase-tagged object has GetDestroyed called on its WoodCrate.
 */
using UnityEngine;

public class HurtPlayer : MonoBehaviour
{
    public int damage;
    public bool knockback;
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            collision.gameObject.GetComponent<Player>().Hurt(damage);
            // The coroutine runs on the player's own Movement component, and this object is passed
            // to it as the knockback source.
            if (knockback) { collision.gameObject.GetComponent<Movement>().StartCoroutine(collision.gameObject.GetComponent<Movement>().GetKnockback(transform.gameObject)); }
        }
        if (collision.gameObject.CompareTag("Vase"))
        {
            collision.gameObject.GetComponent<WoodCrate>().GetDestroyed();
        }
    }
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            collision.gameObject.GetComponent<Player>().Hurt(damage);
            if (knockback) { collision.gameObject.GetComponent<Movement>().StartCoroutine(collision.gameObject.GetComponent<Movement>().GetKnockback(transform.gameObject)); }
        }
        if (collision.gameObject.CompareTag("Vase"))
        {
            collision.gameObject.GetComponent<WoodCrate>().GetDestroyed();
        }
    }
}
