/*
 * Drives a patrolling enemy that walks between two waypoints along x, flips its Visual to face the
 * way it walks, and charges the player when they enter a small vision circle. Update picks the
 * direction and the attack timing, FixedUpdate turns the patrolling and inAttack flags into
 * velocity, and Invoke chains Charge, Attack and AttackEnd. Damage goes through Hurt, which uses
 * canBeDamaged as a short invulnerability window. At zero life the enemy drops coins and becomes a
 * hidden, non-colliding ghost. Re-enabling a ghost respawns it at its start position with 7 life.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class BlattSamuraiAI : MonoBehaviour
{
    public Transform WayPoint1, WayPoint2;
    /// <summary>
    /// Positions copied once in Start, so moving WayPoint1 or WayPoint2 afterwards does not change
    /// the route.
    /// </summary>
    public Vector2 waypoint1, waypoint2;
    /// <summary>
    /// Compared with == against the two cached waypoints; Start, Update and Hurt only ever assign
    /// one of them.
    /// </summary>
    public Vector2 currentDestination;

    Rigidbody2D rb;
    public float speed = 2f;
    public float dashSpeed;
    /// <summary>
    /// Seconds of patrolling needed before another charge; the timer only advances while
    /// patrolling.
    /// </summary>
    public float timeBetweenAttacks;
    float timerBetweenAttacks;
    /// <summary>
    /// Cleared for 0.2 s after each hit and while a ghost; lava sets it back to true before its
    /// fatal hit.
    /// </summary>
    bool canBeDamaged = true;
    public float life;
    /// <summary>
    /// Set on death. While true, the health bar is not updated and OnEnable respawns the enemy.
    /// </summary>
    bool isGhost;

    public GameObject HealthBar;
    public GameObject DeathParticles;
    bool canTurn = true;
    public SpriteRenderer spriteR;
    Vector2 startPos;
    Quaternion startRot;
    public GameObject Visual;

    bool patrolling = true;
    bool inAttack;
    public Animator anim;
    public LayerMask player;
    public Transform VisionPoint;
    
    float scaleAmount;



    private void Start() {
       
        scaleAmount = Visual.transform.localScale.x;
        startPos = transform.position;
        startRot = transform.rotation;
        waypoint1 = WayPoint1.position;
        waypoint2 = WayPoint2.position;
        currentDestination = waypoint1;
        rb = GetComponent<Rigidbody2D>();

        // The bar's range comes from the inspector value of life. respawn resets life to 7, so the
        // two match only if the start value is 7.
        HealthBar.GetComponent<Slider>().maxValue = life;

    }
    /// <summary>
    /// Only a ghost respawns on enable, so turning a dead enemy's object off and on revives it.
    /// </summary>
    private void OnEnable() {
        if(isGhost){
            respawn();
        }
    }

    // Update is called once per frame
    void Update()
    {
        if(patrolling){
            timerBetweenAttacks += Time.deltaTime;
            // Waypoint1 is reached by moving left and waypoint2 by moving right (see FixedUpdate),
            // so arrival is a one-sided x check that also catches overshoot. For example, at x =
            // 2.9 with waypoint1.x = 3, the enemy turns toward waypoint2.
            if(currentDestination == waypoint1 && transform.position.x <= waypoint1.x){
            currentDestination = waypoint2;
            }
            else if(currentDestination == waypoint2 && transform.position.x >= waypoint2.x){
            currentDestination = waypoint1;
            }
            // A scale of -1.2 faces toward waypoint2; FixedUpdate reads this exact value to choose
            // the dash direction.
            if(currentDestination == waypoint2){
           Visual.transform.localScale = new Vector3(-1.2f, 1.2f, 1);
        }
        if(currentDestination == waypoint1){
            Visual.transform.localScale = new Vector3(1.2f, 1.2f, 1);
        }
        }
        if(!isGhost){
        HealthBar.GetComponent<Slider>().value = life;
        }
        // Charges when the player layer overlaps a radius-1 circle at VisionPoint, only while
        // patrolling and after the cooldown. Charge resets the timer, so with timeBetweenAttacks =
        // 2 the next charge needs two more seconds of patrol.
        if(Physics2D.OverlapCircle(VisionPoint.position, 1f, player) && patrolling && timerBetweenAttacks >= timeBetweenAttacks){
            Charge();
        }
        
    }
    private void FixedUpdate() {
        // Only x is set, keeping the vertical velocity so gravity still applies. During the 0.4 s
        // wind-up neither flag is set, and the body keeps the zero velocity that Charge gave it.
        if(patrolling){
            if(currentDestination == waypoint1){
            rb.velocity = new Vector2(-speed, rb.velocity.y);
        }
        else if(currentDestination == waypoint2){
            rb.velocity = new Vector2(speed, rb.velocity.y);
        }
        }
        

        if(inAttack){
            // Dashes the way Visual faces: a scale of -1.2 means rightward at dashSpeed, and any
            // other value means leftward.
            if(Visual.transform.localScale.x == -1.2f){
                rb.velocity = new Vector2(dashSpeed, rb.velocity.y);
            }
            else{
                rb.velocity = new Vector2(-dashSpeed, rb.velocity.y);
            }
        }
    }

    /// <summary>
    /// Wind-up: the enemy stops and plays Charge, then Attack runs 0.4 s later and dashes for 0.5 s
    /// before AttackEnd resumes the patrol. The method names must match the Invoke strings.
    /// </summary>
    public void Charge(){
        timerBetweenAttacks = 0;
        patrolling = false;
        rb.velocity = Vector2.zero;
        anim.SetTrigger("Charge");
        Invoke("Attack", 0.4f);
    }
    public void Attack(){
        anim.SetTrigger("Attack");
        inAttack = true;
        Invoke("AttackEnd", 0.5f);
    }
    public void AttackEnd(){
        inAttack = false;
        patrolling = true;
    }

    private void OnCollisionEnter2D(Collision2D collision) {
        // Touching the player hurts them by 1 normally and by 3 during a dash, with knockback
        // either way. Nothing happens while canBeDamaged is false, such as just after a hit or as
        // a ghost.
        if(collision.gameObject.CompareTag("Player") && canBeDamaged && !inAttack){
            collision.gameObject.GetComponent<Player>().Hurt(1);
            collision.gameObject.GetComponent<Movement>().StartCoroutine(collision.gameObject.GetComponent<Movement>().GetKnockback(gameObject));
        }
        if(collision.gameObject.CompareTag("Player") && canBeDamaged && inAttack){
            collision.gameObject.GetComponent<Player>().Hurt(3);
            collision.gameObject.GetComponent<Movement>().StartCoroutine(collision.gameObject.GetComponent<Movement>().GetKnockback(gameObject));
        }
        // Lava forces canBeDamaged on, so the 100 damage lands even inside the post-hit window;
        // lava is checked for both solid and trigger contact.
        if(collision.gameObject.CompareTag("Lava")){
            canBeDamaged = true;
            Hurt(100);
        }
    }
    private void OnTriggerEnter2D(Collider2D collision) {
        
        if(collision.gameObject.CompareTag("Lava")){
            canBeDamaged = true;
            Hurt(100);
        }
    }

    /// <summary>
    /// Leaves the object active but stops patrol, damage, collision, physics, rendering and the
    /// health bar; OnEnable or respawn reverses this.
    /// </summary>
    public void turnIntoGhost(){
        patrolling = false;
        isGhost = true;
        canBeDamaged = false;
        GetComponent<CapsuleCollider2D>().enabled = false;
        GetComponent<Rigidbody2D>().isKinematic = true;
        spriteR.enabled = false;
        HealthBar.SetActive(false);
        GetComponent<Rigidbody2D>().velocity = Vector2.zero;
    }

    /// <summary>
    /// Life resets to 7 only when returning from ghost state. The health bar is not reactivated
    /// here; it reappears on the next hit.
    /// </summary>
    public void respawn(){
        if(isGhost){
            life = 7;
        }
        canBeDamaged = true;
        spriteR.material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;
        GetComponent<Rigidbody2D>().isKinematic = false;
        transform.position = startPos;
        isGhost = false;
        GetComponent<CapsuleCollider2D>().enabled = true;
        spriteR.enabled = true;
        patrolling = true;
    }
    /// <summary>
    /// Each accepted hit plays a sound, turns the enemy toward the player unless it is dashing, and
    /// shows the bar. It then flashes hurtMat, blocks further hits for 0.2 s until
    /// ResetMaterialToDefault, and subtracts Dmg. For example, life 7 with Hurt(3) leaves 4.
    /// </summary>
    public void Hurt(int Dmg){
        if(canBeDamaged){
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Knochen_Impact(transform.position);
            if(life > 0){
                if(!inAttack){
                // Faces the player's side by switching both the destination and the Visual scale
                // toward it.
                if(GameObject.FindWithTag("Player").transform.position.x > transform.position.x && transform.localScale.x > 0){
                            currentDestination = waypoint2;
                            Visual.transform.localScale = new Vector3(-1.2f, 1.2f, 1);
                            
                        }
                        if(GameObject.FindWithTag("Player").transform.position.x < transform.position.x && transform.localScale.x < 0){
                            currentDestination = waypoint1;
                            Visual.transform.localScale = new Vector3(1.2f, 1.2f, 1);
                        }}
                if(!HealthBar.activeInHierarchy){
                    HealthBar.SetActive(true);
                }
                spriteR.material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().hurtMat;
                Invoke("ResetMaterialToDefault", 0.2f);
                canBeDamaged = false;
                Instantiate(DeathParticles, transform.position, Quaternion.identity);
                life -= Dmg;
                    
                
            }
            // The death path runs in the same call once life reaches 0 or less; for example, life
            // 2 with Hurt(3) gives -1.
            if(life <= 0){
                // Random.Range with ints excludes the upper bound, so RNG is 1, 2 or 3, dropping
                // 2, 3 or 4 coins respectively.
                int RNG = Random.Range(1, 4);
                if(RNG == 1){
               GameObject GoldCoin = Instantiate(GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin, transform.position, Quaternion.identity);
               // Each coin gets an impulse of (1 or 2, 2 or 3) doubled: x of 2 or 4 and y of 4 or
               // 6, always up and to the right.
               Vector2 rnd = new Vector2(Random.Range(1, 3), Random.Range(2, 4));
               GoldCoin.GetComponent<Rigidbody2D>().AddForce(rnd * 2, ForceMode2D.Impulse);

               GameObject GoldCoin2 = Instantiate(GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin, transform.position, Quaternion.identity);
               Vector2 rnd1 = new Vector2(Random.Range(1, 3), Random.Range(2, 4));
               GoldCoin2.GetComponent<Rigidbody2D>().AddForce(rnd1 * 2, ForceMode2D.Impulse);
                }
                
                if(RNG == 2){
               GameObject GoldCoin = Instantiate(GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin, transform.position, Quaternion.identity);
               Vector2 rnd = new Vector2(Random.Range(1, 3), Random.Range(2, 4));
               GoldCoin.GetComponent<Rigidbody2D>().AddForce(rnd * 2, ForceMode2D.Impulse);

               GameObject GoldCoin2 = Instantiate(GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin, transform.position, Quaternion.identity);
               Vector2 rnd1 = new Vector2(Random.Range(1, 3), Random.Range(2, 4));
               GoldCoin2.GetComponent<Rigidbody2D>().AddForce(rnd1 * 2, ForceMode2D.Impulse);

               GameObject GoldCoin3 = Instantiate(GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin, transform.position, Quaternion.identity);
               Vector2 rnd2 = new Vector2(Random.Range(1, 3), Random.Range(2, 4));
               GoldCoin3.GetComponent<Rigidbody2D>().AddForce(rnd2 * 2, ForceMode2D.Impulse);
                }
               if(RNG == 3){
               GameObject GoldCoin = Instantiate(GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin, transform.position, Quaternion.identity);
               Vector2 rnd = new Vector2(Random.Range(1, 3), Random.Range(2, 4));
               GoldCoin.GetComponent<Rigidbody2D>().AddForce(rnd * 2, ForceMode2D.Impulse);

               GameObject GoldCoin2 = Instantiate(GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin, transform.position, Quaternion.identity);
               Vector2 rnd1 = new Vector2(Random.Range(1, 3), Random.Range(2, 4));
               GoldCoin2.GetComponent<Rigidbody2D>().AddForce(rnd1 * 2, ForceMode2D.Impulse);

               GameObject GoldCoin3 = Instantiate(GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin, transform.position, Quaternion.identity);
               Vector2 rnd2 = new Vector2(Random.Range(1, 3), Random.Range(2, 4));
               GoldCoin3.GetComponent<Rigidbody2D>().AddForce(rnd2 * 2, ForceMode2D.Impulse);

               GameObject GoldCoin4 = Instantiate(GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin, transform.position, Quaternion.identity);
               Vector2 rnd3 = new Vector2(Random.Range(1, 3), Random.Range(2, 4));
               GoldCoin4.GetComponent<Rigidbody2D>().AddForce(rnd3 * 2, ForceMode2D.Impulse);
               }
                FindObjectOfType<AchievementManager>().ACH_Reaper();
                Instantiate(DeathParticles, transform.position, Quaternion.identity);
                turnIntoGhost();
                
            }
        }
    }

    /// <summary>
    /// Ends the 0.2 s hit window started in Hurt; called by name through Invoke.
    /// </summary>
    public void ResetMaterialToDefault(){
        spriteR.material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;
        canBeDamaged = true;
    }

}
