/*
 * A falling projectile that drops straight down at downSpeed until PunchBack sends it flying away
 * from the player. After that it can no longer hurt the player and instead deals 10 damage to the
 * object tagged MiniBoss. Any contact with Ground destroys it in either mode.
 */
using UnityEngine;

public class Spike : MonoBehaviour
{
    public float downSpeed;
    public bool BackToBoss;
    public GameObject Boss;
    public Vector2 dir;

    private void Start()
    {
        gameObject.layer = 24;
        Boss = GameObject.FindWithTag("MiniBoss");
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Player") && !BackToBoss)
        {
            collision.gameObject.GetComponent<Player>().Hurt(1);
            Destroy(gameObject);
        }
        if (collision.gameObject.CompareTag("MiniBoss") && BackToBoss)
        {
            collision.gameObject.GetComponent<BossAI>().Hurt(10);
            Destroy(gameObject);
        }
        if (collision.gameObject.CompareTag("Ground"))
        {
            Destroy(gameObject);
        }
    }

    public void PunchBack(Vector2 playerPos)
    {
        // The direction is not normalized, so the return speed scales with distance. A spike 2
        // units from playerPos flies twice as fast as one 1 unit away, at dir * downSpeed * 4.
        dir = (Vector2)transform.position - playerPos;
        BackToBoss = true;
    }

    private void Update()
    {
        // Velocity is reassigned every frame in both modes, so gravity and collision impulses
        // never bend the path.
        if (BackToBoss)
        {
            gameObject.layer = 25;
            GetComponent<Rigidbody2D>().velocity = this.dir * downSpeed * 4f;
        }
        else
        {
            GetComponent<Rigidbody2D>().velocity = Vector2.down * downSpeed;
        }
    }
}
