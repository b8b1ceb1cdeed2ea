/*
 * A hanging stone that swaps from its box to its polygon collider when set falling or when the
 * player enters its trigger, hurts the player on every collision and locks in place on its first
 * layer 8 hit while falling. Re-enabling a fallen or stuck stone returns it to startPos with the
 * box collider and a kinematic body.
 */
using UnityEngine;

public class SteinZapfenLogik : MonoBehaviour
{
    private bool falling;
    private bool stuckInGround;
    private Vector2 startPos;

    void Start()
    {
        startPos = transform.position;
    }

    private void OnEnable()
    {
        if (falling || stuckInGround)
        {
            GetComponent<PolygonCollider2D>().enabled = false;
            GetComponent<BoxCollider2D>().enabled = true;
            transform.position = startPos;
            falling = false;
            stuckInGround = false;
            GetComponent<Rigidbody2D>().isKinematic = true;
        }
    }

    public void fallingActive()
    {
        falling = true;
        GetComponent<BoxCollider2D>().enabled = false;
        GetComponent<PolygonCollider2D>().enabled = true;
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            collision.gameObject.GetComponent<Player>().Hurt(2);
        }

        // The stuckInGround test makes the landing sound, stop and shake run once; later ground
        // contacts skip them.
        if (collision.gameObject.layer == 8 && falling && !stuckInGround)
        {
            GameObject.FindWithTag("Sound").GetComponent<SoundManager>().StoneBreak(transform.position);
            GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            GetComponent<Rigidbody2D>().isKinematic = true;
            falling = false;
            stuckInGround = true;
            Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.2f);
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            // Only the colliders are swapped here; falling stays false, so this path alone never
            // arms the landing branch above.
            if (!falling && !stuckInGround)
            {
                GetComponent<BoxCollider2D>().enabled = false;
                GetComponent<PolygonCollider2D>().enabled = true;
            }
        }
    }
}
