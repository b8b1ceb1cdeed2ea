/*
 * Controls a golem enemy that patrols between two fixed x positions and charges when the player
 * enters a small vision circle. It can only be hurt from the side it faces, and on death it drops
 * coins and turns into a ghost. Update picks the destination and facing and starts charges, and
 * FixedUpdate sets the velocity from that destination; both stop while patrolling is false or
 * isGhost is set. Charge and AfterAttack hand the patrolling flag back and forth. A golem carrying
 * the shark tooth can, on death, freeze the player and start the manager's end event.
 */
using UnityEngine;
using UnityEngine.UI;

public class AI_Steingolem : MonoBehaviour
{
    public Transform WayPoint1;
    public Transform WayPoint2;

    /// <summary>
    /// Copied from the waypoint transforms once in Start, so moving those transforms later does not
    /// change the patrol. FixedUpdate heads toward waypoint1 with negative speed, so WayPoint1 must
    /// lie left of WayPoint2.
    /// </summary>
    private Vector2 waypoint1, waypoint2;

    public float speed = 2;

    /// <summary>
    /// Always equal to waypoint1 or waypoint2; the equality checks in Update and FixedUpdate depend
    /// on that.
    /// </summary>
    public Vector2 currentDestination;

    private bool canBeDamaged = true;

    private bool canTurn = true;

    /// <summary>
    /// False during a charge and while a ghost. Walking, the attack cooldown and new charges all
    /// stop while it is false.
    /// </summary>
    public bool patrolling = true;

    private Rigidbody2D rb;

    public float timeBetweenAttacks;

    /// <summary>
    /// Grows only while patrolling. A charge needs it to reach timeBetweenAttacks, and Charge
    /// resets it to zero.
    /// </summary>
    private float timerBetweenAttacks;

    public float life;

    public GameObject HealthBar;

    public GameObject DeathParticles;

    public SpriteRenderer[] sprites;

    Vector2 startPos;
    Quaternion startRot;

    public GameObject Visual;

    public bool hasSharkTooth;

    public Animator anim;

    /// <summary>
    /// Together with isGhost, decides whether the golem starts dead for good in Start or comes back
    /// on re-enable in OnEnable.
    /// </summary>
    public bool canRespawn;

    public LayerMask player;

    public Transform VisionPoint;

    public PolygonCollider2D rückenCollider;

    public GameObject UI;

    /// <summary>
    /// The player object, found by tag in Start. FaustTrifftAufErde, StampftAufBoden, canBeHit and
    /// the death branch read it, so Start must have run before any of them.
    /// </summary>
    GameObject p;

    public bool isGhost;

    public SteingolemMiniKampfManager manager;

    float scaleAmount;
    // Start is called before the first frame update
    public void Start()
    {
        p = GameObject.FindWithTag("Player");
        scaleAmount = Visual.transform.localScale.x;
        startPos = transform.position;
        startRot = transform.rotation;
        waypoint1 = WayPoint1.position;
        waypoint2 = WayPoint2.position;
        currentDestination = waypoint1;
        rb = GetComponent<Rigidbody2D>();
        HealthBar.GetComponent<Slider>().maxValue=life;
        // A golem marked as a ghost that may not respawn begins in the dead state.
        if (isGhost && !canRespawn)
        {
            turnIntoGhost();
        }
    }

    private void OnEnable()
    {
        if (!hasSharkTooth)
        {
            anim.SetTrigger("Walk");
        }

        // p is still null on the first OnEnable, which runs before Start, so respawn is skipped
        // until a later re-enable.
        if (p != null)
        {
            if (isGhost && canRespawn)
            {
                respawn();
            }
        }
    }

    /// <summary>
    /// Shakes the camera and plays a stone sound only when the golem is alive and the player is
    /// within 20 units. StampftAufBoden does the same within 10 units with a weaker shake.
    /// </summary>
    public void FaustTrifftAufErde()
    {
        if (Vector2.Distance(transform.position, p.transform.position) < 20 && !isGhost)
        {
            Camera.main.GetComponent<CamerFollow>().StartShake(.2f, .3f);
            GameObject.FindWithTag("Sound").GetComponent<SoundManager>().StoneBreak(transform.position);
        }
    }

