/*
 * Drives a ground enemy that walks toward the player's x and, on a repeating timer, stops, winds
 * up and leaps, using a downward raycast to detect landing. Damage comes in through Hurt, which
 * flashes the sprites, briefly blocks further damage and either knocks the spider back or kills it
 * with a coin drop. A killed spider either deactivates or, if canRespawn is set, becomes a ghost
 * that is invisible, non-colliding and frozen until respawn restores its start pose. The
 * canBeDamaged window works both ways: during it the spider takes no damage and deals none on
 * contact.
 */
using UnityEngine;

public class KrabbelSpinneAI : MonoBehaviour
{
    private Animator anim;
    private Rigidbody2D rb;
    public LayerMask ground;
    public float speed;
    public float life;
    /// <summary>
    /// Life as set on the component at Start, kept so that respawn can refill a ghost.
    /// </summary>
    private float maxLife;
    /// <summary>
    /// False for 0.2 s after a non-lethal hit; it gates both incoming damage and contact damage to
    /// the player.
    /// </summary>
    private bool canBeDamaged = true;
    public bool canRespawn;

    public GameObject HealthBar;
    public GameObject HurtVFX;

    private Transform Player;
    private bool isGrounded = true;
    private bool chasePlayer = true;
    /// <summary>
    /// Set 0.5 s after take-off rather than at once, so the ground ray still hitting at launch is
    /// not read as a landing.
    /// </summary>
    private bool inJump;
    private bool isGhost;

    /// <summary>
    /// Local pose recorded in Start, so respawn returns the spider to the same spot relative to its
    /// parent.
    /// </summary>
    private Vector2 startPos;
    private Quaternion startRot;
    public SpriteRenderer[] spriteR;

    void Start()
    {
        maxLife = life;

        anim = GetComponentInChildren<Animator>();
        rb = GetComponent<Rigidbody2D>();
        Player = GameObject.FindWithTag("Player").transform;

        // First charge 2 s after Start, then one every 3 s.
        InvokeRepeating("Charge", 2f, 3f);

        startPos = transform.localPosition;
        startRot = transform.localRotation;

        HealthBar.GetComponent<UnityEngine.UI.Slider>().maxValue = life;
        HealthBar.GetComponent<UnityEngine.UI.Slider>().value = life;
    }

    // Re-enabling the room brings a dead spider back, as the other enemies do; rb is null on the
    // first enable, before Start.
    private void OnEnable()
    {
        if (canRespawn && rb != null)
        {
            respawn();
        }
    }

    // Update is called once per frame
    void Update()
    {
        if(!isGhost)
        {
            // A ray 1 unit straight down against the ground mask decides grounded each frame.
            if (Physics2D.Raycast(transform.position, Vector2.down, 1f, ground))
            {
                isGrounded = true;
            }
            else
            {
                isGrounded = false;
            }

            // Landing after a leap switches back to the walk animation and resumes chasing.
            if (isGrounded && inJump)
            {
                inJump = false;
                anim.SetTrigger("Walk");
                chasePlayer = true;
            }

            // Moves toward the player's x at speed while keeping vertical velocity; flipping the
            // scale also sets the facing that Jump reads. At exactly equal x nothing changes.
            if (chasePlayer == true)
            {
                if (Player.transform.position.x > transform.position.x)
                {
                    transform.localScale = new Vector3(1f, 1f, 1f);

                    rb.velocity = new Vector2(speed, rb.velocity.y);
                }
                else if (Player.transform.position.x < transform.position.x)
                {
                    transform.localScale = new Vector3(-1f, 1f, 1f);

                    rb.velocity = new Vector2(-speed, rb.velocity.y);
                }
            }
        }

        // Runs even as a ghost, while the bar itself is hidden.
        HealthBar.GetComponent<UnityEngine.UI.Slider>().value = life;
    }

    /// <summary>
    /// Schedules one extra Charge 5 s later, on top of the repeating 3 s charge.
    /// </summary>
    public void StartWalkingAfterJump()
    {
        Invoke("Charge", 5f);
    }

