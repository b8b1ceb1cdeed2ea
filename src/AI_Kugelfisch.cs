/*
 * Drives a patrolling enemy that swims back and forth between two waypoints, starts an attack
 * animation when the player is close, and takes hits until it dies and drops coins. FixedUpdate
 * sets the patrol velocity. Update picks the next waypoint, starts attacks, turns and flips the
 * sprite, and copies life into the health bar slider. Other code switches chasing on and off
 * through followPlayer and stopFollowPlayer, and deals damage through Hurt. Dying by a killing hit
 * or by Explode calls turnIntoGhost, which hides and freezes the object, and enabling it again
 * runs respawn through OnEnable.
 */
using UnityEngine;
using UnityEngine.UI;
using Pathfinding;

public class AI_Kugelfisch : MonoBehaviour
{
    GameObject Player;

    public bool canAttack = true;
    public bool canBeDamaged = true;

    public bool patrol = true;

    //Pathfinding
    public Transform WayPoint1;
    public Transform WayPoint2;

    /// <summary>
    /// The waypoint positions are copied once in Start, so moving the waypoint transforms later
    /// does not change the patrol route.
    /// </summary>
    Vector2 waypoint1;
    Vector2 waypoint2;
    /// <summary>
    /// This always holds one of the two cached waypoint positions. Update swaps it once the fish
    /// comes within 0.5 units of it.
    /// </summary>
    Vector2 currentDestination; //needed to fill in destination

    public Rigidbody2D rb;

    public bool inAttack;
    public bool getsKnockBack;

    /// <summary>
    /// Set by turnIntoGhost and cleared by respawn. While it is true, movement, attack starts, hits
    /// and health bar updates are all skipped.
    /// </summary>
    bool isGhost;

    public int maxLife;
    public int life;
    public Collider2D[] colliders;

    public GameObject HitVFX;

    public GameObject HealthBar;

    /// <summary>
    /// The local pose is captured in Start and restored by respawn.
    /// </summary>
    Vector2 startPos;
    Quaternion startRot;

    public bool playerInSight;

    public GameObject Visual;

    public GameObject PoisonExplodeVFX;

    public float speed;

    public CircleCollider2D DmgHitbox;

    private void OnEnable()
    {
        // Only a dead fish is revived when the object is enabled. On the first enable isGhost is
        // still false, so Start does the setup instead.
        if (isGhost)
        {
            respawn();
        }
    }

    public void followPlayer()
    {
        playerInSight = true;
    }

    public void stopFollowPlayer()
    {
        // Leaving sight in the middle of an attack goes through cancelAttack. That plays the
        // cancel animation and re-arms attacking 0.3 seconds later.
        if (inAttack)
        {
            cancelAttack();
        }
        playerInSight = false;
    }

    public void cancelAttack()
    {
        inAttack = false;
        Visual.GetComponent<Animator>().SetTrigger("CancelAttack");
        // canAttack stays false until this delayed call runs, and the same call turns the damage
        // hitbox back on.
        Invoke("canAttackAgain", 0.3f);
    }

