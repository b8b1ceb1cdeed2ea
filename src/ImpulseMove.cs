/*
 * Moves a projectile left or right at a constant speed and removes it after 5 seconds. otherDir
 * reverses it once, changes its layer and raises its speed to 15. Touching the player deals 1
 * damage and destroys it; a MiniBoss-tagged BossAI is affected only after it has been reversed.
 */
using UnityEngine;

public class ImpulseMove : MonoBehaviour
{
    public float speed = 10f;
    public bool moveRight;

    public bool back;

    void Start()
    {
       Destroy(gameObject,5f);
       gameObject.transform.gameObject.layer = 24;
    }

   
    void Update()
    {
        if (moveRight)
        {
            // Velocity is set every frame with no vertical part, so gravity or impacts cannot
            // change the path.
            GetComponent<Rigidbody2D>().velocity = Vector2.right * speed;
        }
        else if (!moveRight)
        {
            GetComponent<Rigidbody2D>().velocity = Vector2.left * speed;
        }
    }

    public void otherDir()
    {
        // The back flag makes any later call do nothing, so the projectile turns only once.
        if (moveRight && !back)
        {
            gameObject.transform.gameObject.layer = 25;        
            back = true;
            moveRight = false;
            speed = 15f;
        }
        else if(!moveRight && !back)
        {
            gameObject.transform.gameObject.layer = 25;
            back = true;
            moveRight = true;
            speed = 15f;
        }
    }

    private void OnTriggerEnter2D(Collider2D collision) {
        if (collision.gameObject.CompareTag("Player"))
        {
            collision.gameObject.GetComponent<Player>().Hurt(1);
            Destroy(gameObject);
        }

        if (collision.gameObject.CompareTag("MiniBoss")&& back)
        {
            if(collision.gameObject.GetComponent<BossAI>().hittable == true)
            {
                collision.gameObject.GetComponent<BossAI>().Hurt(5);
            }
            
            // life is read after Hurt, so this check sees any damage Hurt just applied; for
            // example, if Hurt lowers life from 28 to 23, no stun follows unless Stufe2Erreicht is
            // set.
            if ( collision.gameObject.GetComponent<BossAI>().life > 25 || collision.gameObject.GetComponent<BossAI>().Stufe2Erreicht == true)
            {
                if(collision.gameObject.GetComponent<BossAI>().dead ==false && collision.gameObject.GetComponent<BossAI>().hittable == true)
                {
                    collision.gameObject.GetComponent<BossAI>().Stun();
                }
            }

            Destroy(gameObject);
        }
    }
}
