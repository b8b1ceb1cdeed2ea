/*
 * Drives one sea-urchin enemy that dashes at the player on contact and takes hits with knockback.
 * On death it drops coins and turns into a hidden ghost until its object is enabled again. Trigger
 * contact with a Player-tagged collider fires an impulse dash, gated by canAttack and
 * getsKnockBack, and Invoke timers reopen those gates. Hurt either knocks the urchin back and
 * lowers life or, on a killing hit, spawns coins and calls turnIntoGhost. respawn undoes the ghost
 * state and restores the local pose captured in Start, and OnEnable runs it when the object comes
 * back as a ghost.
 */
using UnityEngine;
using UnityEngine.UI;

public class AI_Seeigel : MonoBehaviour
{
    /// <summary>
    /// Cooldown gate for the contact dash; cleared on each dash and set again by canAttackAgain
    /// three seconds later.
    /// </summary>
    public bool canAttack = true;

    public Rigidbody2D rb;
    /// <summary>
    /// Impulse size of every dash; because velocity is zeroed first, the resulting speed is
    /// dashSpeed divided by the body's mass.
    /// </summary>
    public float dashSpeed;
    /// <summary>
    /// True while a knockback from Hurt plays out; it blocks the contact dash so the dash cannot
    /// cancel the knockback, and endKnockBack clears it after one second.
    /// </summary>
    public bool getsKnockBack = false;
    public bool canBeDamaged = true;

    public Vector2 playerPos;

    public ParticleSystem bubbleTrails;
    /// <summary>
    /// Set by turnIntoGhost and cleared by respawn; while true, Hurt does nothing and Update leaves
    /// the health bar alone.
    /// </summary>
    bool isGhost = false;
    public int maxLife;
    /// <summary>
    /// Current hit points, filled from maxLife in Start and again when respawn revives a ghost.
    /// </summary>
    int life; //Leben

    public SpriteRenderer[] spriteRs;
    public Collider2D[] colliders;

    public GameObject HitVFX;

    public GameObject HealthBar;

    /// <summary>
    /// Local pose captured once in Start; respawn writes it back so a killed urchin reappears where
    /// it began.
    /// </summary>
    private Vector2 startPos;
    private Quaternion startRot;

    public CircleCollider2D DamageCollider;

    /// <summary>
    /// Re-enabling the object of a dead urchin revives it through respawn; a living urchin keeps
    /// its current life and position.
    /// </summary>
    private void OnEnable()
    {
        if(isGhost)
        {
            respawn();
        }
    }

    void Start()
    {
        startPos = transform.localPosition;
        startRot = transform.localRotation;
        // The slider range is set to maxLife so life maps one to one onto the bar, and Update
        // keeps the value in step.
        HealthBar.GetComponent<Slider>().maxValue = maxLife;
        HealthBar.GetComponent<Slider>().value = maxLife;
        life = maxLife;
    }

    void OnTriggerStay2D(Collider2D collision)
    {
        // Runs every physics step while the player overlaps the trigger, so the canAttack gate is
        // what limits dashes to one per three seconds.
        if (collision.CompareTag("Player") && canAttack && !getsKnockBack)
        {
            canAttack = false;
            Invoke("canAttackAgain", 3f);
            //Player Attackiern
            playerPos = collision.transform.position;
            Vector2 direction;
            direction = collision.gameObject.transform.position - transform.position;
            direction.Normalize();
            // Zeroing velocity before the impulse makes every dash reach the same speed, whatever
            // the urchin was doing. Example: dashSpeed 10 on a body of mass 2 gives a dash of 5
            // units per second along direction.
            rb.velocity = Vector2.zero;
            rb.AddForce(direction * dashSpeed, ForceMode2D.Impulse);
        }
    }

    /// <summary>
    /// Same dash as the contact attack, aimed at a given position, but it sets no cooldown and does
    /// not check knockback or ghost state; the parameter hides the playerPos field.
    /// </summary>
    public void LaunchTowardsPlayer(Vector3 playerPos)
    {
        Vector2 direction;
        // Subtracting Vector3 values and assigning the result to a Vector2 drops z, so depth
        // differences do not skew the direction.
        direction = playerPos - transform.position;
        direction.Normalize();
        rb.velocity = Vector2.zero;
        rb.AddForce(direction * dashSpeed, ForceMode2D.Impulse);
    }

