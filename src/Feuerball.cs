/*
 * Moves a fireball along a set direction and explodes on contact; fromBoss chooses both its path
 * and which target it can damage.
 */
using UnityEngine;

public class Feuerball : MonoBehaviour
{
    public GameObject ExplosionPref;

    public bool fromBoss = true;

    public Vector2 dir;
    public Vector2 dirToBoss;


    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(fromBoss == true)
        {
            // The direction is not normalized, so its length scales the speed: dir (1, 0) gives 10
            // units per second, set again every frame.
            GetComponent<Rigidbody2D>().velocity = dir * 10;
        }
        

        if(fromBoss == false)
        {
            GetComponent<Rigidbody2D>().velocity = dirToBoss * 15;
        }
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Player") && fromBoss == true)
        {
            collision.gameObject.GetComponent<Player>().Hurt(1);

            Instantiate(ExplosionPref, transform.position, Quaternion.Euler(-90, 0, 0));

            Destroy(gameObject);
        }

        // Only a fireball with fromBoss false can damage a MiniBoss-tagged object, for 5 through
        // its BossAI.
        if (collision.gameObject.CompareTag("MiniBoss") && fromBoss == false)
        {
            collision.gameObject.GetComponent<BossAI>().Hurt(5);

            Instantiate(ExplosionPref, transform.position, Quaternion.Euler(-90, 0, 0));

            Destroy(gameObject);
        }

        // Ground hits explode the ball whichever side fired it.
        if (collision.gameObject.CompareTag("Ground"))
        {
            Instantiate(ExplosionPref, transform.position, Quaternion.Euler(-90, 0, 0));

            Destroy(gameObject);
        }
    }
}
