/*
 * Drives a patrolling enemy that walks between two points and attacks when the player enters a
 * small circle. A hit makes it flash and ignore damage for a moment, and on death it drops coins
 * and becomes an inactive ghost. Update handles vision and the health bar and FixedUpdate handles
 * walking; both do nothing while the ghost flag is set. The attacking flag is shared: Attack sets
 * it and a delayed MoveAfterAttack clears it. While it is set the body neither walks nor turns
 * toward the player when hurt. Re-enabling the object restores it through respawn.
 */
using UnityEngine;
using UnityEngine.UI;

public class AI_SpeerSkelett : MonoBehaviour
{
    /// <summary>
    /// Fetched in Start; OnEnable uses a null value here to tell the first activation from later
    /// ones.
    /// </summary>
    private Rigidbody2D rb;
    private Animator anim;
    public float walkSpeed = 2;

    public Transform PatrolPoint1;
    public Transform PatrolPoint2;
    /// <summary>
    /// True means heading to PatrolPoint2; it is kept paired with a VisualPivot x scale of -1, and
    /// false with +1.
    /// </summary>
    public bool moveToPos2;
    public GameObject VisualPivot;
    public GameObject Visual;
    /// <summary>
    /// Set by Attack and cleared one second later by MoveAfterAttack; while true, walking, new
    /// attacks and the turn in Hurt are all skipped.
    /// </summary>
    private bool attacking;

    /// <summary>
    /// Cleared for 0.2 seconds after each hit and set again by ResetMaterialToDefault, so further
    /// hits inside that window are ignored.
    /// </summary>
    private bool canBeDamaged = true;

    public LayerMask player;

    public Transform VisionPoint;

    public GameObject HealthBar;


    [Range(1, 10)]
    public int life = 4;

    public SpriteRenderer spriteR;

    public GameObject DeathParticles;

    /// <summary>
    /// Local position and rotation captured in Start and restored by respawn.
    /// </summary>
    Vector2 startPos;
    Quaternion startRot;

    private bool isGhost;

    // Start is called before the first frame update
    void Start()
    {
        startPos = transform.localPosition;
        startRot = transform.localRotation;
        // Read before any damage, so the slider spans the full starting life.
        HealthBar.GetComponent<Slider>().maxValue=life;
        rb = GetComponent<Rigidbody2D>();
        anim = Visual.GetComponentInChildren<Animator>();
    }

    private void OnEnable()
    {
        // OnEnable runs before Start on the first activation, while rb is still null. Respawn
        // therefore only runs on later re-enables, after the start pose has been captured.
        if (rb != null)
        {
            respawn();
        }
    }

    /// <summary>
    /// Puts the enemy into its dead state. It disables the nested visual object, the sprite, the
    /// collider and the health bar, then makes the body kinematic and stops it, so physics no
    /// longer moves it.
    /// </summary>
    public void turnIntoGhost()
    {
        isGhost = true;
        canBeDamaged = false;
        transform.GetChild(0).gameObject.transform.GetChild(0).gameObject.transform.GetChild(0).transform.gameObject.SetActive(false);
        GetComponent<CapsuleCollider2D>().enabled = false;
        GetComponent<Rigidbody2D>().isKinematic = true;
        transform.GetChild(0).gameObject.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
        HealthBar.SetActive(false);
        GetComponent<Rigidbody2D>().velocity = Vector2.zero;
    }

    /// <summary>
    /// Restores what turnIntoGhost removed and moves back to the start pose. Life resets to 4 only
    /// when coming back from the ghost state; a living enemy that is re-enabled keeps its current
    /// life.
    /// </summary>
    public void respawn()
    {
        if (isGhost)
        {
            life = 4;
        }
        canBeDamaged = true;
        // Clears any hurt material left by a hit whose delayed reset had not yet run.
        spriteR.material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;
        transform.GetChild(0).gameObject.transform.GetChild(0).gameObject.transform.GetChild(0).transform.gameObject.SetActive(true);
        GetComponent<Rigidbody2D>().isKinematic = false;
        transform.localPosition = startPos;
        transform.localRotation = startRot;
        isGhost = false;
        GetComponent<CapsuleCollider2D>().enabled = true;
        transform.GetChild(0).gameObject.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
    }

    /// <summary>
    /// Stops the body, fires the animation trigger and schedules MoveAfterAttack one second later.
    /// Update only calls this while not already attacking, so these delayed calls do not pile up.
    /// </summary>
    public void Attack()
    {
        attacking = true;
        rb.velocity = Vector2.zero;
        anim.SetTrigger("Attack");
        Invoke("MoveAfterAttack", 1f);
    }