    /// <summary>
    /// Stops the chase, halts the body and plays the wind-up, then leaps 0.5 s later.
    /// </summary>
    public void Charge()
    {
        chasePlayer = false;
        rb.velocity = Vector2.zero;

        anim.SetTrigger("Charge");

        Invoke("Jump", 0.5f);
    }

    /// <summary>
    /// Leap strength depends only on horizontal distance, with the player projected to the spider's
    /// height: over 6 units gives a high arc (7, 20), otherwise a flat lunge (12, 13). For example,
    /// a player 8 units to the right while facing right gives an impulse of (7, 20). Direction
    /// follows the current facing, not the player's side.
    /// </summary>
    public void Jump()
    {
        anim.SetTrigger("Jump");

        if (Vector2.Distance(new Vector2(Player.transform.position.x, transform.position.y), transform.position) > 6f)
        {

            if (transform.localScale.x == 1f)
            {
                rb.AddForce(new Vector2(7f, 20f), ForceMode2D.Impulse);
            }
            else
            {
                rb.AddForce(new Vector2(-7f, 20f), ForceMode2D.Impulse);
            }
        }
        else
        {
            if (transform.localScale.x == 1f)
            {
                rb.AddForce(new Vector2(12f, 13f), ForceMode2D.Impulse);
            }
            else
            {
                rb.AddForce(new Vector2(-12f, 13f), ForceMode2D.Impulse);
            }
        }

        Invoke("isJumpTrue", 0.5f);
    }

    public void isJumpTrue()
    {
        inJump = true;
    }


