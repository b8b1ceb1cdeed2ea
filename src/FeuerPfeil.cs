/*
 * Moves a fire arrow at a fixed horizontal speed under gravity, turning it to face its velocity,
 * and handles its hits: water removes it, the Player and two enemy types take damage with an
 * explosion effect, and layer 8 makes it stick.
 */
using UnityEngine;

public class FeuerPfeil : MonoBehaviour
{
    public float speed;
    public GameObject FireExplosionVFX;

    public Rigidbody2D rb;

    public bool stuck;

    private void FixedUpdate()
    {
        // Only x is forced, and y keeps what the Rigidbody2D already has, so the arrow falls in an
        // arc while it flies at speed.
        GetComponent<Rigidbody2D>().velocity = new Vector2(speed, GetComponent<Rigidbody2D>().velocity.y);
        if(!stuck)
        {
            Vector2 vel = rb.velocity;
            float angle = Mathf.Atan2(vel.y, vel.x) * Mathf.Rad2Deg;
            transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
        }

    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.GetComponent<WaterType>())
        {
            GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Maki_JumpIntoWater(transform.position);

            Destroy(this.gameObject);
        }


        if (collision.gameObject.CompareTag("Player"))
        {
            // Destroy takes effect at the end of the frame, so the checks below still run for this
            // same collider.
            Instantiate(FireExplosionVFX, transform.position, Quaternion.Euler(-90, 0, 0));
            collision.gameObject.GetComponent<Player>().Hurt(2);

            Destroy(this.gameObject);
        }

        if(collision.gameObject.GetComponent<SteinGolemBruchstein>())
        {
            Instantiate(FireExplosionVFX, transform.position, Quaternion.Euler(-90, 0, 0));
            collision.gameObject.GetComponent<SteinGolemBruchstein>().Hurt(1);

            Destroy(this.gameObject);
        }

        if (collision.gameObject.GetComponent<AI_Feuerbogenschütze>())
        {
            Instantiate(FireExplosionVFX, transform.position, Quaternion.Euler(-90, 0, 0));
            collision.gameObject.GetComponent<AI_Feuerbogenschütze>().Hurt(2);

            Destroy(this.gameObject);
        }

        if (collision.gameObject.layer == 8 && stuck == false)
        {
            stuck = true;

            GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            // Kinematic movement and zero speed keep the arrow fixed where it hit, stuck stops the
            // rotation, and the arrow is removed after 3 seconds.
            GetComponent<Rigidbody2D>().isKinematic = true;
            speed = 0;
            Destroy(this.gameObject, 3);
        }
    }
}
