/*
 * Runs a pathfinding enemy that turns its visual toward the player, dashes at it in timed charges,
 * and on death drops coins and becomes an invisible, intangible ghost until its object is enabled
 * again. AIPath steers it normally; ChargeTowardsPlayer, LaunchTowardsPlayer and afterAttack are
 * chained by Invoke to switch pathfinding off, lock the aim, dash, and restore everything.
 * FixedUpdate applies the aim and the dash velocity, while Update advances the attack timer and
 * copies life into the health bar slider. The isGhost flag is shared by all of these: while it is
 * set, damage, aiming, dashing and health bar updates are skipped.
 */
using UnityEngine;
using UnityEngine.UI;
using Pathfinding;

public class AI_Höllenhund : MonoBehaviour
{
    Transform player;
    public bool rotateTowardsPlayer = true;
    public GameObject Visual;
    AIPath ai;
    public Rigidbody2D rb;
    public bool launchTowardsPlayer;
    public ParticleSystem flammenPartikel;
    public float timeBetweenAttacks;
    /// <summary>
    /// Seconds spent tracking the player since the last charge; it grows only while alive with
    /// rotateTowardsPlayer on, so it stands still during a charge and dash, and ChargeTowardsPlayer
    /// resets it to 0.
    /// </summary>
    [HideInInspector] public float timerBetweenAttacks;
    int life;
    public int maxLife;
    public GameObject HealthBar;
    bool isGhost;
    public Collider2D[] colliders;
    public SpriteRenderer[] spriteRs;
    Transform Target;
    public GameObject HitVFX;

    void OnEnable()
    {
       // The first OnEnable runs before Start has set ai, and isGhost is still false then, so
       // respawn is reached only on later re-enables after a death.
       if (isGhost)
        {
            respawn();
        }
    }

    public void turnIntoGhost()
    {
        flammenPartikel.Stop();
        isGhost = true;
        HealthBar.SetActive(false);
        ai.enabled = false;
        launchTowardsPlayer = false;
        rotateTowardsPlayer = false;

        rb.isKinematic = true;
        rb.velocity = Vector2.zero;
        
        foreach (SpriteRenderer s in spriteRs)
        {
            s.enabled = false;
            s.material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;
        }
        foreach (Collider2D c in colliders)
        {
            c.enabled = false;
        }
    }

    public void respawn()
    {
        flammenPartikel.Play();
        // Life is refilled only when coming back from ghost state; position is not reset, and the
        // health bar stays hidden until the next hit re-activates it in Hurt.
        if (isGhost)
        {
            life = maxLife;
        }
        isGhost = false;
        rb.isKinematic = false;
        rotateTowardsPlayer = true;
        ai.enabled = true;
        launchTowardsPlayer = false;
        foreach (SpriteRenderer s in spriteRs)
        {
            s.enabled = true;
            s.material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;
        }
        foreach (Collider2D c in colliders)
        {
            c.enabled = true;
        }
    }

    void Start()
    {
        Target = GameObject.FindWithTag("Player").transform;
        HealthBar.GetComponent<Slider>().maxValue = maxLife;
        HealthBar.GetComponent<Slider>().value = maxLife;
        life = maxLife;
        ai = GetComponent<AIPath>();
        player = GameObject.FindWithTag("Player").transform;      

    }

    private void Update()
    {
        if (rotateTowardsPlayer && !isGhost)
        {
            timerBetweenAttacks += Time.deltaTime;
        }

        if (!isGhost)
        {
            HealthBar.GetComponent<Slider>().value = life;
        }
    }

    private void FixedUpdate()
    {
        if (rotateTowardsPlayer && !isGhost)
        {
            // Example: the player 3 units left and 3 units above gives dir (-3, 3) and angle 135
            // degrees; the mirrored branch below then uses Euler(0, 180, 45).
            Vector3 dir = player.position - Visual.transform.position;
            float angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
            Visual.transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);

            // Mirrors the visual on Y when the player is to the left so the sprite is not drawn
            // upside down; mirrored, the tilt is measured from the other side, so the visual's
            // right still points at the player.
            if (transform.position.x > player.transform.position.x)
            {
                Visual.transform.localRotation = Quaternion.Euler(0, 180, 180 - angle);
            }
            else
            {
                Visual.transform.localRotation = Quaternion.Euler(0, 0, angle);

            }
        }