    public void MoveAfterAttack()
    {
        attacking = false;
        anim.SetTrigger("Walking");
    }

    /// <summary>
    /// Works only while canBeDamaged allows it. A living enemy turns toward the player unless
    /// attacking, shows the health bar, flashes the hurt material for 0.2 seconds, spawns particles
    /// and loses Dmg life. If life is then zero or below, the death branch runs in the same call.
    /// </summary>
    public void Hurt(int Dmg)
    {
        if (canBeDamaged)
        {
            GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Knochen_Impact(transform.position);
            if (life > 0)
            {
                if (!attacking)
                {
                    // The x scale check makes the turn happen only when the enemy faces away, so
                    // repeated hits from the same side do not reassign moveToPos2.
                    if (GameObject.FindWithTag("Player").transform.position.x > transform.position.x)
                    {
                        if (VisualPivot.transform.localScale.x > 0)
                        {
                            Debug.Log("Nach Rechts umdrehen");
                            VisualPivot.transform.localScale = new Vector3(-1, 1, 1);
                            moveToPos2 = true;
                        }
                    }
                    else
                    {
                        if (GameObject.FindWithTag("Player").transform.position.x < transform.position.x)
                        {
                            if (VisualPivot.transform.localScale.x < 0)
                            {
                                Debug.Log("Nach Links umdrehen");
                                VisualPivot.transform.localScale = new Vector3(1, 1, 1);
                                moveToPos2 = false;
                            }
                        }
                    }
                }
                if (!HealthBar.activeInHierarchy)
                {
                    HealthBar.SetActive(true);
                }

                // MaterialHolder is looked up by name on every call, so an object with that name
                // carrying a MaterialHolderObject must exist in the scene.
                spriteR.material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().hurtMat;
                Invoke("ResetMaterialToDefault", .2f);
                canBeDamaged = false;

                Instantiate(DeathParticles, transform.position, Quaternion.identity);

                // Subtracted after the effects, so the killing hit still plays its sound, flash
                // and particles.
                life -= Dmg;
            }

            if (life <= 0)
            {
                FindObjectOfType<AchievementManager>().ACH_Reaper();

                // Integer Random.Range excludes the upper bound, so x is 1, 2 or 3, giving 2, 4 or
                // 5 coins.
                int x = UnityEngine.Random.Range(1,4);
                if(x == 1)
                {
                    GameObject b1 = Instantiate(GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin, transform.position, Quaternion.identity);
                    // The integer ranges give x of 1 or 2 and y of 2 or 3. Doubled, each coin gets
                    // an impulse of (2 or 4, 4 or 6), always up and to the right.
                    Vector2 _forceDirection = new Vector2(UnityEngine.Random.Range(1, 3), UnityEngine.Random.Range(2, 4));
                    b1.GetComponent<Rigidbody2D>().AddForce(_forceDirection * 2, ForceMode2D.Impulse);
                    GameObject b2 = Instantiate(GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin, transform.position, Quaternion.identity);
                    Vector2 _forceDirection2 = new Vector2(UnityEngine.Random.Range(1, 3), UnityEngine.Random.Range(2, 4));
                    b2.GetComponent<Rigidbody2D>().AddForce(_forceDirection2 * 2, ForceMode2D.Impulse);
                }

                if (x == 2)
                {
                    GameObject b1 = Instantiate(GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin, transform.position, Quaternion.identity);
                    Vector2 _forceDirection = new Vector2(UnityEngine.Random.Range(1, 3), UnityEngine.Random.Range(2, 4));
                    b1.GetComponent<Rigidbody2D>().AddForce(_forceDirection * 2, ForceMode2D.Impulse);
                    GameObject b2 = Instantiate(GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin, transform.position, Quaternion.identity);
                    Vector2 _forceDirection2 = new Vector2(UnityEngine.Random.Range(1, 3), UnityEngine.Random.Range(2, 4));
                    b2.GetComponent<Rigidbody2D>().AddForce(_forceDirection2 * 2, ForceMode2D.Impulse);
                    GameObject b3 = Instantiate(GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin, transform.position, Quaternion.identity);
                    Vector2 _forceDirection3 = new Vector2(UnityEngine.Random.Range(1, 3), UnityEngine.Random.Range(2, 4));
                    b3.GetComponent<Rigidbody2D>().AddForce(_forceDirection3 * 2, ForceMode2D.Impulse);
                    GameObject b4 = Instantiate(GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin, transform.position, Quaternion.identity);
                    Vector2 _forceDirection4 = new Vector2(UnityEngine.Random.Range(1, 3), UnityEngine.Random.Range(2, 4));
                    b4.GetComponent<Rigidbody2D>().AddForce(_forceDirection4 * 2, ForceMode2D.Impulse);

                }

                if (x == 3)
                {
                    GameObject b1 = Instantiate(GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin, transform.position, Quaternion.identity);
                    Vector2 _forceDirection = new Vector2(UnityEngine.Random.Range(1, 3), UnityEngine.Random.Range(2, 4));
                    b1.GetComponent<Rigidbody2D>().AddForce(_forceDirection * 2, ForceMode2D.Impulse);
                    GameObject b2 = Instantiate(GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin, transform.position, Quaternion.identity);
                    Vector2 _forceDirection2 = new Vector2(UnityEngine.Random.Range(1, 3), UnityEngine.Random.Range(2, 4));
                    b2.GetComponent<Rigidbody2D>().AddForce(_forceDirection2 * 2, ForceMode2D.Impulse);
                    GameObject b3 = Instantiate(GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin, transform.position, Quaternion.identity);
                    Vector2 _forceDirection3 = new Vector2(UnityEngine.Random.Range(1, 3), UnityEngine.Random.Range(2, 4));
                    b3.GetComponent<Rigidbody2D>().AddForce(_forceDirection3 * 2, ForceMode2D.Impulse);
                    GameObject b4 = Instantiate(GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin, transform.position, Quaternion.identity);
                    Vector2 _forceDirection4 = new Vector2(UnityEngine.Random.Range(1, 3), UnityEngine.Random.Range(2, 4));
                    b4.GetComponent<Rigidbody2D>().AddForce(_forceDirection4 * 2, ForceMode2D.Impulse);
                    GameObject b5 = Instantiate(GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin, transform.position, Quaternion.identity);
                    Vector2 _forceDirection5 = new Vector2(UnityEngine.Random.Range(1, 3), UnityEngine.Random.Range(2, 4));
                    b5.GetComponent<Rigidbody2D>().AddForce(_forceDirection5 * 2, ForceMode2D.Impulse);
                }

                Instantiate(DeathParticles, transform.position, Quaternion.identity);
                turnIntoGhost();
            }
        }
    }

