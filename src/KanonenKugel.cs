/*
 * Moves a cannonball straight up and damages the first rock it touches, then destroys itself.
 */
using UnityEngine;

public class KanonenKugel : MonoBehaviour
{
    public Rigidbody2D rb;

    void FixedUpdate()
    {
        // Reset every physics step, so the ball keeps a constant upward speed of 20.
        rb.velocity = Vector2.up * 20;
    }
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.GetComponent<KanonenMiniSpiel_Fels>())
        {
            collision.GetComponent<KanonenMiniSpiel_Fels>().Hurt();
            Destroy(this.gameObject);
        }
    }
}
