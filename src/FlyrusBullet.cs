/*
 * Moves a projectile at a fixed velocity in every physics step. When it touches a Player-tagged
 * object or an object on layer 8, it spawns ExplosionVFX and destroys itself; only the player
 * branch deals damage, calling Hurt(1).
 */
using UnityEngine;

public class FlyrusBullet : MonoBehaviour
{
    public Vector2 direction;
    public float bulletSpeed;
    public GameObject ExplosionVFX;

    private void FixedUpdate()
    {
        // The velocity is overwritten in every FixedUpdate, so gravity or bounces never change its
        // path. For example, direction (0.6, 0.8) with bulletSpeed 5 gives a velocity of (3, 4), a
        // speed of 5 units per second.
        GetComponent<Rigidbody2D>().velocity = direction * bulletSpeed;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            collision.gameObject.GetComponent<Player>().Hurt(1);
            Instantiate(ExplosionVFX, transform.position, Quaternion.identity);
            Destroy(transform.gameObject);
        }

        if (collision.gameObject.layer == 8) //ground layer
        {
            Instantiate(ExplosionVFX, transform.position, Quaternion.identity);
            Destroy(transform.gameObject);
        }
    }
}
