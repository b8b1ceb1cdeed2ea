/*
 * Moves at a constant velocity of dir * speed, reapplied every physics step. On touching the
 * player or anything on layer 8, it spawns destroyVFX and destroys itself; this class deals no
 * damage on its own.
 */
using UnityEngine;

public class SteinGolem_Feuerball : MonoBehaviour
{
    public Vector2 dir;
    public float speed;
    public GameObject destroyVFX;

    private void FixedUpdate()
    {
        GetComponent<Rigidbody2D>().velocity = dir * speed;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            Instantiate(destroyVFX, transform.position, Quaternion.identity);
            Destroy(gameObject);
        }
        if (collision.gameObject.layer == 8)
        {
            Instantiate(destroyVFX, transform.position, Quaternion.identity);
            Destroy(gameObject);
        }
    }
}
