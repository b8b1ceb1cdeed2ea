/*
 * A thrown weapon that flies along direction for half a second, then homes back to the Player
 * transform and, once within 0.5 units, hands itself back through Movement.ScytheInHand and is
 * destroyed. Contacts on the way damage bosses, bats and skeletons, redirect impulse objects,
 * break crates, trigger bombs, cut grass and collect coins into the player's saved count; hitting
 * an enemy-type target starts the return early.
 */
using UnityEngine;
public class WurfSenseLogic : MonoBehaviour
{
    public float duration = 3f;
    public float speed = 3f;
    public Vector2 direction;
    public Rigidbody2D rb;
    public Transform Player;
    bool comeBack;

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        // After 0.5 s of outbound flight Back switches it to homing.
        Invoke("Back", 0.5f);
    }

    public void Back()
    {
        comeBack = true;
        // With the circle collider off, the return flight no longer touches anything through it.
        GetComponent<CircleCollider2D>().enabled = false;
    }

    void Update()
    {
        if(!comeBack)
        {
            // Velocity scales with the length of direction; a unit vector gives exactly speed.
            rb.velocity = direction * speed;
        }
        else
        {
            Vector2 dir = Player.position - transform.position;
            // Normalized, so the return speed is exactly speed at any distance.
            dir.Normalize();
            rb.velocity = dir * speed;
        }
        if (comeBack)
        {
            // Within 0.5 units the player's Movement gets the weapon back and the projectile is
            // removed.
            if(Vector2.Distance(transform.position, Player.position) <= 0.5f)
            {
                Player.gameObject.GetComponent<Movement>().ScytheInHand = true;
                Destroy(gameObject);
            }
        }                
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        // Hitting a boss, impulse object, bat or skeleton turns the projectile around early;
        // crates, bombs, coins and grass do not.
        if (collision.gameObject.CompareTag("MiniBoss"))
        {           
            Back();            
            collision.gameObject.GetComponent<BossAI>().Hurt(2);
        }

        if (collision.gameObject.CompareTag("Impulse"))
        {
            Back();
            collision.gameObject.GetComponent<ImpulseMove>().otherDir();
        }

        if (collision.gameObject.CompareTag("Bat"))
        {
            Back();            
            collision.gameObject.GetComponent<BatAI>().Hurt(1);
        }

        if (collision.gameObject.CompareTag("Enemy"))
        {
            if(collision.gameObject.gameObject.GetComponent<SkelettAI>())
            {
                Back();
                collision.gameObject.GetComponent<SkelettAI>().Hurt(1);
            }            
        }

        if(collision.gameObject.GetComponent<WoodCrate>() != null)
        {            
            if (!collision.gameObject.GetComponent<Collider2D>().isTrigger)
            {
                collision.gameObject.GetComponent<WoodCrate>().GetDestroyed();
            }
        }

        if (collision.gameObject.GetComponent<Bomb>() != null)
        {
            collision.gameObject.GetComponent<Bomb>().Go();           
        }

        if (collision.gameObject.CompareTag("PhysicCoin"))
        {
            GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Maki_CoinCollect(transform.position);

            // A coin with a parent is removed together with its whole parent hierarchy.
            if (collision.gameObject.transform.parent != null)
            {
                Destroy(collision.gameObject.transform.parent.gameObject);
            }
            else
            {
                Destroy(collision.gameObject);
            }

            // Each coin adds one to the saved count and refreshes the on-screen coin text.
            Player.GetComponent<Player>().save.coinsSaved++;
            Player.GetComponent<Player>().coinText.text = Player.GetComponent<Player>().save.coinsSaved.ToString();
        }

        if (collision.gameObject.CompareTag("Grass"))
        {
            collision.gameObject.GetComponent<Grass>().Destroy();
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        // Trigger coins tagged Coin are collected the same way as PhysicCoin contacts.
        if (other.gameObject.CompareTag("Coin"))
        {
            GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Maki_CoinCollect(transform.position);

            if (other.gameObject.transform.parent != null)
            {
                Destroy(other.gameObject.transform.parent.gameObject);
            }
            else
            {
                Destroy(other.gameObject);
            }

            Player.GetComponent<Player>().save.coinsSaved++;
            Player.GetComponent<Player>().coinText.text = Player.GetComponent<Player>().save.coinsSaved.ToString();
        }
        if (other.gameObject.CompareTag("Grass"))
        {
            other.gameObject.GetComponent<Grass>().Destroy();
        }
    }
}
