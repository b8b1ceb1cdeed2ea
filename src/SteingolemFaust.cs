/*
 * A fist hitbox that, on trigger entry, deals 2 damage to the player, to an AI_Höllenhund (passing
 * this transform along) or to an AI_Feuerbogenschütze. It also destroys any WoodCrate it touches.
 * The checks are independent, so an object carrying several of these components gets each effect.
 */
using UnityEngine;

public class SteingolemFaust : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            collision.gameObject.GetComponent<Player>().Hurt(2);
        }

        if (collision.gameObject.GetComponent<AI_Höllenhund>())
        {
            collision.gameObject.GetComponent<AI_Höllenhund>().Hurt(2, transform);
        }
        if (collision.gameObject.GetComponent<AI_Feuerbogenschütze>())
        {
            collision.gameObject.GetComponent<AI_Feuerbogenschütze>().Hurt(2);
        }
        if (collision.gameObject.GetComponent<WoodCrate>())
        {
            collision.gameObject.GetComponent<WoodCrate>().GetDestroyed();
        }
    }
}
