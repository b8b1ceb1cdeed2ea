/*
 * Drives a melee enemy that chases the player horizontally, jumps when its JumpCheck point touches
 * ground, and triggers an attack animation when that point touches the player and the attack
 * cooldown has passed. Update only moves it while both its own canMove and the player's canMove
 * are true, and inAttack and AttackEnded switch canMove, kinematic physics and layer around an
 * attack. Hurt subtracts damage, shows the health bar, swaps in a hurt material and runs HurtVFX,
 * which blocks further damage for a short window; a killing hit drops two to four gold coins and
 * destroys the object.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class SkelettAI : MonoBehaviour
{
    /// <summary>
    /// Seconds required between attacks, compared against AttackCooldownTimer, which grows by
    /// Time.deltaTime.
    /// </summary>
    float AttackCooldown = 1;
    private Player p;


    bool canMove = true;
    public Transform JumpCheck;
    public LayerMask ground;
    public LayerMask player;

    /// <summary>
    /// Authored x scale. Update sets the scale to (±scalex, scalex), so y is replaced by scalex as
    /// well.
    /// </summary>
    private float scalex;

    float AttackCooldownTimer;

    /// <summary>
    /// Starting hit points, also used as the slider's maximum in Start.
    /// </summary>
    int life = 6;

    public bool canBeHitted;

    /// <summary>
    /// Cleared by a non-lethal hit and set again partway through HurtVFX, so hits during that
    /// window are ignored.
    /// </summary>
    bool canBeDamaged = true;

    public SpriteRenderer[] spriteR;

    public GameObject DeathParticles;

    public Sprite[] NormalSprites;
    public Sprite[] HurtSprites;


    public Color HurtColor;
    public Color NormalColor;

    public GameObject HealthBar;


    /// <summary>
    /// Clamp range for localPosition.x applied in Update while moving; both default to 0, which
    /// pins x at 0 until they are set in the inspector.
    /// </summary>
    public float xLeftLimit = 0;
    public float xRightLimit;
    void Start()
    {
        // Requires an object tagged Player with a Player component; Update reads its canMove and
        // position every frame.
        p = GameObject.FindWithTag("Player").GetComponent<Player>();
        HealthBar.GetComponent<Slider>().maxValue = life;
        HealthBar.GetComponent<Slider>().value = life;
        scalex = transform.localScale.x;
        // Copies the currently assigned sprites so NormalSprites matches spriteR index for index;
        // NormalSprites must be at least as long as spriteR.
        for (int i = 0; i < spriteR.Length; i++)
        {
            NormalSprites[i] = spriteR[i].sprite;
        }
    }

    void Update()
    {


        if (canMove && p.canMove)
        {
            // A player to the left gives a negative x scale, and the health bar's x scale takes
            // the same sign.
            if (transform.position.x > p.gameObject.transform.position.x)
            {  
                transform.localScale = new Vector2(-scalex, scalex);
                HealthBar.transform.localScale = new Vector2(-1, 1);

                
            }
            else
            {
                transform.localScale = new Vector2(scalex, scalex);
                HealthBar.transform.localScale = new Vector2(1, 1);
            }


            Vector3 dir = p.gameObject.transform.position - this.transform.position;
            // Zeroing y makes the normalized x exactly -1 or 1 (0 when both share an x), so
            // horizontal speed is a flat 3 regardless of distance, while vertical velocity is kept
            // for jumping and falling.
            dir.y = 0;



             GetComponent<Rigidbody2D>().velocity = new Vector3(dir.normalized.x * 3f,GetComponent<Rigidbody2D>().velocity.y);
            // Clamping after setting velocity snaps the enemy back inside the limits rather than
            // cancelling its velocity.
            transform.localPosition = new Vector2(Mathf.Clamp(transform.localPosition.x, xLeftLimit, xRightLimit), (transform.localPosition.y));


            // Any ground collider within 0.5 units of JumpCheck fires an upward impulse of 20000,
            // repeated every frame the overlap lasts.
            if (Physics2D.OverlapCircle(JumpCheck.position, 0.5f, ground))
            {

                GetComponent<Rigidbody2D>().AddForce(Vector2.up * 20000, ForceMode2D.Impulse);
            }

            // Same probe against the player layer; resetting the timer to 0 means the next attack
            // waits another AttackCooldown seconds.
            if(Physics2D.OverlapCircle(JumpCheck.position, 0.5f, player) && AttackCooldownTimer >= AttackCooldown)
            {
                GetComponent<Animator>().SetTrigger("Attack");
                
                AttackCooldownTimer = 0;
            }

        }
        else
        {
            // While frozen, all motion including falling is stopped each frame.
            GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        }

        // Accumulates even while frozen, so the cooldown can run out during an attack.
        AttackCooldownTimer += Time.deltaTime;

    }

    public void inAttack()
    {
        canMove = false;
        // Kinematic keeps forces from moving the body during the attack; AttackEnded reverts all
        // three changes.
        GetComponent<Rigidbody2D>().isKinematic = true;
        gameObject.layer = 19;
    }

    public void AttackEnded()
    {
        canMove = true;
        GetComponent<Rigidbody2D>().isKinematic = false;
        gameObject.layer = 13;

    }

    public void PlaySwordSFX()
    {
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().SkelettKnife_Attack(this.transform.position);
    }

    public void PlayFootStep()
    {
    }

    public void Hurt(int Dmg)
    {
        // While false, the whole hit is ignored, including the impact sound.
        if (canBeDamaged)
        {


            GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Knochen_Impact(this.transform.position);

            // A hit that would take life to 0 or below kills.
            if (life > Dmg)
            {
                if (!HealthBar.activeInHierarchy)
                {
                    HealthBar.SetActive(true);
                }

                foreach (var lr in spriteR)
                {
                    // ResetMaterialToDefault, invoked 0.2 seconds later, puts normalMat back.
                    lr.material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().hurtMat;

                }

                Invoke("ResetMaterialToDefault", 0.2f);
                canBeDamaged = false;
                GetComponent<Animator>().SetTrigger("Hurt");
                // DeathParticles doubles as the hit effect.
                Instantiate(DeathParticles, transform.position, Quaternion.identity);

                // Example: life 6 and Dmg 2 leaves 4, which the slider then shows.
                life -= Dmg;

                HealthBar.GetComponent<Slider>().value = life;              

                StartCoroutine(HurtVFX());



            }
            else
            {
                FindObjectOfType<AchievementManager>().ACH_Reaper();
                
                // Integer Random.Range excludes the upper bound, so luck3 is 1, 2 or 3, dropping
                // 2, 3 or 4 coins respectively.
                int luck3 = Random.Range(1, 4);

                if (luck3 == 1)
                {
                    GameObject go = Instantiate(GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin, transform.position, Quaternion.identity);
                    // After doubling, each coin's impulse is x 2 or 4 and y 4 or 6, so coins
                    // always fly upward and toward positive x.
                    Vector2 dir = new Vector2( Random.Range(1, 3), Random.Range(2, 4));
                    go.GetComponent<Rigidbody2D>().AddForce(dir * 2, ForceMode2D.Impulse);

                    GameObject go2 = Instantiate(GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin, transform.position, Quaternion.identity);
                    Vector2 dir2 = new Vector2(Random.Range(1, 3), Random.Range(2, 4));
                    go2.GetComponent<Rigidbody2D>().AddForce(dir2 * 2, ForceMode2D.Impulse);
                }

                if (luck3 == 2)
                {
                    GameObject go = Instantiate(GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin, transform.position, Quaternion.identity);
                    Vector2 dir = new Vector2(Random.Range(1, 3), Random.Range(2, 4));
                    go.GetComponent<Rigidbody2D>().AddForce(dir * 2, ForceMode2D.Impulse);

                    GameObject go2 = Instantiate(GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin, transform.position, Quaternion.identity);
                    Vector2 dir2 = new Vector2(Random.Range(1, 3), Random.Range(2, 4));
                    go2.GetComponent<Rigidbody2D>().AddForce(dir2 * 2, ForceMode2D.Impulse);

                    GameObject go3 = Instantiate(GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin, transform.position, Quaternion.identity);
                    Vector2 dir3 = new Vector2(Random.Range(1, 3), Random.Range(2, 4));
                    go3.GetComponent<Rigidbody2D>().AddForce(dir3 * 2, ForceMode2D.Impulse);
                }

                if (luck3 == 3)
                {
                    GameObject go = Instantiate(GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin, transform.position, Quaternion.identity);
                    Vector2 dir = new Vector2(Random.Range(1, 3), Random.Range(2, 4));
                    go.GetComponent<Rigidbody2D>().AddForce(dir * 2, ForceMode2D.Impulse);

                    GameObject go2 = Instantiate(GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin, transform.position, Quaternion.identity);
                    Vector2 dir2 = new Vector2(Random.Range(1, 3), Random.Range(2, 4));
                    go2.GetComponent<Rigidbody2D>().AddForce(dir2 * 2, ForceMode2D.Impulse);

                    GameObject go3 = Instantiate(GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin, transform.position, Quaternion.identity);
                    Vector2 dir3 = new Vector2(Random.Range(1, 3), Random.Range(2, 4));
                    go3.GetComponent<Rigidbody2D>().AddForce(dir3 * 2, ForceMode2D.Impulse);

                    GameObject go4 = Instantiate(GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin, transform.position, Quaternion.identity);
                    Vector2 dir4 = new Vector2(Random.Range(1, 3), Random.Range(2, 4));
                    go4.GetComponent<Rigidbody2D>().AddForce(dir4 * 2, ForceMode2D.Impulse);
                }

                Instantiate(DeathParticles, transform.position, Quaternion.identity);
                Destroy(this.gameObject);
            }
        }
    }

    public void ResetMaterialToDefault()
    {
        foreach (var lr in spriteR)
        {
            lr.material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;

        }
    }

    /// <summary>
    /// Alternates sprite colors every 0.2 seconds and ends on NormalColor after 1 second.
    /// </summary>
    public IEnumerator HurtVFX()
    {
        yield return new WaitForSeconds(0.2f);
        foreach (var lr in spriteR)
        {
            lr.color = NormalColor;

        }
        yield return new WaitForSeconds(0.2f);
        foreach (var lr in spriteR)
        {
            lr.color = HurtColor;
        }

        yield return new WaitForSeconds(0.2f);
        foreach (var lr in spriteR)
        {
            lr.color = NormalColor;
        }

        // Damage is allowed again at 0.6 seconds, before the flicker finishes.
        canBeDamaged = true;

        yield return new WaitForSeconds(0.2f);
        foreach (var lr in spriteR)
        {
            lr.color = HurtColor;
        }

        yield return new WaitForSeconds(0.2f);
        foreach (var lr in spriteR)
        {
            lr.color = NormalColor;
        }







    }
}
