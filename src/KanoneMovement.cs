/*
 * Drives the cannon in the cannon minigame: horizontal input moves the body, spins the wheel,
 * flips the sprite and sets the animation. Shoot spawns a cannonball at ShootPoint. Nothing moves
 * or fires until spawner.start is true.
 */
using UnityEngine;

public class KanoneMovement : MonoBehaviour
{
    public Rigidbody2D rb;
    public float speed;
    public GameObject Rad;
    public GameObject Kugel;
    public Transform ShootPoint;
    public Animator makiAnim;
    public KanonenMinispiel_FelsSpawner spawner;

    public bool walking;
    public Animator MakiAnim;
    public void Shoot()
    {
        // Both sound and ball are skipped before the minigame starts.
        if (spawner.start)
        {
            FindObjectOfType<SoundManager>().Canon_ShootSound();
            Instantiate(Kugel, ShootPoint.position, Quaternion.identity);
        }
    }

    void Update()
    {
        if (spawner.start)
        {
            if (Input.GetAxis("Horizontal") > 0)
            {
                // The wheel turns a fixed 10 degrees per frame, so its spin speed depends on frame
                // rate. The x scale of 1 or -1 faces the cannon in the direction of input.
                Rad.transform.Rotate(0, 0, 10);
                transform.localScale = new Vector2(1, 1);
            }
            if (Input.GetAxis("Horizontal") < 0)
            {
                Rad.transform.Rotate(0, 0, -10);
                transform.localScale = new Vector2(-1, 1);
            }
            // Freezes makiAnim while there is no horizontal input, so the animation pauses rather
            // than resets.
            if (Input.GetAxis("Horizontal") == 0)
            {
                makiAnim.speed = 0f;
            }
            else
            {
                makiAnim.speed = 1f;
            }

            // The walking flag sends the Idle or Walk trigger only when movement starts or stops,
            // not every frame.
            if (walking == true && rb.velocity.magnitude == 0)
            {
                walking = false;
                MakiAnim.SetTrigger("Idle");
            }
            if (walking == false && rb.velocity.magnitude > 0)
            {
                walking = true;
                MakiAnim.SetTrigger("Walk");
            }
        }
    }
    void FixedUpdate()
    {
        if (spawner.start)
        {
            // Sets only the horizontal velocity from input times speed and keeps the vertical
            // velocity unchanged.
            rb.velocity = new Vector2(Input.GetAxis("Horizontal") * speed, rb.velocity.y);
        }
    }
}
