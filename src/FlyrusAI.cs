/*
 * Drives a flying enemy that fires projectile bursts on a timer, hurts the player on contact, and
 * takes damage with knockback, a short invulnerability window and a flashing effect. Shots
 * alternate between one bullet per shootPoints entry and four axis-aligned bullets. When life runs
 * out it drops two to four coins. It then deactivates itself, or, if canRespawn is set, becomes a
 * hidden ghost that stops shooting. OnEnable calls respawn to restore a ghost at its starting
 * local position, but only after Start has cached the AIPath reference.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FlyrusAI : MonoBehaviour
{
    GameObject Target;
    public GameObject DeadVFX;
    public Color NormalCOlor, HurtCOlor;
    public GameObject HealthBar;
    Pathfinding.AIPath ai;
    /// <summary>
    /// Hit points; Start also uses this value as the slider's maximum, and respawn restores it to 4
    /// when a ghost comes back.
    /// </summary>
    int life = 4;
    /// <summary>
    /// Cleared after a non-lethal hit and set again by HurtVFX 0.1 s later; while false the enemy
    /// neither takes damage nor hurts the player on contact.
    /// </summary>
    public bool canBeDamaged = true;
    Vector2 startPos;
    Quaternion startRot;
    public bool isGhost, canRespawn = true;
    public Transform[] shootPoints;
    public GameObject Projectile;
    public float timeBetweenShots;
    float timerForShots;
    public ParticleSystem FederParticles;
    /// <summary>
    /// 0 or 1, flipped on every shot to alternate the two patterns in shoot.
    /// </summary>
    int xOderPlusPattern;
    // Start is called before the first frame update
    void Start()
    {
        // Local values are stored so respawn returns the enemy to the same place relative to its
        // parent.
        startPos = transform.localPosition;
        startRot = transform.localRotation;
        Target = GameObject.FindWithTag("Player");
        HealthBar.GetComponent<Slider>().maxValue = life;
        HealthBar.GetComponent<Slider>().value = life;
        if (GetComponent<Pathfinding.AIPath>())
        {
            ai = GetComponent<Pathfinding.AIPath>();
        }
    }
    private void OnEnable()
    {
        // Start runs after the first OnEnable, so ai is still null on the initial enable and
        // respawn only happens on later re-enables.
        if (canRespawn && ai != null)
        {
            respawn();
        }
    }
    // Update is called once per frame
    void Update()
    {
        HealthBar.GetComponent<Slider>().value = life;
        // The timer keeps counting while the enemy is a ghost, so after respawn it fires on the
        // first frame if timeBetweenShots has already passed.
        if (timerForShots >= timeBetweenShots && isGhost == false)
        {
            shoot();
        }
        timerForShots += Time.deltaTime;

    }

    public void shoot()
    {
        timerForShots = 0;
        // The flag starts at 0, so the first shot fires along each shoot point's up vector and the
        // next fires right, left, down and up; every bullet starts at the enemy's own position.
        if (xOderPlusPattern == 0)
        {
            xOderPlusPattern = 1;
            foreach (Transform point in shootPoints)
            {
                GameObject bullet = Instantiate(Projectile, transform.position, Quaternion.identity);
                bullet.GetComponent<FlyrusBullet>().direction = point.transform.up;
            }
        }
        else
        {
            xOderPlusPattern = 0;
            GameObject bullet = Instantiate(Projectile, transform.position, Quaternion.identity);
            bullet.GetComponent<FlyrusBullet>().direction = Vector2.right;
            GameObject bullet2 = Instantiate(Projectile, transform.position, Quaternion.identity);
            bullet2.GetComponent<FlyrusBullet>().direction = Vector2.left;
            GameObject bullet3 = Instantiate(Projectile, transform.position, Quaternion.identity);
            bullet3.GetComponent<FlyrusBullet>().direction = Vector2.down;
            GameObject bullet4 = Instantiate(Projectile, transform.position, Quaternion.identity);
            bullet4.GetComponent<FlyrusBullet>().direction = Vector2.up;
        }
    }

    /// <summary>
    /// Pauses pathfinding for 0.3 s, restores the normal material and damageability after the first
    /// 0.1 s, then flashes HurtCOlor and NormalCOlor twice in 0.2 s steps.
    /// </summary>
    public IEnumerator HurtVFX()
    {
        ai.enabled = false;
        yield return new WaitForSeconds(0.1f);
        GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;
        canBeDamaged = true;
        yield return new WaitForSeconds(0.2f);
        GetComponent<Animator>().SetTrigger("Move");
        ai.enabled = true;
        GetComponent<SpriteRenderer>().color = HurtCOlor;
        yield return new WaitForSeconds(0.2f);
        GetComponent<SpriteRenderer>().color = NormalCOlor;
        yield return new WaitForSeconds(0.2f);

        GetComponent<SpriteRenderer>().color = HurtCOlor;
        yield return new WaitForSeconds(0.2f);
        GetComponent<SpriteRenderer>().color = NormalCOlor;
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        // Contact damage is skipped during the invulnerability window; a ghost has its collider
        // off, so it makes no contact.
        if (collision.gameObject.CompareTag("Player") && canBeDamaged)
        {
            collision.gameObject.GetComponent<Player>().Hurt(1);
            collision.gameObject.GetComponent<Movement>().StartCoroutine(collision.gameObject.GetComponent<Movement>().GetKnockback(transform.gameObject));
        }
    }

    /// <summary>
    /// Leaves the object active so Update and OnEnable still run, but hides the sprite and health
    /// bar, removes the collider and stops all motion; respawn re-enables the sprite, collider,
    /// physics and pathfinding.
    /// </summary>
    public void turnIntoGhost()
    {
        FederParticles.Stop();
        isGhost = true;
        ai.enabled = false;
        GetComponent<CircleCollider2D>().enabled = false;
        GetComponent<Rigidbody2D>().isKinematic = true;
        GetComponent<SpriteRenderer>().enabled = false;
        HealthBar.SetActive(false);
        GetComponent<Rigidbody2D>().velocity = Vector2.zero;
    }

    public void respawn()
    {
        // life is reset only when coming back from ghost form, so an enemy re-enabled while alive
        // keeps its damage.
        if (isGhost)
        {
            life = 4;
            isGhost = false;
        }
        FederParticles.Play();

        GetComponent<Rigidbody2D>().isKinematic = false;
        transform.localPosition = startPos;
        transform.localRotation = startRot;
        ai.enabled = true;
        GetComponent<CircleCollider2D>().enabled = true;
        GetComponent<SpriteRenderer>().enabled = true;
        GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;
    }

    /// <summary>
    /// Example with Dmg 1 from full life: 4 &gt; 1 leaves 3, then 2, then 1; the fourth hit fails 1
    /// &gt; 1 and kills. A single hit of 4 or more kills at once.
    /// </summary>
    public void Hurt(int Dmg)
    {
        if (canBeDamaged)
        {
            GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Bat_Hit(transform.position);
            GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().hurtMat;
            Instantiate(DeadVFX, transform.position, Quaternion.identity);
            // life > Dmg means this hit is not the last one; a hit that would take life to 0 or
            // below kills.
            if (life > Dmg)
            {
                // Velocity is zeroed first so the impulse of 150 along the player-to-enemy
                // direction is not added to the existing motion.
                GetComponent<Rigidbody2D>().velocity = Vector2.zero;
                Vector3 direction = transform.position - Target.transform.position;
                direction.Normalize();
                GetComponent<Rigidbody2D>().AddForce(direction * 150, ForceMode2D.Impulse);
                if (HealthBar.activeInHierarchy == false)
                {
                    HealthBar.SetActive(true);
                }

                life -= Dmg;
                canBeDamaged = false;
                StartCoroutine(HurtVFX());
            }
            else
            {
                FindObjectOfType<AchievementManager>().ACH_Reaper();
                // Int bounds exclude 4, so random is 1, 2 or 3 and drops 2, 3 or 4 coins; each
                // coin's force is (1 or 2, 2 or 3) doubled, so x is 2 or 4 and y is 4 or 6, always
                // up and to the right.
                int random = Random.Range(1, 4);
                if (random == 1)
                {
                    GameObject OneGoldCoin = Instantiate(GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin, transform.position, Quaternion.identity);
                    Vector2 force1 = new Vector2(Random.Range(1, 3), Random.Range(2, 4));
                    OneGoldCoin.GetComponent<Rigidbody2D>().AddForce(force1 * 2, ForceMode2D.Impulse);
                    GameObject OneGoldCoin2 = Instantiate(GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin, transform.position, Quaternion.identity);
                    Vector2 force2 = new Vector2(Random.Range(1, 3), Random.Range(2, 4));
                    OneGoldCoin2.GetComponent<Rigidbody2D>().AddForce(force2 * 2, ForceMode2D.Impulse);
                }
                if (random == 2)
                {
                    GameObject OneGoldCoin = Instantiate(GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin, transform.position, Quaternion.identity);
                    Vector2 force1 = new Vector2(Random.Range(1, 3), Random.Range(2, 4));
                    OneGoldCoin.GetComponent<Rigidbody2D>().AddForce(force1 * 2, ForceMode2D.Impulse);
                    GameObject OneGoldCoin2 = Instantiate(GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin, transform.position, Quaternion.identity);
                    Vector2 force2 = new Vector2(Random.Range(1, 3), Random.Range(2, 4));
                    OneGoldCoin2.GetComponent<Rigidbody2D>().AddForce(force2 * 2, ForceMode2D.Impulse);
                    GameObject OneGoldCoin3 = Instantiate(GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin, transform.position, Quaternion.identity);
                    Vector2 force3 = new Vector2(Random.Range(1, 3), Random.Range(2, 4));
                    OneGoldCoin3.GetComponent<Rigidbody2D>().AddForce(force3 * 2, ForceMode2D.Impulse);
                }
                if (random == 3)
                {
                    GameObject OneGoldCoin = Instantiate(GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin, transform.position, Quaternion.identity);
                    Vector2 force1 = new Vector2(Random.Range(1, 3), Random.Range(2, 4));
                    OneGoldCoin.GetComponent<Rigidbody2D>().AddForce(force1 * 2, ForceMode2D.Impulse);
                    GameObject OneGoldCoin2 = Instantiate(GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin, transform.position, Quaternion.identity);
                    Vector2 force2 = new Vector2(Random.Range(1, 3), Random.Range(2, 4));
                    OneGoldCoin2.GetComponent<Rigidbody2D>().AddForce(force2 * 2, ForceMode2D.Impulse);
                    GameObject OneGoldCoin3 = Instantiate(GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin, transform.position, Quaternion.identity);
                    Vector2 force3 = new Vector2(Random.Range(1, 3), Random.Range(2, 4));
                    OneGoldCoin3.GetComponent<Rigidbody2D>().AddForce(force3 * 2, ForceMode2D.Impulse);
                    GameObject OneGoldCoin4 = Instantiate(GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin, transform.position, Quaternion.identity);
                    Vector2 force4 = new Vector2(Random.Range(1, 3), Random.Range(2, 4));
                    OneGoldCoin4.GetComponent<Rigidbody2D>().AddForce(force4 * 2, ForceMode2D.Impulse);
                }
                GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Bat_Die(transform.position);
                // Without respawn the object is deactivated, and re-enabling it will not revive it
                // because OnEnable also checks canRespawn.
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
}