    // Update is called once per frame
    void Update()
    {
        if(!isGhost)
        {
            HealthBar.GetComponent<Slider>().value = life;
        }
        // The shared threshold of 2 units per second starts the trail when the urchin moves fast
        // and stops it when it slows; the isPlaying checks avoid restarting the system every
        // frame.
        if(rb.velocity.magnitude >= 2f && !bubbleTrails.isPlaying)
        {
            bubbleTrails.Play();
        }
        if(rb.velocity.magnitude < 2f && bubbleTrails.isPlaying)
        {
            bubbleTrails.Stop();
        }
    }
    public void endKnockBack()
    {
        getsKnockBack = false;
    }
    void OnTriggerExit2D(Collider2D collision)
    {
        if(collision.CompareTag("Water"))
        {
            // Leaving the Water trigger flips velocity, which turns the urchin back into the water
            // instead of letting it drift out.
            rb.velocity = -rb.velocity;
        }
    }

    /// <summary>
    /// Other is the hitter, and the knockback pushes away from its position. Turning DamageCollider
    /// off for two seconds gives a grace period between hits, separate from the one-second
    /// knockback lock.
    /// </summary>
    public void Hurt(int Dmg,Transform Other)//Taking Damage
    {
        if(!isGhost)
        {
            DamageCollider.enabled = false;
            canBeDamaged = false;
            Invoke("canBeHurtAgain", 2f);
            GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Bat_Hit(transform.position);
            foreach (SpriteRenderer r in spriteRs)
            {
                // The hurt material shows for 0.2 seconds, after which ResetMaterialToDefault
                // restores normalMat.
                r.material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().hurtMat;
            }
            Invoke("ResetMaterialToDefault", 0.2f);
            Instantiate(HitVFX, transform.position, Quaternion.Euler(-90, 0, 0));
            // A hit that would take life to 0 or below kills. For example, maxLife 3 with Dmg 1
            // dies on the third hit, since life goes 3, 2, 1 and then the kill.
            if (life > Dmg)
            {
                //Knock Back
                getsKnockBack = true;
                Invoke("endKnockBack", 1f);
                GetComponent<Rigidbody2D>().velocity = Vector2.zero;
                // The direction points from the hitter to the urchin, so the impulse of 15 sends
                // it away from the hit.
                Vector3 direction = transform.position - Other.transform.position;
                direction.Normalize();
                GetComponent<Rigidbody2D>().AddForce(direction * 15, ForceMode2D.Impulse);
                // The bar stays hidden until the first hit the urchin survives.
                if (!HealthBar.activeInHierarchy)
                {
                    HealthBar.SetActive(true);
                }
                life -= Dmg;
            }
            else
            {
                // Random.Range with ints excludes the upper bound, so Drop is 1, 2 or 3, and the
                // kill spawns 2, 3 or 4 coins.
                int Drop = UnityEngine.Random.Range(1, 4);
                if (Drop == 1)
                {
                    GameObject coin = Instantiate(GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin, transform.position, Quaternion.identity);
                    // Each coin gets x of 1 or 2 and y of 2 or 3, then doubled, so it is flung up
                    // and to the right with an impulse between (2, 4) and (4, 6).
                    Vector2 force = new Vector2(UnityEngine.Random.Range(1, 3), UnityEngine.Random.Range(2, 4));
                    coin.GetComponent<Rigidbody2D>().AddForce(force * 2f, ForceMode2D.Impulse);

                    GameObject coin2 = Instantiate(GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin, transform.position, Quaternion.identity);
                    Vector2 force2 = new Vector2(UnityEngine.Random.Range(1, 3), UnityEngine.Random.Range(2, 4));
                    coin2.GetComponent<Rigidbody2D>().AddForce(force2 * 2f, ForceMode2D.Impulse);
                }

                if (Drop == 2)
                {
                    GameObject coin = Instantiate(GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin, transform.position, Quaternion.identity);
                    Vector2 force = new Vector2(UnityEngine.Random.Range(1, 3), UnityEngine.Random.Range(2, 4));
                    coin.GetComponent<Rigidbody2D>().AddForce(force * 2f, ForceMode2D.Impulse);

                    GameObject coin2 = Instantiate(GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin, transform.position, Quaternion.identity);
                    Vector2 force2 = new Vector2(UnityEngine.Random.Range(1, 3), UnityEngine.Random.Range(2, 4));
                    coin2.GetComponent<Rigidbody2D>().AddForce(force2 * 2f, ForceMode2D.Impulse);

                    GameObject coin3 = Instantiate(GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin, transform.position, Quaternion.identity);
                    Vector2 force3 = new Vector2(UnityEngine.Random.Range(1, 3), UnityEngine.Random.Range(2,4));
                    coin3.GetComponent<Rigidbody2D>().AddForce(force3 * 2f, ForceMode2D.Impulse);
                }

                if (Drop == 3)
                {
                    GameObject coin = Instantiate(GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin, transform.position, Quaternion.identity);
                    Vector2 force = new Vector2(UnityEngine.Random.Range(1, 3), UnityEngine.Random.Range(2, 4));
                    coin.GetComponent<Rigidbody2D>().AddForce(force * 2f, ForceMode2D.Impulse);

                    GameObject coin2 = Instantiate(GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin, transform.position, Quaternion.identity);
                    Vector2 force2 = new Vector2(UnityEngine.Random.Range(1, 3), UnityEngine.Random.Range(2, 4));
                    coin2.GetComponent<Rigidbody2D>().AddForce(force2 * 2f, ForceMode2D.Impulse);

                    GameObject coin3 = Instantiate(GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin, transform.position, Quaternion.identity);
                    Vector2 force3 = new Vector2(UnityEngine.Random.Range(1, 3), UnityEngine.Random.Range(2, 4));
                    coin3.GetComponent<Rigidbody2D>().AddForce(force3 * 2f, ForceMode2D.Impulse);

                    GameObject coin4 = Instantiate(GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin, transform.position, Quaternion.identity);
                    Vector2 force4 = new Vector2(UnityEngine.Random.Range(1, 3), UnityEngine.Random.Range(2, 4));
                    coin4.GetComponent<Rigidbody2D>().AddForce(force4 * 2f, ForceMode2D.Impulse);
                }
                FindObjectOfType<AchievementManager>().ACH_Maneater();
                GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Bat_Die(transform.position);
                // The urchin is hidden rather than destroyed so that respawn can reuse it.
                turnIntoGhost();
            }
        }
    }

