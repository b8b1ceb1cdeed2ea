/*
 * Controls a crab enemy that walks back and forth between two patrol points, hops on a fixed timer
 * while grounded, and on death drops coins and becomes an invisible, intangible ghost. Start
 * captures the patrol targets and start pose and begins the repeating Jump; Update picks the
 * current destination and mirrors the visual, and FixedUpdate turns that destination into
 * horizontal velocity. Hurt, ResetMaterialToDefault, turnIntoGhost and respawn share the
 * canBeDamaged, isGhost and DmgHitbox state, which gives a short invulnerability after each hit
 * and keeps a dead crab inert. Re-enabling the object puts the crab back at its start pose, with
 * full life if it had died.
 */
using UnityEngine;
using UnityEngine.UI;

public class AI_Krabbe : MonoBehaviour
{
    Rigidbody2D rb;
    Animator anim;
    public Transform PatrolPoint1;
    public Transform PatrolPoint2;
    /// <summary>
    /// World positions copied once in Start, so moving the patrol point objects afterwards does not
    /// change the route.
    /// </summary>
    Vector2 waypoint1;
    Vector2 waypoint2;
    Vector2 currentDestination;
    public GameObject Visual;

    public GameObject HealthBar;
    public SpriteRenderer spriteR;
    public int maxLife;
    public int life;
    public GameObject DeathParticles;
    /// <summary>
    /// False during the 0.2 second window after each hit and while a ghost; Hurt ignores all damage
    /// then.
    /// </summary>
    bool canBeDamaged = true;
    /// <summary>
    /// Local pose recorded in Start; respawn returns the crab to it.
    /// </summary>
    Vector2 startPos;
    Quaternion startRot;
    bool isGhost;
    public LayerMask ground; //can only jump while grounded
    public float speed = 2;
    public float DelayBetweenJumps = 2;
    bool isGrounded = true;
    public CircleCollider2D DmgHitbox;

    void Start()
    {
        life = maxLife;
        //set start position & rotatoion
        startPos = transform.localPosition;
        startRot = transform.localRotation;
        waypoint1 = PatrolPoint1.position;
        waypoint2 = PatrolPoint2.position;
        currentDestination = waypoint1;
        HealthBar.GetComponent<Slider>().maxValue = maxLife;
        HealthBar.GetComponent<Slider>().value = maxLife;
        rb = GetComponent<Rigidbody2D>();
        anim = Visual.GetComponentInChildren<Animator>();
        // The first jump comes after DelayBetweenJumps seconds, then one attempt every
        // DelayBetweenJumps seconds; attempts while airborne do nothing.
        InvokeRepeating("Jump", DelayBetweenJumps, DelayBetweenJumps);
    }

    public void Jump()
    {
        if (isGrounded)
        {
            // Clearing velocity first gives each hop the same height from impulse 10; the next
            // FixedUpdate sets the horizontal speed again.
            rb.velocity = Vector2.zero;
            rb.AddForce(Vector2.up * 10, ForceMode2D.Impulse);
        }
    }

    void OnEnable()
    {
        // rb is still null on the first OnEnable, which runs before Start, so respawn happens only
        // on later re-enables, whether or not the crab had died.
        if (rb != null)
        {
            respawn();
        }
    }

    public void turnIntoGhost()
    {
        isGhost = true;
        canBeDamaged = false;
        DmgHitbox.enabled = false;

        //Physics
        GetComponent<CircleCollider2D>().enabled = false;
        GetComponent<Rigidbody2D>().isKinematic = true;

        //disable visuals
        Visual.GetComponent<SpriteRenderer>().enabled = false;

        HealthBar.SetActive(false);
        GetComponent<Rigidbody2D>().velocity = Vector2.zero;
    }

    public void respawn()
    {
        // Life is refilled only after a death; a living crab that is re-enabled keeps its current
        // life but is still moved back to its start pose.
        if (isGhost)
        {
            life = maxLife;
        }
        isGhost = false;
        canBeDamaged = true;
        DmgHitbox.enabled = true;
        spriteR.material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;

        //Physics
        GetComponent<Rigidbody2D>().isKinematic = false;

        //enable visuals
        Visual.GetComponent<SpriteRenderer>().enabled = true;
        GetComponent<CircleCollider2D>().enabled = true;

        transform.localPosition = startPos;
        transform.localRotation = startRot;
    }

