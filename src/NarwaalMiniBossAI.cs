/*
 * Controls one opponent that dashes between four corner transforms. Dash picks a diagonal and
 * teleports to its start, winds up for 1.5 s, then sets isDashing so FixedUpdate drives the body.
 * A trigger hit on layer 8 while dashing stuns it. A chain of Invokes then runs getOutOfWall after
 * 2 s, activateCollider 1 s later and DashWithInvoke 1 s after that, which starts the next Dash.
 * Hurt takes life with a 0.2 s lockout. At zero or below it drops coins, reports to the object
 * named "Kampf Manager" and disables itself. Update copies life into Healthbar every frame.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class NarwaalMiniBossAI : MonoBehaviour
{
    public Transform obenLinks;
    public Transform obenRechts;
    public Transform untenLinks;
    public Transform untenRechts;
    public ParticleSystem bubbleTrail;
    public ParticleSystem speedVFX;
    public Transform currentDashStart, currentDashEnd;
    public GameObject BubbleTeleportVFX;
    public Animator anim;

    public bool isDashing = false;
    Vector2 dashDirection;
    public Rigidbody2D rb;
    public float speed;
    public bool start = false;
    public CapsuleCollider2D schwert;
    public Material hurtMat, normalMat;
    /// <summary>
    /// The 6 is overwritten by maxLife in Start.
    /// </summary>
    int life = 6;
    public int maxLife;
    public SpriteRenderer spriteR;
    public GameObject DeathParticles;
    /// <summary>
    /// startRight and startTop choose the next diagonal, and Dash flips both each time it runs.
    /// </summary>
    public bool startRight = false;
    public bool startTop = false;
    bool canBeDamaged = true;
    public Slider Healthbar;


    /// <summary>
    /// Both flags flip on every call, so an opponent moves back and forth along one diagonal.
    /// Starting with both false gives untenLinks→obenRechts, then obenRechts→untenLinks, then the
    /// same pair again. Starting with startTop true gives obenLinks→untenRechts, then
    /// untenRechts→obenLinks.
    /// </summary>
    public IEnumerator Dash()
    {
        if (startRight)
        {
            if (startTop)
            {
                currentDashStart = obenRechts;
                currentDashEnd = untenLinks;
                // Right-side starts always dash leftward, and the vertical flip is paired with
                // them. Left-side starts use the unflipped scale.
                transform.localScale = new Vector3(1, -1, 1);
                startTop = false;
            }
            else
            {
                currentDashStart = untenRechts;
                currentDashEnd = obenLinks;
                transform.localScale = new Vector3(1, -1, 1);
                startTop = true;
            }
            startRight = false;
        }
        else
        {
            if (startTop)
            {
                currentDashStart = obenLinks;
                currentDashEnd = untenRechts;
                transform.localScale = new Vector3(1, 1, 1);
                startTop = false;
            }
            else
            {
                currentDashStart = untenLinks;
                currentDashEnd = obenRechts;
                transform.localScale = new Vector3(1, 1, 1);
                startTop = true;
            }
            startRight = true;
        }

        // The angle comes from the two corners, not from the current position. For example,
        // direction (4, 4) gives Atan2 = 45°, so the body is rotated 45° about z.
        Vector2 direction = currentDashEnd.position - currentDashStart.position;
        Quaternion rotation = Quaternion.AngleAxis(Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg, Vector3.forward);
        transform.rotation = rotation;

        // One teleport effect is spawned at the old position and one at the dash start.
        Instantiate(BubbleTeleportVFX, transform.position, Quaternion.Euler(-90f, 0, 0));
        transform.position = currentDashStart.position;
        Instantiate(BubbleTeleportVFX, transform.position, Quaternion.Euler(-90f, 0, 0));
        yield return new WaitForSeconds(0.5f);
        anim.SetTrigger("Charge");
        yield return new WaitForSeconds(1f);
        anim.SetTrigger("Boost");
        bubbleTrail.Play();
        speedVFX.Play();
        // dashDirection is measured from the position after the 0.5 s + 1 s wind-up and
        // normalised, so it is a unit vector toward the end corner.
        dashDirection = currentDashEnd.position - transform.position;
        dashDirection.Normalize();

        // FixedUpdate only starts applying velocity once this is set.
        isDashing = true;
    }

    private void Start()
    {
        life = maxLife;
        Healthbar.maxValue = maxLife;
        Healthbar.value = maxLife;
    }

    void Update()
    {
        Healthbar.value = life;
    }

    private void FixedUpdate()
    {
        if (isDashing)
        {
            // The velocity is set again on every physics step, so the dash runs at a constant
            // speed until the wall hit clears isDashing.
            rb.velocity = (dashDirection * speed);
        }
    }

    public void getOutOfWall()
    {
        anim.SetTrigger("Swim");
        rb.isKinematic = false;
        rb.constraints = RigidbodyConstraints2D.None;
        schwert.enabled = false;
        // dashDirection is a unit vector, so this is an impulse of magnitude 1 back away from the
        // wall.
        rb.AddForce(-dashDirection, ForceMode2D.Impulse);
        // The sword collider stays off until activateCollider runs 1 s later.
        Invoke("activateCollider", 1);
    }

    public void activateCollider()
    {
        rb.velocity = Vector2.zero;
        schwert.enabled = true;
        Invoke("DashWithInvoke", 1);
    }

    public void DashWithInvoke()
    {
        StartCoroutine(Dash());
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Requiring isDashing means a second contact during the stun does not restart the stun or
        // queue another getOutOfWall.
        if (collision.gameObject.layer == 8 && isDashing == true)
        {
            schwert.enabled = false;
            isDashing = false;
            speedVFX.Stop();
            bubbleTrail.Stop();
            rb.velocity = Vector2.zero;
            // Zero velocity plus kinematic holds the body where it hit until getOutOfWall turns
            // physics back on.
            rb.isKinematic = true;
            rb.constraints = RigidbodyConstraints2D.FreezeRotation;
            Camera.main.GetComponent<CamerFollow>().StartShake(0.2f, 0.2f);
            anim.SetTrigger("Stunned");
            Invoke("getOutOfWall", 2);
        }
    }

    public void Hurt(int Dmg)
    {
        // After a hit, canBeDamaged stays false until ResetMaterialToDefault runs 0.2 s later.
        // Hits inside that window do nothing, not even the sound.
        if (canBeDamaged)
        {
            GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Knochen_Impact(this.transform.position);
            if (life > 0)
            {
                spriteR.material = hurtMat;
                Invoke("ResetMaterialToDefault", 0.2f);
                canBeDamaged = false;
                Instantiate(DeathParticles, transform.position, Quaternion.identity);
                // For example, with maxLife 6 and Dmg 2, the third hit spaced at least 0.2 s apart
                // brings life to 0.
                life = life - Dmg;
            }

            // This check comes after the subtraction, so the hit that drops life to 0 or below
            // also runs the death branch in the same call.
            if (life <= 0)
            {
                // The integer overload of Random.Range excludes its upper bound, so ItemThrow is
                // 1, 2 or 3 and spawns 2, 3 or 4 coins.
                int ItemThrow = Random.Range(1, 4);
                if (ItemThrow == 1)
                {
                    GameObject goldCoin = Instantiate(GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin, transform.position, Quaternion.identity);
                    // The components are x ∈ {1, 2} and y ∈ {2, 3}. Doubled, each coin gets an
                    // impulse between (2, 4) and (4, 6), always up and to the right.
                    Vector2 dir = new Vector2(Random.Range(1, 3), Random.Range(2, 4));
                    goldCoin.GetComponent<Rigidbody2D>().AddForce(dir * 2, ForceMode2D.Impulse);
                    GameObject goldCoin2 = Instantiate(GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin, transform.position, Quaternion.identity);
                    Vector2 dir2 = new Vector2(Random.Range(1, 3), Random.Range(2, 4));
                    goldCoin2.GetComponent<Rigidbody2D>().AddForce(dir2 * 2, ForceMode2D.Impulse);
                }
                if (ItemThrow == 2)
                {
                    GameObject goldCoin2 = Instantiate(GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin, transform.position, Quaternion.identity);
                    Vector2 dir2 = new Vector2(Random.Range(1, 3), Random.Range(2, 4));
                    goldCoin2.GetComponent<Rigidbody2D>().AddForce(dir2 * 2, ForceMode2D.Impulse);
                    GameObject goldCoin3 = Instantiate(GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin, transform.position, Quaternion.identity);
                    Vector2 dir3 = new Vector2(Random.Range(1, 3), Random.Range(2, 4));
                    goldCoin3.GetComponent<Rigidbody2D>().AddForce(dir3 * 2, ForceMode2D.Impulse);
                    GameObject goldCoin4 = Instantiate(GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin, transform.position, Quaternion.identity);
                    Vector2 dir4 = new Vector2(Random.Range(1, 3), Random.Range(2, 4));
                    goldCoin4.GetComponent<Rigidbody2D>().AddForce(dir4 * 2, ForceMode2D.Impulse);
                }
                if (ItemThrow == 3)
                {
                    GameObject goldCoin2 = Instantiate(GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin, transform.position, Quaternion.identity);
                    Vector2 dir2 = new Vector2(Random.Range(1, 3), Random.Range(2, 4));
                    goldCoin2.GetComponent<Rigidbody2D>().AddForce(dir2 * 2, ForceMode2D.Impulse);
                    GameObject goldCoin3 = Instantiate(GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin, transform.position, Quaternion.identity);
                    Vector2 dir3 = new Vector2(Random.Range(1, 3), Random.Range(2, 4));
                    goldCoin3.GetComponent<Rigidbody2D>().AddForce(dir3 * 2, ForceMode2D.Impulse);
                    GameObject goldCoin4 = Instantiate(GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin, transform.position, Quaternion.identity);
                    Vector2 dir4 = new Vector2(Random.Range(1, 3), Random.Range(2, 4));
                    goldCoin4.GetComponent<Rigidbody2D>().AddForce(dir4 * 2, ForceMode2D.Impulse);
                    GameObject goldCoin = Instantiate(GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin, transform.position, Quaternion.identity);
                    Vector2 dir = new Vector2(Random.Range(1, 3), Random.Range(2, 4));
                    goldCoin.GetComponent<Rigidbody2D>().AddForce(dir * 2, ForceMode2D.Impulse);
                }

                Instantiate(DeathParticles, transform.position, Quaternion.identity);
                // This stops any Dash still running before the manager is told and the object is
                // disabled.
                StopAllCoroutines();
                GameObject.Find("Kampf Manager").GetComponent<NaarwaalKampfManager>().narwaalBesiegt();
                transform.gameObject.SetActive(false);
            }
        }
    }

    public void ResetMaterialToDefault()
    {
        spriteR.material = normalMat;
        canBeDamaged = true;
    }
}
