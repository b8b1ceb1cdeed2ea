/*
 * Runs a stationary archer enemy: it turns to face the player every physics step, shoots after a
 * cooldown whenever its detection component reports the player in sight, takes damage, and drops
 * coins when it dies. Update runs a two-phase cycle. inIdle is cleared when an attack starts and
 * set again by ShootArrow, and the cooldown timer only advances while idle. Death does not destroy
 * the object: turnIntoGhost hides it and disables its collider, and respawn, run from OnEnable
 * while a ghost, restores it to full life. Materials and the coin prefab are fetched from a scene
 * object named MaterialHolder on every use.
 */
using UnityEngine;
using UnityEngine.UI;

public class AI_Feuerbogenschütze : MonoBehaviour
{
    public GameObject Pfeil;
    public Transform ShootPoint;
    public GameObject Visual;
    /// <summary>
    /// Found by the Player tag in Start. FixedUpdate reads its position every step, so a
    /// Player-tagged object must exist when Start runs.
    /// </summary>
    private Transform player;

    private int life;
    public int maxLife;
    public GameObject HealthBar;

    /// <summary>
    /// True from death until respawn. It blocks attacks, health-bar updates and a second coin drop.
    /// </summary>
    private bool isGhost;

    public LayerMask playerLayerMask;
    public Transform viewPoint;
    public GameObject HitVFX;
    public BogenSchützePlayerDetection detection;

    public float delayBetweenShots;
    /// <summary>
    /// Counts up only while idle. Being public, an inspector value at or above delayBetweenShots
    /// lets the first shot fire as soon as the player is seen.
    /// </summary>
    public float timerBetweenShots;

