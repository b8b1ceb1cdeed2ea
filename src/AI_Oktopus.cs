/*
 * Controls an octopus enemy that does not move itself: it turns toward the player while in range
 * and fires an ink projectile at a fixed interval. Update counts time while playerInRange is true.
 * When timeBetweenAttacks is reached, it stops aiming and starts the attack animation. Shoot
 * spawns the projectile along the visual's facing and lets aiming resume one second later.
 * FixedUpdate does the aiming, and Update eases the visual back to level when the player is out of
 * range. Hits, coin drops, death through turnIntoGhost and revival on enable follow the same shape
 * as the patrolling pufferfish.
 */
using UnityEngine;
using UnityEngine.UI;

public class AI_Oktopus : MonoBehaviour
{
    /// <summary>
    /// Found once in Start through its Player component. FixedUpdate aims at its position.
    /// </summary>
    GameObject Player;

    public bool canAttack = true;
    public bool canBeDamaged = true;

    /// <summary>
    /// False from the moment an attack starts until one second after Shoot, so the aim is frozen
    /// during the attack animation.
    /// </summary>
    public bool canAim = true;

    public Rigidbody2D rb;

    public bool getsKnockBack;

    public Vector2 playerPos;

    public ParticleSystem bubbleTrails;

    /// <summary>
    /// Set by turnIntoGhost and cleared by respawn. While it is true, Update, aiming, Hurt and
    /// Shoot all do nothing.
    /// </summary>
    bool isGhost;

    public int maxLife;
    public int life;
    public Collider2D[] colliders;

    public GameObject HitVFX;

    public GameObject HealthBar;

    Vector2 startPos;
    Quaternion startRot;

    public GameObject Visual;

    public GameObject tintenKugel;

    public Transform visionUp;
    public Transform visionDown;
    public Transform visionForward;
    public LayerMask player;

    public bool playerInRange;

    public float timeBetweenAttacks;
    /// <summary>
    /// This timer only grows while playerInRange is true and is not reset when the player leaves.
    /// Time already counted therefore carries over to the next approach.
    /// </summary>
    float timerBetweenAttacks;

    public GameObject AimVisual;

    private void OnEnable()
    {
        // Only a dead octopus is revived on enable, and a living one keeps its state.
        if (isGhost)
        {
            respawn();
        }
    }

    public void Hurt(int Dmg, Transform Other)
    {
        if (isGhost == false)
        {
            canBeDamaged = false;
            // Two delayed calls set canBeDamaged back: ResetMaterialToDefault after 0.2 seconds
            // and canBeHurtAgain after 2 seconds. The earlier one decides.
            Invoke("canBeHurtAgain", 2f);
            GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Bat_Hit(transform.position);

            Visual.GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().hurtMat;
            Invoke("ResetMaterialToDefault", .2f);

            Instantiate(HitVFX, transform.position, Quaternion.Euler(-90, 0, 0));


            // Same rule as the pufferfish: a hit that would take life to 0 or below kills, and
            // there is no knockback here.
            if (life > Dmg)
            {
                // The bar is shown on the first hit the octopus survives. turnIntoGhost hides it
                // and respawn leaves it hidden.
                if (HealthBar.activeInHierarchy == false)
                {
                    HealthBar.SetActive(true);
                }
                life -= Dmg;
            }
            else
            {
                // Integer Random.Range excludes the top bound, so r is 1 to 3 and the drop is 2, 3
                // or 4 coins.
                int r = Random.Range(1, 4);

                if (r == 1)
                {
                    GameObject coin = Instantiate(GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin, transform.position, Quaternion.identity);
                    // The impulse is twice a vector with x of 1 or 2 and y of 2 or 3. For example,
                    // (1, 2) gives (2, 4), so every coin flies up and to the right.
                    Vector2 randDirOne = new Vector2(Random.Range(1, 3), Random.Range(2, 4));
                    coin.GetComponent<Rigidbody2D>().AddForce(randDirOne * 2, ForceMode2D.Impulse);

                    GameObject coin2 = Instantiate(GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin, transform.position, Quaternion.identity);
                    Vector2 randDirTwo = new Vector2(Random.Range(1, 3), Random.Range(2, 4));
                    coin2.GetComponent<Rigidbody2D>().AddForce(randDirTwo * 2, ForceMode2D.Impulse);
                }
                if (r == 2)
                {
                    GameObject coin = Instantiate(GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin, transform.position, Quaternion.identity);
                    Vector2 randDirOne = new Vector2(Random.Range(1, 3), Random.Range(2, 4));
                    coin.GetComponent<Rigidbody2D>().AddForce(randDirOne * 2, ForceMode2D.Impulse);

                    GameObject coin2 = Instantiate(GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin, transform.position, Quaternion.identity);
                    Vector2 randDirTwo = new Vector2(Random.Range(1, 3), Random.Range(2, 4));
                    coin2.GetComponent<Rigidbody2D>().AddForce(randDirTwo * 2, ForceMode2D.Impulse);

                    GameObject coin3 = Instantiate(GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin, transform.position, Quaternion.identity);
                    Vector2 randDirThree = new Vector2(Random.Range(1, 3), Random.Range(2, 4));
                    coin3.GetComponent<Rigidbody2D>().AddForce(randDirThree * 2, ForceMode2D.Impulse);
                }
                if (r == 3)
                {
                    GameObject coin = Instantiate(GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin, transform.position, Quaternion.identity);
                    Vector2 randDirOne = new Vector2(Random.Range(1, 3), Random.Range(2, 4));
                    coin.GetComponent<Rigidbody2D>().AddForce(randDirOne * 2, ForceMode2D.Impulse);

                    GameObject coin2 = Instantiate(GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin, transform.position, Quaternion.identity);
                    Vector2 randDirTwo = new Vector2(Random.Range(1, 3), Random.Range(2, 4));
                    coin2.GetComponent<Rigidbody2D>().AddForce(randDirTwo * 2, ForceMode2D.Impulse);

                    GameObject coin3 = Instantiate(GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin, transform.position, Quaternion.identity);
                    Vector2 randDirThree = new Vector2(Random.Range(1, 3), Random.Range(2, 4));
                    coin3.GetComponent<Rigidbody2D>().AddForce(randDirThree * 2, ForceMode2D.Impulse);

                    GameObject coin4 = Instantiate(GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin, transform.position, Quaternion.identity);
                    Vector2 randDirForure = new Vector2(Random.Range(1, 3), Random.Range(2, 4));
                    coin4.GetComponent<Rigidbody2D>().AddForce(randDirForure * 2, ForceMode2D.Impulse);
                }

                FindObjectOfType<AchievementManager>().ACH_Maneater();

                GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Bat_Die(transform.position);

                turnIntoGhost();
            }
        }
    }