    /// <summary>
    /// Invoked 0.2 seconds after a hit; ends the flash and reopens the damage window.
    /// </summary>
    public void ResetMaterialToDefault()
    {
        spriteR.material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;
        canBeDamaged = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (!isGhost)
        {
            // Set every frame, so the slider follows life without Hurt touching it.
            HealthBar.GetComponent<Slider>().value = life;

            // Checks a circle of radius 1 around VisionPoint against the player layer mask.
            if (Physics2D.OverlapCircle(VisionPoint.position, 1, player) && !attacking)
            {
                Attack();
            }
        }
    }

    private void FixedUpdate()
    {
          
        if (!attacking && !isGhost)
        {

            if (moveToPos2)
            {

                // Only the x part of the normalised direction is used, so a height difference
                // slows walking. A target 3 units right and 4 up gives dir.x 0.6, which with
                // walkSpeed 2 means a speed of 1.2. Vertical velocity is left to physics.
                Vector3 dir = (PatrolPoint2.position - transform.position).normalized;
                rb.velocity = new Vector2(dir.x * walkSpeed, rb.velocity.y);

            }
            else
            if (!moveToPos2)
            {
                Vector3 dir = (PatrolPoint1.position - transform.position).normalized;
                rb.velocity = new Vector2(dir.x * walkSpeed, rb.velocity.y);
            }

            if (moveToPos2 == true)
            {

                // Arrival counts within 0.2 units of 2D distance; the heading flips and the sprite
                // is mirrored to match.
                if (Vector2.Distance(transform.position, PatrolPoint2.position) <= 0.2f)
                {
                    VisualPivot.transform.localScale = new Vector3(1, 1, 1);
                    moveToPos2 = false;
                }
            }
            else if (moveToPos2 == false)
            {

                if (Vector2.Distance(transform.position, PatrolPoint1.position) <= 0.2f)
                {
                    VisualPivot.transform.localScale = new Vector3(-1, 1, 1);
                    moveToPos2 = true;
                }

            }
        }
    }


}