    public void canBeHurtAgain()
    {
        DamageCollider.enabled = true;
        canBeDamaged = true;
    }

    public void ResetMaterialToDefault()
    {
        foreach (SpriteRenderer r in spriteRs)
        {
            r.material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;
        }
    }

    /// <summary>
    /// Closes the damage collider, the attack gate, the health bar, the physics and every listed
    /// collider before hiding, and resets the material in case the hurt flash is still showing.
    /// </summary>
    public void turnIntoGhost()
    {
        DamageCollider.enabled = false;
        canBeDamaged = false;
        canAttack = false;
        //Togged Seeigel but do stuff before.
        isGhost = true;
        HealthBar.SetActive(false);
        // Kinematic with zero velocity keeps the hidden body from moving or being pushed while it
        // is a ghost.
        rb.isKinematic = true;
        rb.velocity = Vector2.zero;
        foreach (SpriteRenderer r in spriteRs)
        {
            r.enabled = false;
            r.material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;
        }

        foreach (Collider2D c in colliders)
        {
            c.enabled = false;
        }
    }

    public void respawn()
    {
        canBeDamaged = true;
        getsKnockBack = false;
        canAttack = true;
        DamageCollider.enabled = true;
        // life is refilled only after a death; calling this on a living urchin keeps its damage
        // but still moves it back to its start pose.
        if(isGhost)
        {
            life = maxLife;
        }
        isGhost = false;
        rb.isKinematic = false;
        foreach (SpriteRenderer r in spriteRs)
        {
            r.enabled = true;
            r.material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;
        }

        foreach (Collider2D c in colliders)
        {
            c.enabled = true;
        }

        transform.localPosition = startPos;
        transform.localRotation = startRot;
        //Die Mitgabe der Start werte ist dafür da, damit die seeigel, die man getötet hat. Wenn man stirbt sind sie aber an den Startpunkten.
    }

    public void canAttackAgain()
    {
        canAttack = true;
    }
}