    public void ResetMaterialToDefault()
    {
        Visual.GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;
        canBeDamaged = true;
    }

    void Start()
    {
        // The player is found through its Player component, not by tag.
        Player = FindObjectOfType<Player>().transform.gameObject;

        startPos = transform.localPosition;
        startRot = transform.localRotation;

        // The slider counts life points, so Update can copy life into it directly.
        HealthBar.GetComponent<Slider>().maxValue = maxLife;
        HealthBar.GetComponent<Slider>().value = maxLife;

        life = maxLife;
    }

    void Update()
    {
        if (isGhost == false)
        {
            HealthBar.GetComponent<Slider>().value = life;
            
            //wenn er angreift muss er abklingzeit haben, bevor er wieder angreift.

            if(playerInRange == true)
            {
                // For example, with timeBetweenAttacks at 2, the attack triggers on the frame the
                // summed deltaTime reaches 2 seconds, and then the timer restarts at 0.
                timerBetweenAttacks += Time.deltaTime;
            }
            if(playerInRange == true && timerBetweenAttacks >= timeBetweenAttacks)
            {
                // Aiming stops as the attack starts, so the shot leaves along the direction held
                // at that moment. This also blocks the easing back to level below.
                canAim = false;
                Visual.GetComponent<Animator>().SetTrigger("Attack");
                timerBetweenAttacks = 0;
            }
            if(playerInRange == false && canAim == true)
            {
                // A fixed factor of 1/8 per frame moves the rotation roughly an eighth of the
                // remaining way to level each frame, for example about 80 to 70 to 61 degrees. The
                // easing speed therefore depends on frame rate.
                Visual.transform.rotation = Quaternion.Lerp(Visual.transform.rotation, Quaternion.Euler(0, 0, 0), 1 / 8f);
            }
        }
    }

    private void FixedUpdate()
    {
        if (playerInRange == true && canAim == true && isGhost == false)
        {
            // Atan2 gives the angle in degrees, for example -90 for a player directly below. This
            // turns the visual's right axis toward the player, which is the axis Shoot fires
            // along.
            Vector3 difference = Player.transform.position - transform.position;
            float rotY = Mathf.Atan2(difference.y, difference.x) * Mathf.Rad2Deg;
            Visual.transform.rotation = Quaternion.AngleAxis(rotY, Vector3.forward);
        }
    }

    public void canBeHurtAgain()
    {
        // This is the target of Hurt's 2-second delayed call.
        canBeDamaged = true;
    }

    public void canAttackAgain()
    {
        canAttack = true;
    }

    public void turnIntoGhost()
    {
        // Life is left unchanged here, so it keeps its last value until respawn refills it.
        canBeDamaged = true;
        canAttack = true;
        isGhost = true;
        HealthBar.SetActive(false);
        // Kinematic mode with zero velocity keeps the hidden body still while its colliders are
        // disabled.
        rb.isKinematic = true;
        rb.velocity = Vector2.zero;
        Visual.GetComponent<SpriteRenderer>().enabled = false;
        Visual.GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;

        foreach (Collider2D col in colliders)
        {
            col.enabled = false;
        }
    }

    public void Shoot()
    {
        if(isGhost == false)
        {
            // The projectile starts at visionForward, gets an impulse of 20 along the visual's
            // right axis, and is told to ignore this octopus.
            GameObject Kugel = Instantiate(tintenKugel, visionForward.position, Quaternion.identity);
            Kugel.GetComponent<Rigidbody2D>().AddForce(Visual.transform.right * 20f, ForceMode2D.Impulse);
            Kugel.GetComponent<TintenProjektil>().ownObjectToIgnore = transform.gameObject;
            // This restores the canAim that the attack start cleared, letting FixedUpdate track
            // the player again.
            Invoke("canAimAtPlayerAfterAttack", 1f);
        }
    }

    public void canAimAtPlayerAfterAttack()
    {
        canAim = true;
    }

    public void respawn()
    {
        canAim = true;
        canBeDamaged = true;
        getsKnockBack = false;
        canAttack = true;
        // The isGhost check must run before isGhost is cleared, because only a dead octopus has
        // its life refilled.
        if (isGhost)
        {
            life = maxLife;
        }
        isGhost = false;
        rb.isKinematic = false;
        Visual.GetComponent<SpriteRenderer>().enabled = true;
        Visual.GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;

        foreach (Collider2D col in colliders)
        {
            col.enabled = true;
        }

        // Restores the local pose captured in Start.
        transform.localPosition = startPos;
        transform.localRotation = startRot;
    }

}