        if (launchTowardsPlayer && !isGhost)
        {
            // Rotation was frozen when the charge began, so Visual.right holds that aim and the
            // body is driven at speed 20 along it every physics step; over the 0.8 seconds before
            // afterAttack that is about 16 units if nothing blocks it.
            rb.velocity = Visual.transform.right * 20;
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.GetComponent<WaterType>())
        {
            GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Maki_JumpIntoWater(transform.position);
            // Other is the hound's own transform, so the knockback direction in Hurt normalizes to
            // zero and the water only deals its 20 damage, which kills if life is 20 or less.
            Hurt(20, transform);
        }
    }

    public void ChargeTowardsPlayer()
    {
        timerBetweenAttacks = 0;
        // Pathfinding stays off and the aim is frozen for the 0.5 second wind-up before the
        // launch.
        ai.enabled = false;
        rb.velocity = Vector2.zero;
        rotateTowardsPlayer = false;
        Visual.GetComponent<Animator>().SetTrigger("Charge");
        Invoke("LaunchTowardsPlayer", .5f);
    }

    public void LaunchTowardsPlayer()
    {
        // Particle alpha .7 marks the dash; afterAttack drops it back to .1.
        flammenPartikel.startColor = new Color(1, 1, 1, .7f);
        rb.velocity = Vector2.zero;
        Visual.GetComponent<Animator>().SetTrigger("Attack");
        launchTowardsPlayer = true;
        Invoke("afterAttack", 0.8f);
    }

    public void afterAttack()
    {
        flammenPartikel.startColor = new Color(1, 1, 1, .1f);
        launchTowardsPlayer = false;
        rotateTowardsPlayer = true;
        rb.velocity = Vector2.zero;
        // Hands steering back to AIPath, and turning rotation back on lets the attack timer run
        // again.
        ai.enabled = true;
    }

    public void Hurt(int Dmg, Transform Other)
    {
        if (!isGhost) {
            
            GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Bat_Hit(transform.position);

            foreach (SpriteRenderer sr in spriteRs)
            {
                sr.material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().hurtMat;
            }

            // The hurt flash ends 0.2 seconds later through ResetMaterialToDefault, on the killing
            // hit as well.
            Invoke("ResetMaterialToDefault", .2f);

            Instantiate(HitVFX, transform.position, Quaternion.Euler(-90, 0, 0));
            // A hit that would bring life to 0 or below kills.
            if (life > Dmg)
            {
                // Knockback happens only while AIPath is on, so a hit during a charge or dash
                // neither pushes the hound nor ends the attack; otherwise an impulse of 150 points
                // away from Other and pathfinding returns after 0.3 seconds.
                if (ai.enabled)
                {
                    GetComponent<Rigidbody2D>().velocity = Vector2.zero;
                    ai.enabled = false;

                    Vector3 direction = transform.position - Other.transform.position;
                    direction.Normalize();
                    GetComponent<Rigidbody2D>().AddForce(direction * 150, ForceMode2D.Impulse);
                    Invoke("activatePathfinding", 0.3f);
                }

                if (!HealthBar.activeInHierarchy)
                {
                    HealthBar.SetActive(true);
                }

                // Example: life 10 and Dmg 4 leave 6; a later hit of 6 is not below life, so it
                // takes the death branch and life stays 6 until respawn refills it.
                life -= Dmg;
            }
            else
            {
                //Items droppen
                int rnd = Random.Range(1, 4);
                // Random.Range with ints excludes the upper bound, so rnd is 1, 2 or 3 and drops
                // 2, 3 or 4 coins.
                if (rnd == 1)
                {
                    GameObject coin = Instantiate(GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin, transform.position, Quaternion.identity);
                    // Each coin gets x of 1 or 2 and y of 2 or 3, doubled, so every coin flies up
                    // and to the right with an impulse such as (2, 4) or (4, 6).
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
                GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Bat_Die(transform.position);
                // The hound stays in the scene as a ghost; OnEnable brings it back when the object
                // is enabled again.
                turnIntoGhost();
            }
        }
    }

    public void activatePathfinding()
    {
        // Called 0.3 seconds after a knockback so the impulse can play out before AIPath steers
        // again.
        ai.enabled = true;
    }

    public void ResetMaterialToDefault()
    {
        // Runs 0.2 seconds after each hit; if the hound became a ghost meanwhile, its renderers
        // stay disabled and only their material changes.
        foreach (SpriteRenderer sr in spriteRs)
        {
            sr.material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;
        }
    }
}
