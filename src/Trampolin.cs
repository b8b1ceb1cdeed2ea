/*
 * Launches any entering object that has a Rigidbody2D straight up, with a sound and animation
 * triggers.
 */
using UnityEngine;

public class Trampolin : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.GetComponent<Rigidbody2D>())
        {
            GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Trampolin(transform.position);
            if (collision.gameObject.CompareTag("Player"))
            {
                collision.gameObject.GetComponent<Movement>().TestAnim.SetTrigger("Jump");
            }

            if (GetComponent<Animator>())
            {
                GetComponent<Animator>().SetTrigger("Bounce");
            }

            // Zeroing velocity first makes the bounce independent of fall speed: an impulse of 25
            // on a mass of 1 leaves exactly 25 units per second upward, and on a mass of 2 half
            // that.
            collision.gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            collision.gameObject.GetComponent<Rigidbody2D>().AddForce(Vector2.up * 25f, ForceMode2D.Impulse);
        }
    }
}