    private void OnEnable()
    {
        // Only a dead archer is reset on enable, so one disabled while alive keeps its life and
        // timer.
        if (isGhost)
        {
            respawn();
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        HealthBar.GetComponent<Slider>().maxValue = maxLife;
        HealthBar.GetComponent<Slider>().value = maxLife;
        life = maxLife;
        player = GameObject.FindWithTag("Player").transform;
    }

    // Update is called once per frame
    private bool inIdle = true;
    void Update()
    {
        // The inIdle condition keeps a second attack from starting during the 0.5 s wait before
        // ShootArrow runs.
        if (detection.playerInSight && timerBetweenShots >= delayBetweenShots && !isGhost && inIdle == true)
        {
            inIdle = false;
            timerBetweenShots = 0;
            Attack();
        }
        // The timer stays frozen from the start of an attack until ShootArrow, so the cooldown
        // counts from when the arrow is spawned, not from the trigger.
        if (inIdle)
        {
            timerBetweenShots += Time.deltaTime;
        }
        if (!isGhost)
        {
            // The slider copies life every frame while alive, so Hurt only needs to change life.
            HealthBar.GetComponent<Slider>().value = life;
        }
    }

    public void Hurt(int damage)
    {
        // Shows the hurt material for 0.2 s. A second hit inside that window sets it again and
        // queues another reset.
        Visual.GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().hurtMat;
        Invoke("ResetMaterialToDefault", 0.2f);
        life -= damage;
        Instantiate(HitVFX, transform.position, Quaternion.Euler(-90f, 0, 0));
        // The bar is shown on the first hit after it was hidden. respawn does not reactivate it,
        // so a revived archer's bar appears only once it is hurt again.
        if (HealthBar.activeInHierarchy == false)
        {
            HealthBar.SetActive(true);
        }
        if (life <= 0 && !isGhost)
        {
            // With int bounds Random.Range excludes the upper bound, so ran is 1, 2 or 3: one
            // chance in three drops two coins, otherwise four.
            int ran = Random.Range(1,4);
            if (ran == 1)
            {
                var coin = Instantiate(GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin, transform.position, Quaternion.identity);
                // Each coin gets an impulse of twice a random vector with x of 1 or 2 and y of 2
                // or 3; for example (2, 3) becomes (4, 6), throwing the coin up and to the right.
                Vector2 dir = new Vector2(Random.Range(1, 3), Random.Range(2, 4));
                coin.GetComponent<Rigidbody2D>().AddForce(dir * 2, ForceMode2D.Impulse);
                var coin2 = Instantiate(GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin, transform.position, Quaternion.identity);
                Vector2 dir2 = new Vector2(Random.Range(1, 3), Random.Range(2, 4));
                coin2.GetComponent<Rigidbody2D>().AddForce(dir2 * 2, ForceMode2D.Impulse);
            }
            if (ran == 2)
            {
                var coin = Instantiate(GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin, transform.position, Quaternion.identity);
                Vector2 dir = new Vector2(Random.Range(1, 3), Random.Range(2, 4));
                coin.GetComponent<Rigidbody2D>().AddForce(dir * 2, ForceMode2D.Impulse);
                var coin2 = Instantiate(GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin, transform.position, Quaternion.identity);
                Vector2 dir2 = new Vector2(Random.Range(1, 3), Random.Range(2, 4));
                coin2.GetComponent<Rigidbody2D>().AddForce(dir2 * 2, ForceMode2D.Impulse);
                var coin3 = Instantiate(GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin, transform.position, Quaternion.identity);
                Vector2 dir3 = new Vector2(Random.Range(1, 3), Random.Range(2, 4));
                coin3.GetComponent<Rigidbody2D>().AddForce(dir3 * 2, ForceMode2D.Impulse);
                var coin4 = Instantiate(GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin, transform.position, Quaternion.identity);
                Vector2 dir4 = new Vector2(Random.Range(1, 3), Random.Range(2, 4));
                coin4.GetComponent<Rigidbody2D>().AddForce(dir4 * 2, ForceMode2D.Impulse);
            }
            if (ran == 3)
            {
                var coin = Instantiate(GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin, transform.position, Quaternion.identity);
                Vector2 dir = new Vector2(Random.Range(1, 3), Random.Range(2, 4));
                coin.GetComponent<Rigidbody2D>().AddForce(dir * 2, ForceMode2D.Impulse);
                var coin2 = Instantiate(GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin, transform.position, Quaternion.identity);
                Vector2 dir2 = new Vector2(Random.Range(1, 3), Random.Range(2, 4));
                coin2.GetComponent<Rigidbody2D>().AddForce(dir2 * 2, ForceMode2D.Impulse);
                var coin3 = Instantiate(GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin, transform.position, Quaternion.identity);
                Vector2 dir3 = new Vector2(Random.Range(1, 3), Random.Range(2, 4));
                coin3.GetComponent<Rigidbody2D>().AddForce(dir3 * 2, ForceMode2D.Impulse);
                var coin4 = Instantiate(GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin, transform.position, Quaternion.identity);
                Vector2 dir4 = new Vector2(Random.Range(1, 3), Random.Range(2, 4));
                coin4.GetComponent<Rigidbody2D>().AddForce(dir4 * 2, ForceMode2D.Impulse);
            }
            // The kill is counted before turnIntoGhost sets isGhost, which is what stops a later
            // hit from entering this branch again.
            FindObjectOfType<AchievementManager>().ACH_Reaper();
            turnIntoGhost();
        }
    }

    public void turnIntoGhost()
    {
        isGhost = true;
        // The cancelled shot also means ShootArrow never sets inIdle back to true; respawn does
        // that instead.
        CancelInvoke("ShootArrow");
        GetComponent<CapsuleCollider2D>().enabled = false;
        Visual.GetComponent<SpriteRenderer>().enabled = false;
        HealthBar.SetActive(false);
    }

    public void respawn()
    {
        inIdle = true;
        timerBetweenShots = 0;
        // life is refilled only after a death, so calling respawn on a living archer keeps its
        // damage.
        if (isGhost)
        {
            life = maxLife;
        }
        // Sets the normal material directly rather than relying on a reset queued by the last
        // Hurt.
        Visual.GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;
        isGhost = false;
        GetComponent<CapsuleCollider2D>().enabled = true;
        Visual.GetComponent<SpriteRenderer>().enabled = true;
    }

    public void ResetMaterialToDefault()
    {
        Visual.GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;
    }

    public void Attack()
    {
        if (!isGhost)
        {
            Visual.GetComponent<Animator>().SetTrigger("Shoot");
            Invoke("ShootArrow", 0.5f);
        }
    }

    void FixedUpdate()
    {
        // A positive x scale means facing left. The sprite flips to +1 only when it faces right
        // and the player is to its left, and to -1 in the mirror case, so the scale changes only
        // when the player crosses sides.
        if ((Visual.transform.localScale.x < 0f && player.position.x < transform.position.x))
        {
            Visual.transform.localScale = new Vector3(1f, 1f, 1f);
        }
        if ((Visual.transform.localScale.x > 0f && player.position.x > transform.position.x))
        {
            Visual.transform.localScale = new Vector3(-1f, 1f, 1f);
        }
    }

    public void ShootArrow()
    {
        // The shot follows the facing set in FixedUpdate: facing left gives a 90° rotation and a
        // negative speed, facing right -90° and a positive speed. With an x scale of exactly 0 no
        // arrow is spawned, yet the archer still returns to idle.
        if (Visual.transform.localScale.x > 0)
        {
            GameObject FirePfeil = Instantiate(Pfeil, ShootPoint.position, Quaternion.Euler(0f, 0f, 90f));
            FirePfeil.GetComponent<FeuerPfeil>().speed = -15f;
        }
        else if (Visual.transform.localScale.x < 0)
        {
            GameObject FirePfeil = Instantiate(Pfeil, ShootPoint.position, Quaternion.Euler(0f, 0f, -90f));
            FirePfeil.GetComponent<FeuerPfeil>().speed = 15f;
        }
        inIdle = true;
    }
}