    public void StampftAufBoden()
    {

        if (Vector2.Distance(transform.position, p.transform.position) < 10 && !isGhost)
        {
            Camera.main.GetComponent<CamerFollow>().StartShake(.1f, .2f);
            GameObject.FindWithTag("Sound").GetComponent<SoundManager>().StoneBreak(transform.position);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (patrolling && !isGhost)
        {
            timerBetweenAttacks += Time.deltaTime;

            // The destination switches on x alone. The golem heads left to waypoint1 until its x
            // reaches or passes it, then right to waypoint2 until it reaches or passes that. With
            // waypoints at x 0 and 10, it turns at x -0.1 toward 10 and at x 10.05 back toward 0.
            if (currentDestination == waypoint1) {

                if (transform.position.x <= waypoint1.x) {

                    currentDestination = waypoint2;
                }
            
            }
            else if (currentDestination == waypoint2)
            {
                if (transform.position.x >= waypoint2.x)
                {
                    currentDestination = waypoint1;
                }
            }
            // Visual is mirrored to -1.2 while heading to waypoint2 and to +1.2 while heading to
            // waypoint1.
            if (currentDestination == waypoint2)
            {

                Visual.transform.localScale = new Vector3(-1.2f, 1.2f, 1);
            }
            if (currentDestination == waypoint1)
            {
                Visual.transform.localScale = new Vector3(1.2f, 1.2f, 1);

            }
            
        }

        if (!isGhost)
        {
            HealthBar.GetComponent<Slider>().value = life;
        }

        // Sits outside the patrol block, but still requires patrolling, a finished cooldown, a
        // living golem and the player inside a radius-1 circle around VisionPoint.
        if (Physics2D.OverlapCircle(VisionPoint.position, 1, player) && patrolling && timerBetweenAttacks >= timeBetweenAttacks && !isGhost)
        {
            Charge();
        }

    }

    private void FixedUpdate()
    {
        

        if(patrolling && !isGhost)
        {
            if (currentDestination == waypoint1) {

                rb.velocity = new Vector2(-speed, rb.velocity.y);
            }
            else if(currentDestination == waypoint2)
            {
                rb.velocity = new Vector2(speed, rb.velocity.y);
            }
        }

        // The health bar UI keeps a 0.005 scale and takes its x sign from the root transform's x
        // scale; at exactly zero neither branch runs.
        if (transform.localScale.x > 0 && !isGhost)
        {
            UI.transform.localScale = new Vector3(.005f,.005f,.005f);
        }
        if (transform.localScale.x < 0 && !isGhost)
        {
            UI.transform.localScale = new Vector3(-.005f, .005f, .005f);
        }
            
    }

    /// <summary>
    /// Resets the cooldown, stops patrolling and the body, triggers the attack animation, and
    /// resumes patrolling 1.5 seconds later through AfterAttack.
    /// </summary>
    public void Charge()
    {
        timerBetweenAttacks = 0;
        patrolling = false;
        rb.velocity = Vector2.zero;
        anim.SetTrigger("Attack");
        Invoke("AfterAttack", 1.5f);

    }

    public void AfterAttack()
    {
        
        patrolling = true;

    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        // Contact damage is a fixed 1, and the knockback coroutine runs on the player's Movement
        // component with this golem passed as its source.
        if (collision.gameObject.CompareTag("Player") && !isGhost)
        {
            collision.gameObject.GetComponent<Player>().Hurt(1);
            collision.gameObject.GetComponent<Movement>().StartCoroutine(collision.gameObject.GetComponent<Movement>().GetKnockback(gameObject.transform.gameObject));
        }
    }

    /// <summary>
    /// Dead state: both colliders and all sprites are turned off, the body is made kinematic and
    /// stopped, and the health bar is hidden. With patrolling false and isGhost true, Update,
    /// FixedUpdate, contact damage and Hurt skip their work.
    /// </summary>
    public void turnIntoGhost()
    {
        patrolling = false;
        isGhost = true;
        canBeDamaged = false;
        GetComponent<CapsuleCollider2D>().enabled = false;
        rückenCollider.enabled = false;
        GetComponent<Rigidbody2D>().isKinematic = true;
        for (int i = 0; i < sprites.Length; i++)
        {
            sprites[i].enabled = false;
        }
        HealthBar.SetActive(false);
        GetComponent<Rigidbody2D>().velocity = Vector2.zero;
    }

    /// <summary>
    /// Undoes turnIntoGhost and returns the golem to startPos. Life resets to 10 only from the
    /// ghost state, and currentDestination keeps its value from before death.
    /// </summary>
    public void respawn()
    {
        if (isGhost)
        {
            life = 10;
        }
        canBeDamaged = true;
        for (int i = 0; i < sprites.Length; i++)
        {
            sprites[i].material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;
        }
        GetComponent<Rigidbody2D>().isKinematic = false;
        transform.position = startPos;
        isGhost = false;
        GetComponent<CapsuleCollider2D>().enabled = true;
        rückenCollider.enabled = true;
        for (int i = 0; i < sprites.Length; i++)
        {
            sprites[i].enabled = true;
        }
        patrolling = true;
    }

    /// <summary>
    /// Requires canBeDamaged, a living golem and canBeHit; a hit from the wrong side returns at
    /// once, with no sound or flash. Otherwise the golem turns toward the player while patrolling,
    /// flashes for 0.2 seconds and loses Dmg life. The death branch runs once life is zero or
    /// below.
    /// </summary>
    public void Hurt(int Dmg)
    {
        if (canBeDamaged && !isGhost && canBeHit())
        {
            GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Knochen_Impact(transform.position);
            if (life > 0)
            {
                if (patrolling)
                {
                    // The facing test reads the root transform's x scale, while the turn is
                    // written to Visual's scale and to currentDestination.
                    if (GameObject.FindWithTag("Player").transform.position.x > transform.position.x)
                    {
                        if (transform.localScale.x > 0)
                        {
                            currentDestination = waypoint2;
                            Visual.transform.localScale = new Vector3(-1.2f, 1.2f, 1);
                        }
                    }
                    if (GameObject.FindWithTag("Player").transform.position.x < transform.position.x)
                    {
                        if (transform.localScale.x < 0)
                        {
                            currentDestination = waypoint1;
                            Visual.transform.localScale = new Vector3(1.2f, 1.2f, 1);
                        }
                    }
                }
                if (!HealthBar.activeInHierarchy)
                {
                    HealthBar.SetActive(true);
                }

                for (int i = 0; i < sprites.Length; i++)
                {
                    sprites[i].material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().hurtMat;
                }
                Invoke("ResetMaterialToDefault", .2f);
                canBeDamaged = false;

                Instantiate(DeathParticles, transform.position, Quaternion.identity);

                life -= Dmg;
            }

            if (life <= 0)
            {
                FindObjectOfType<AchievementManager>().ACH_Reaper();

                // Only a tooth-carrying, non-respawning golem whose player save lacks
                // "MakoSharkTeeth" starts the end event. The player is frozen and stopped first.
                // The coroutine is started on the manager, so it keeps running even if this golem
                // is disabled.
                if (hasSharkTooth && !p.GetComponent<Player>().save.Items.Contains("MakoSharkTeeth") && !canRespawn)
                {
                    p.GetComponent<Player>().canMove = false;
                    p.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
                    manager.StartCoroutine(manager.EndEvent());
                }

                // x is 1, 2 or 3, giving 2, 4 or 5 coins, each pushed by an impulse of (2 or 4, 4
                // or 6).
                int x = UnityEngine.Random.Range(1, 4);
                if (x == 1)
                {
                    GameObject b1 = Instantiate(GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin, transform.position, Quaternion.identity);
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
    /// Restores the time scale before scheduling closeUI, because Invoke delays run on scaled time
    /// and would never elapse while time is stopped.
    /// </summary>
    public void closeFoundItemUI()
    {
        Time.timeScale = 1;
        FindObjectOfType<UIManager>().FoundItemPanelAnim.SetTrigger("Close");
        Invoke("closeUI", .5f);
    }

    /// <summary>
    /// Hides the item panel and its count text, lets the player move again and hides the cursor.
    /// </summary>
    public void closeUI()
    {
        FindObjectOfType<UIManager>().amountText.gameObject.SetActive(false);
        FindObjectOfType<UIManager>().FoundItemPanel.SetActive(false);
        p.GetComponent<Player>().canMove = true;
        Cursor.visible = false;
    }

    /// <summary>
    /// True only when the player is on the side given by the sign of the root x scale. A positive
    /// scale needs the player to the right; zero or negative needs the player to the left. For a
    /// golem at x 5 with scale 1, a player at x 7 gives true, and a player at x 3 or 5 gives false.
    /// </summary>
    public bool canBeHit()
    {
        if (transform.localScale.x > 0)
        {
            if (p.transform.position.x > transform.position.x)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        else
        {
            if (p.transform.position.x < transform.position.x)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }

    /// <summary>
    /// Called 0.2 seconds after a hit; puts the normal material back on every sprite and allows
    /// damage again.
    /// </summary>
    public void ResetMaterialToDefault()
    {
        for (int i = 0; i < sprites.Length; i++)
        {
            sprites[i].material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;
        }
        canBeDamaged = true;
    }
}
