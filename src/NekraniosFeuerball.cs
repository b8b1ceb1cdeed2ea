/*
 * Drives a projectile that stays kinematic until fly is set, then moves in a straight line and
 * explodes on impact. FixedUpdate rewrites its velocity every physics step, and OnCollisionEnter2D
 * damages the player or detonates on other hits.
 */
using UnityEngine;

public class NekraniosFeuerball : MonoBehaviour
{

    public float speed = 5;
    /// <summary>
    /// direction is not normalised, so the travel speed is its length times speed: (1, 1) with
    /// speed 5 gives about 7.07 units per second.
    /// </summary>
    public Vector2 direction;
    public GameObject ExplosionVFX;
    public GameObject FireVFX;

    public bool fly = false;
    public BossEnemy boss;


    void FixedUpdate()
    {
       // Velocity is set anew each physics step, so only direction and speed decide the path.
       if(fly == true)
        {
            GetComponent<Rigidbody2D>().isKinematic = false;
            GetComponent<Rigidbody2D>().velocity = direction * speed;
        }
       else
        {
            GetComponent<Rigidbody2D>().isKinematic = true;
        }
        


    }

    private void OnCollisionEnter2D(Collision2D collision)
    {

        // A fireball with fly false ignores collisions entirely.
        if (fly == true)
        {
            if (collision.gameObject.CompareTag("Player"))
            {
                // A player hit deals 2 damage, spawns the explosion and sound, then destroys the
                // fireball.
                collision.gameObject.GetComponent<Player>().Hurt(2);
                Instantiate(ExplosionVFX, transform.position, Quaternion.Euler(-90f, 0, 0));
                GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Bomb_ExplodeSound(collision.gameObject.transform.position);
                Destroy(gameObject);
            }
            else
            {
                // Contacts with Boss- or Fire-tagged objects are ignored; anything else makes the
                // fireball explode.
                if (!(collision.gameObject.CompareTag("Boss") || collision.gameObject.CompareTag("Player") || collision.gameObject.CompareTag("Fire")))
                {
                    Instantiate(ExplosionVFX, transform.position, Quaternion.Euler(-90f, 0, 0));
                    GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Bomb_ExplodeSound(collision.gameObject.transform.position);
                    Destroy(gameObject);
                }
            }
        }

    }

}