    public void Hurt(int Dmg, Transform player)
    {
        if (canBeDamaged)
        {
            GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Knochen_Impact(transform.position);
            Instantiate(DeathParticles, transform.position, Quaternion.Euler(-90, 0, 0));

            // This check only guards the subtraction, and the check below decides death, so the
            // killing hit also lowers life. Example: life 3 and Dmg 2 leave 1; the next hit of 2
            // leaves -1 and the crab dies in that same call.
            if (life > 0)
            {
                if (!HealthBar.activeInHierarchy)
                {
                    HealthBar.SetActive(true);
                }

                spriteR.material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().hurtMat;

                Invoke("ResetMaterialToDefault", .2f);

                // Together with the disabled DmgHitbox, this keeps the crab from taking damage
                // until ResetMaterialToDefault runs 0.2 seconds later.
                canBeDamaged = false;
                DmgHitbox.enabled = false;

                life -= Dmg;
            }

            if (life <= 0) {
                //Items droppen
                int rnd = Random.Range(1, 4);
                // rnd is 1, 2 or 3, dropping 2, 3 or 4 coins, each pushed up and to the right with
                // x of 2 or 4 and y of 4 or 6.
                if (rnd == 1)
                {
                    GameObject coin = Instantiate(GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin, transform.position, Quaternion.identity);
                    Vector2 randomDir = new Vector2(Random.Range(1, 3), Random.Range(2, 4));
                    coin.GetComponent<Rigidbody2D>().AddForce(randomDir * 2, ForceMode2D.Impulse);

                    GameObject coin2 = Instantiate(GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin, transform.position, Quaternion.identity);
                    Vector2 randomDir1 = new Vector2(Random.Range(1, 3), Random.Range(2, 4));
                    coin2.GetComponent<Rigidbody2D>().AddForce(randomDir1 * 2, ForceMode2D.Impulse);
                }
                if (rnd == 2)
                {
                    GameObject coin = Instantiate(GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin, transform.position, Quaternion.identity);
                    Vector2 randomDir = new Vector2(Random.Range(1, 3), Random.Range(2, 4));
                    coin.GetComponent<Rigidbody2D>().AddForce(randomDir * 2, ForceMode2D.Impulse);

                    GameObject coin2 = Instantiate(GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin, transform.position, Quaternion.identity);
                    Vector2 randomDir1 = new Vector2(Random.Range(1, 3), Random.Range(2, 4));
                    coin2.GetComponent<Rigidbody2D>().AddForce(randomDir1 * 2, ForceMode2D.Impulse);

                    GameObject coin3 = Instantiate(GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin, transform.position, Quaternion.identity);
                    Vector2 randomDir2 = new Vector2(Random.Range(1, 3), Random.Range(2, 4));
                    coin3.GetComponent<Rigidbody2D>().AddForce(randomDir2 * 2, ForceMode2D.Impulse);
                }
                if (rnd == 3)
                {
                    GameObject coin = Instantiate(GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin, transform.position, Quaternion.identity);
                    Vector2 randomDir = new Vector2(Random.Range(1, 3), Random.Range(2, 4));
                    coin.GetComponent<Rigidbody2D>().AddForce(randomDir * 2, ForceMode2D.Impulse);

                    GameObject coin2 = Instantiate(GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin, transform.position, Quaternion.identity);
                    Vector2 randomDir1 = new Vector2(Random.Range(1, 3), Random.Range(2, 4));
                    coin2.GetComponent<Rigidbody2D>().AddForce(randomDir1 * 2, ForceMode2D.Impulse);

                    GameObject coin3 = Instantiate(GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin, transform.position, Quaternion.identity);
                    Vector2 randomDir2 = new Vector2(Random.Range(1, 3), Random.Range(2, 4));
                    coin3.GetComponent<Rigidbody2D>().AddForce(randomDir2 * 2, ForceMode2D.Impulse);

                    GameObject coin4 = Instantiate(GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin, transform.position, Quaternion.identity);
                    Vector2 randomDir3 = new Vector2(Random.Range(1, 3), Random.Range(2, 4));
                    coin4.GetComponent<Rigidbody2D>().AddForce(randomDir3 * 2, ForceMode2D.Impulse);
                }
                FindObjectOfType<AchievementManager>().ACH_Maneater();
                turnIntoGhost();
            }
        }
    }

    private void OnTriggerExit2D(Collider2D collision) {
        //When the crab leaves the water, it turns back the way it came
        if (collision.CompareTag("Water")) {
            // Both axes are negated; FixedUpdate sets x from currentDestination each step, while
            // the flipped y speed is left to gravity.
            rb.velocity = -rb.velocity; //negated current velocity
        }
    }

    public void ResetMaterialToDefault()
    {
        // Uses !isGhost so that the reset scheduled by the killing hit, which fires after
        // turnIntoGhost, leaves the hitbox off and damage blocked.
        DmgHitbox.enabled = !isGhost;
        spriteR.material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;      
        canBeDamaged = !isGhost;

    }
    private void Update()
    {
        if (!isGhost)
        {
            HealthBar.GetComponent<Slider>().value = life;
        }

        //This code determines the direction of crab and also the point where it switches between PP1 and PP2
        //When it switches, it also switches its starting direction
        if (!isGhost)
        {
            // Only x is compared, and waypoint1 must lie left of waypoint2, since heading to
            // waypoint1 means moving at -speed. Example: waypoint1.x -3 and waypoint2.x 4; the
            // crab walks left until x is at most -3, then right until x is at least 4.
            if (currentDestination == waypoint1 && this.transform.position.x <= waypoint1.x)
            {
                currentDestination = waypoint2;
            }
            else if (currentDestination == waypoint2 && this.transform.position.x >= waypoint2.x)
            {
                currentDestination = waypoint1;
            }

            if (currentDestination == waypoint2)
            {
                // Negative x scale mirrors the sprite while walking right; both directions use a
                // size of 1.2.
                Visual.transform.localScale = new Vector3(-1.2f, 1.2f, 1);
            }

            if (currentDestination == waypoint1)
            {
                Visual.transform.localScale = new Vector3(1.2f, 1.2f, 1);

            }
        }

    }

    /// <summary>
    /// Grounded means a collider on the ground layer lies within 1 unit straight below the pivot;
    /// Jump reads this flag, which is refreshed even while a ghost.
    /// </summary>
    private void FixedUpdate()
    {
        //This is the code for moving the Crab back and forth, using a simple Raycast to detecht if grounded
        isGrounded = Physics2D.Raycast(transform.position, Vector2.down, 1f, ground);
        if (!isGhost)
        {
            if (currentDestination == waypoint1)
            {
                // Only x is set, so the y velocity from gravity and jumps is kept.
                rb.velocity = new Vector2(-speed, rb.velocity.y);
            }
            else if (currentDestination == waypoint2)
            {
                rb.velocity = new Vector2(speed, rb.velocity.y);
            }
        }
    }
}