    /// <summary>
    /// A hit that would take life to 0 or below kills.
    /// </summary>
    public void Hurt(int Dmg, Transform Other)
    {
        if (isGhost == false)
        {
            // The damage hitbox and attacking come back after 2 seconds through canAttackAgain.
            // canBeDamaged comes back sooner, after 0.2 seconds, with the material reset.
            DmgHitbox.enabled = false;
            canBeDamaged = false;
            Invoke("canAttackAgain", 2f);
            GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Bat_Hit(transform.position);

            Visual.GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().hurtMat;
            Invoke("ResetMaterialToDefault", .2f);

            Instantiate(HitVFX, transform.position, Quaternion.Euler(-90, 0, 0));


            // For example, with life 5 a hit of 3 leaves 2 and knocks the fish back, while a hit
            // of 5 kills it because 5 > 5 is false.
            if (life > Dmg)
            {
                getsKnockBack = true;
                Invoke("endKnockBack", 1f);

                // Velocity is cleared first, so the impulse of 9 along the unit direction away
                // from Other gives the same push whatever the fish was doing.
                GetComponent<Rigidbody2D>().velocity = Vector2.zero;
                Vector3 dirAway = transform.position - Other.transform.position; //direction away from player
                dirAway.Normalize();
                GetComponent<Rigidbody2D>().AddForce(dirAway * 9f, ForceMode2D.Impulse);

                // The bar is shown on the first hit the fish survives. turnIntoGhost hides it and
                // respawn leaves it hidden.
                if (HealthBar.activeInHierarchy == false)
                {
                    HealthBar.SetActive(true);
                }
                life -= Dmg;
            }
            else
            {
                // Integer Random.Range excludes the upper bound, so r is 1, 2 or 3, which drops 2,
                // 3 or 4 coins.
                int r = Random.Range(1, 4);

                if (r == 1)
                {
                    GameObject coin = Instantiate(GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin, transform.position, Quaternion.identity);
                    // Each coin's impulse is twice a vector with x of 1 or 2 and y of 2 or 3. For
                    // example, (2, 3) becomes (4, 6), so coins always fly up and to the right.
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
        // Besides restoring the normal look, this is what makes the fish damageable again 0.2
        // seconds after a hit.
        canBeDamaged = true;
    }

    void Start()
    {
        // The player is looked up by tag once. Update reads it every frame for the attack distance
        // and for facing.
        Player = GameObject.FindWithTag("Player");

        startPos = transform.localPosition;
        startRot = transform.localRotation;

        // The slider counts life points, so Update can copy life straight into its value.
        HealthBar.GetComponent<Slider>().maxValue = maxLife;
        HealthBar.GetComponent<Slider>().value = maxLife;

        //Pathfinding
        waypoint1 = WayPoint1.position;
        waypoint2 = WayPoint2.position;

        // Patrol always begins toward WayPoint1.
        currentDestination = waypoint1;

        life = maxLife;
    }

    private void FixedUpdate()
    {
        if (patrol && isGhost == false)
        {
            // Velocity is overwritten on every physics step with the unit direction to the current
            // waypoint times speed.
            Vector2 destDir = currentDestination - (Vector2)this.transform.position;
            destDir.Normalize();
            rb.velocity = destDir * speed;
        }
    }

    void Update()
    {
        if (isGhost == false)
        {
            HealthBar.GetComponent<Slider>().value = life;
        }

        if (playerInSight && canAttack && isGhost == false)
        {
            // An attack starts only within 1.7 units of the player. Clearing canAttack stops it
            // from retriggering every frame until canAttackAgain runs.
            if(Vector2.Distance(Player.transform.position, transform.position) <= 1.7f)
            {
                rb.velocity = Vector2.zero;
                inAttack = true;
                canAttack = false;
                Visual.GetComponent<Animator>().SetTrigger("Attack");
            }
        }

        //Rotate Visual relevant to the patrol or attack position
        if (patrol)
        {
            Vector3 difference = currentDestination - (Vector2)this.transform.position;
            // Atan2 gives the heading in degrees about the z axis. For example, a target straight
            // above gives 90 and one straight left gives 180.
            float rotY = Mathf.Atan2(difference.y, difference.x) * Mathf.Rad2Deg;
            Visual.transform.rotation = Quaternion.AngleAxis(rotY, Vector3.forward);
        }
        else
        {
            // When the fish is not patrolling, the visual faces the player instead of a waypoint.
            Vector3 difference = Player.transform.position - transform.position;
            float rotY = Mathf.Atan2(difference.y, difference.x) * Mathf.Rad2Deg;
            Visual.transform.rotation = Quaternion.AngleAxis(rotY, Vector3.forward);
        }

            //Movement
            if (patrol && isGhost == false)
            {
                // Only reaching the active destination flips it, so the fish ping-pongs between
                // the two waypoints with a 0.5 unit arrival radius.
                if (currentDestination == waypoint1 && Vector2.Distance(this.transform.position, waypoint1) <= 0.5f)
                {
                    currentDestination = waypoint2;
                }
                else if (currentDestination == waypoint2 && Vector2.Distance(this.transform.position, waypoint2) <= 0.5f)
                {
                    currentDestination = waypoint1;
                }
            }

        // Zero horizontal velocity counts as moving right and gives the mirrored scale of -1.7.
        // Only negative x gives +1.7.
        if (rb.velocity.x >= 0f)
        {
            Visual.transform.localScale = new Vector2(-1.7f, 1.7f);
        }
        if (rb.velocity.x < 0f)
        {
            Visual.transform.localScale = new Vector2(1.7f, 1.7f);
        }
    }

    public void Explode()
    {
        if (life > 0)
        {
            Instantiate(PoisonExplodeVFX, transform.position, Quaternion.identity);
            Camera.main.GetComponent<CamerFollow>().StartShake(0.2f, 0.3f);

            // Every collider tagged Player within a radius of 2 units takes 2 damage through its
            // Player component.
            Collider2D[] collidersInRadius = Physics2D.OverlapCircleAll(transform.position, 2f);
            foreach (Collider2D col in collidersInRadius)
            {
                if (col.CompareTag("Player"))
                {
                    col.GetComponent<Player>().Hurt(2);
                }
            }
            turnIntoGhost();
        }
    }

    public void endKnockBack()
    {
        getsKnockBack = false;
    }

    public void canAttackAgain()
    {
        // This is the shared re-arm for both cancelAttack and Hurt, and it restores attacking and
        // the damage hitbox together.
        canAttack = true;
        DmgHitbox.enabled = true;
    }

    public void turnIntoGhost()
    {
        // A re-arm still pending from the killing hit or a cancelled attack must not turn the
        // ghost's hitbox back on, and life 0 keeps Explode from going off again.
        CancelInvoke("canAttackAgain");
        life = 0;
        DmgHitbox.enabled = false;
        // canAttack and canBeDamaged are set back to true here, so the fish is ready as soon as
        // respawn runs.
        canAttack = true;
        canBeDamaged = true;
        isGhost = true;
        HealthBar.SetActive(false);
        // Kinematic mode with zero velocity keeps the hidden body in place while its colliders are
        // off.
        rb.isKinematic = true;
        rb.velocity = Vector2.zero;
        Visual.GetComponent<SpriteRenderer>().enabled = false;
        Visual.GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;

        foreach (Collider2D col in colliders)
        {
            col.enabled = false;
        }
    }

    public void respawn()
    {
        DmgHitbox.enabled = true;
        canBeDamaged = true;
        getsKnockBack = false;
        canAttack = true;
        // Life is refilled only for a dead fish, so this check must come before isGhost is
        // cleared. Respawning a living fish keeps its current life.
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

        // The fish returns to its start pose, but currentDestination is kept, so patrol resumes
        // toward whichever waypoint it was heading to.
        transform.localPosition = startPos;
        transform.localRotation = startRot;
    }
}