    /// <summary>
    /// Contact deals 1 damage plus knockback to the player, but is skipped during the hurt window.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Player") && canBeDamaged)
        {
            collision.gameObject.GetComponent<Player>().Hurt(1);
            collision.gameObject.GetComponent<Movement>().StartCoroutine(collision.gameObject.GetComponent<Movement>().GetKnockback(gameObject));
        }
    }

    /// <summary>
    /// Keeps the object active but takes it out of play with no collider, a kinematic body, hidden
    /// sprites and a hidden bar; Update skips all movement while isGhost is set.
    /// </summary>
    public void turnIntoGhost()
    {
        isGhost = true;

        GetComponent<CapsuleCollider2D>().enabled = false;
        GetComponent<Rigidbody2D>().isKinematic = true;

        foreach (SpriteRenderer sprite in spriteR)
        {
            sprite.enabled = false;
        }

        HealthBar.SetActive(false);
        GetComponent<Rigidbody2D>().velocity = Vector2.zero;
    }

    /// <summary>
    /// Life is refilled only when returning from ghost, so a living spider keeps its damage. The
    /// health bar is not re-shown here; Hurt shows it on the next non-lethal hit.
    /// </summary>
    public void respawn()
    {
        if(isGhost)
        { 
            life = maxLife;
            isGhost = false;
        }

        GetComponent<Rigidbody2D>().isKinematic = false;
        transform.localPosition = startPos;
        transform.localRotation = startRot;
        GetComponent<CapsuleCollider2D>().enabled = true;
        foreach (SpriteRenderer sprite in spriteR)
        {
            sprite.enabled = true;
            sprite.material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;
        }
    }

    /// <summary>
    /// Ignored during the hurt window. For example, life 3 and Dmg 1 leaves life 2 with a 20-unit
    /// impulse away from the player, while at life 1 the same hit kills.
    /// </summary>
    public void Hurt(int Dmg)
    {
        if(canBeDamaged)
        {
            GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Bat_Hit(transform.position);

            foreach(SpriteRenderer sprite in spriteR)
            {
                sprite.material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().hurtMat;
            }

            Invoke("deactivateHurtMat", 0.2f);

            Instantiate(HurtVFX, transform.position, Quaternion.identity);

            // A hit that would take life to 0 or below kills; otherwise the spider is knocked away
            // from the player.
            if (life > Dmg)
            {
                GetComponent<Rigidbody2D>().velocity = Vector2.zero;
                Vector3 dir = transform.position - Player.transform.position;
                dir.Normalize();
                GetComponent<Rigidbody2D>().AddForce((Vector2)dir * 20, ForceMode2D.Impulse);

                if (!HealthBar.activeInHierarchy)
                {
                    HealthBar.SetActive(true);
                }
                life -= Dmg;
                // Only the non-lethal branch opens the hurt window; deactivateHurtMat, scheduled
                // above, closes it 0.2 s later.
                canBeDamaged = false;
            }
            else
            {
                FindObjectOfType<AchievementManager>().ACH_Reaper();

                // Integer range 1 to 3 picks 2, 3 or 4 coins. Each coin gets an impulse of 2 × (1
                // or 2, 2 or 3), so it always flies up and to the right.
                int number = Random.Range(1, 4);
                if (number == 1)
                {
                    GameObject newObject = Instantiate(GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin, transform.position, Quaternion.identity);
                    Vector2 dir = new Vector2(Random.Range(1, 3), Random.Range(2, 4));
                    newObject.GetComponent<Rigidbody2D>().AddForce(dir * 2, ForceMode2D.Impulse);
                    GameObject newObject1 = Instantiate(GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin, transform.position, Quaternion.identity);
                    Vector2 dir1 = new Vector2(Random.Range(1, 3), Random.Range(2, 4));
                    newObject1.GetComponent<Rigidbody2D>().AddForce(dir1 * 2, ForceMode2D.Impulse); 
                }
                if (number == 2)
                {
                    GameObject newObject = Instantiate(GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin, transform.position, Quaternion.identity);
                    Vector2 dir = new Vector2(Random.Range(1, 3), Random.Range(2, 4));
                    newObject.GetComponent<Rigidbody2D>().AddForce(dir * 2, ForceMode2D.Impulse);
                    GameObject newObject1 = Instantiate(GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin, transform.position, Quaternion.identity);
                    Vector2 dir1 = new Vector2(Random.Range(1, 3), Random.Range(2, 4));
                    newObject1.GetComponent<Rigidbody2D>().AddForce(dir1 * 2, ForceMode2D.Impulse);
                    GameObject newObject2 = Instantiate(GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin, transform.position, Quaternion.identity);
                    Vector2 dir2 = new Vector2(Random.Range(1, 3), Random.Range(2, 4));
                    newObject2.GetComponent<Rigidbody2D>().AddForce(dir2 * 2, ForceMode2D.Impulse);
                }
                if (number == 3)
                {
                    GameObject newObject = Instantiate(GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin, transform.position, Quaternion.identity);
                    Vector2 dir = new Vector2(Random.Range(1, 3), Random.Range(2, 4));
                    newObject.GetComponent<Rigidbody2D>().AddForce(dir * 2, ForceMode2D.Impulse);
                    GameObject newObject1 = Instantiate(GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin, transform.position, Quaternion.identity);
                    Vector2 dir1 = new Vector2(Random.Range(1, 3), Random.Range(2, 4));
                    newObject1.GetComponent<Rigidbody2D>().AddForce(dir1 * 2, ForceMode2D.Impulse);
                    GameObject newObject2 = Instantiate(GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin, transform.position, Quaternion.identity);
                    Vector2 dir2 = new Vector2(Random.Range(1, 3), Random.Range(2, 4));
                    newObject2.GetComponent<Rigidbody2D>().AddForce(dir2 * 2, ForceMode2D.Impulse);
                    GameObject newObject3 = Instantiate(GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin, transform.position, Quaternion.identity);
                    Vector2 dir3 = new Vector2(Random.Range(1, 3), Random.Range(2, 4));
                    newObject3.GetComponent<Rigidbody2D>().AddForce(dir3 * 2, ForceMode2D.Impulse);
                }

                GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Bat_Die(transform.position);

                if (!canRespawn)
                {
                    gameObject.SetActive(false);
                }
                else
                {
                    turnIntoGhost();
                }
            }
        }
    }

    /// <summary>
    /// Restores the normal material and reopens damage in both directions.
    /// </summary>
    public void deactivateHurtMat()
    {
        foreach (SpriteRenderer sprite in spriteR)
        {
            sprite.material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;
        }
        canBeDamaged = true;
    }


}
