/*
 * Runs an enemy that attacks when the Player enters its trigger, takes damage with a short hit
 * flash and a window where it can't be hurt, and on death drops coins and becomes a hidden "ghost"
 * until it is enabled again. Hurt drives the health and death path, deactivateHurtMat ends the
 * flash, and Update copies life onto the HealthBar slider each frame. turnIntoGhost and respawn
 * share isGhost and maxLife: a dead enemy has its visuals and colliders hidden, and the next
 * OnEnable calls respawn to show them again, restoring full life only if the enemy had died.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class FallSpinneAI : MonoBehaviour
{
    public GameObject HurtVFX;
    public GameObject SpinneBody;

    public SpriteRenderer[] spriteR;

    /// <summary>
    /// Current health; its Inspector value at Start becomes maxLife and the slider range.
    /// </summary>
    public float life;

    /// <summary>
    /// Set once in Start; respawn copies it back into life after a death.
    /// </summary>
    private float maxLife;
    private bool isGhost;
    public GameObject HealthBar;

    public GameObject[] allVisualParts;

    public CapsuleCollider2D bodyCollider;

    /// <summary>
    /// Cleared when an attack starts; canAttackAgain is the only shown code that sets it back to
    /// true.
    /// </summary>
    public bool canAttack = true;
    /// <summary>
    /// False during the 0.2 s after a hit the enemy survives, so any further hit in that window is
    /// ignored.
    /// </summary>
    public bool canBeDamaged = true;

    void Start()
    {
        maxLife = life;
        HealthBar.GetComponent<Slider>().maxValue = life;
        HealthBar.GetComponent<Slider>().value = life;
    }

    private void OnEnable()
    {
        // Unity calls OnEnable before Start on the first activation, while maxLife is still 0;
        // isGhost is false then, so respawn leaves life untouched and only shows the visuals and
        // colliders.
        respawn();
    }

    public void Hurt(int Dmg)
    {
        if (canBeDamaged)
        {
            GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Bat_Hit(transform.position);

            foreach (SpriteRenderer s in spriteR)
            {
                s.material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().hurtMat;
            }
            // Restores the normal material and allows damage again after 0.2 s; the killing branch
            // also reaches this call, so the material is reset even on a dead enemy.
            Invoke("deactivateHurtMat", 0.2f);
            Instantiate(HurtVFX, SpinneBody.transform.position, Quaternion.identity);

            // A hit that would take life to 0 or below kills.
            if (life > Dmg)
            {
                // The bar stays hidden until the first hit the enemy survives, and turnIntoGhost
                // hides it again.
                if (!HealthBar.activeInHierarchy)
                {
                    HealthBar.SetActive(true);
                }

                // Example: life 10 and Dmg 3 leave 7, while life 3 and Dmg 3 go to the death
                // branch instead.
                life -= Dmg;
                canBeDamaged = false;
            }
            else
            {
                // The int overload excludes the upper bound, so rand is 1, 2 or 3, dropping 2, 3
                // or 4 coins respectively.
                int rand = UnityEngine.Random.Range(1, 4);

                if (rand == 1)
                {
                    GameObject coin = Instantiate(GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin, SpinneBody.transform.position, Quaternion.identity);
                    // Each coin gets its own random direction: x is 1 or 2 and y is 2 or 3, so
                    // after doubling the impulse is 2 or 4 to the right and 4 or 6 up.
                    Vector2 dir = new Vector2(UnityEngine.Random.Range(1, 3), UnityEngine.Random.Range(2, 4));
                    coin.GetComponent<Rigidbody2D>().AddForce(dir * 2, ForceMode2D.Impulse);

                    GameObject coin1 = Instantiate(GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin, SpinneBody.transform.position, Quaternion.identity);
                    Vector2 dir1 = new Vector2(UnityEngine.Random.Range(1, 3), UnityEngine.Random.Range(2, 4));
                    coin1.GetComponent<Rigidbody2D>().AddForce(dir1 * 2, ForceMode2D.Impulse);
                }
                if (rand == 2)
                {
                    GameObject coin2 = Instantiate(GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin, SpinneBody.transform.position, Quaternion.identity);
                    Vector2 dir2 = new Vector2(UnityEngine.Random.Range(1, 3), UnityEngine.Random.Range(2, 4));
                    coin2.GetComponent<Rigidbody2D>().AddForce(dir2 * 2, ForceMode2D.Impulse);

                    GameObject coin3 = Instantiate(GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin, SpinneBody.transform.position, Quaternion.identity);
                    Vector2 dir3 = new Vector2(UnityEngine.Random.Range(1, 3), UnityEngine.Random.Range(2, 4));
                    coin3.GetComponent<Rigidbody2D>().AddForce(dir3 * 2, ForceMode2D.Impulse);

                    GameObject coin4 = Instantiate(GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin, SpinneBody.transform.position, Quaternion.identity);
                    Vector2 dir4 = new Vector2(UnityEngine.Random.Range(1, 3), UnityEngine.Random.Range(2, 4));
                    coin4.GetComponent<Rigidbody2D>().AddForce(dir4 * 2, ForceMode2D.Impulse);
                }
                if (rand == 3)
                {
                    GameObject coin5 = Instantiate(GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin, SpinneBody.transform.position, Quaternion.identity);
                    Vector2 dir5 = new Vector2(UnityEngine.Random.Range(1, 3), UnityEngine.Random.Range(2, 4));
                    coin5.GetComponent<Rigidbody2D>().AddForce(dir5 * 2, ForceMode2D.Impulse);

                    GameObject coin6 = Instantiate(GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin, SpinneBody.transform.position, Quaternion.identity);
                    Vector2 dir6 = new Vector2(UnityEngine.Random.Range(1, 3), UnityEngine.Random.Range(2, 4));
                    coin6.GetComponent<Rigidbody2D>().AddForce(dir6 * 2, ForceMode2D.Impulse);

                    GameObject coin7 = Instantiate(GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin, SpinneBody.transform.position, Quaternion.identity);
                    Vector2 dir7 = new Vector2(UnityEngine.Random.Range(1, 3), UnityEngine.Random.Range(2, 4));
                    coin7.GetComponent<Rigidbody2D>().AddForce(dir7 * 2, ForceMode2D.Impulse);

                    GameObject coin8 = Instantiate(GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin, SpinneBody.transform.position, Quaternion.identity);
                    Vector2 dir8 = new Vector2(UnityEngine.Random.Range(1, 3), UnityEngine.Random.Range(2, 4));
                    coin8.GetComponent<Rigidbody2D>().AddForce(dir8 * 2, ForceMode2D.Impulse);
                }

                // Death effects run after the coins: the achievement call, the death sound, then
                // hiding the enemy.
                FindObjectOfType<AchievementManager>().ACH_Reaper();
                GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Bat_Die(transform.position);
                turnIntoGhost();
                
            }
        }

    }

    /// <summary>
    /// Called by name from Hurt through Invoke, so renaming it breaks that string.
    /// </summary>
    public void deactivateHurtMat()
    {
        foreach (SpriteRenderer s in spriteR)
        {
            s.material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;
        }
        canBeDamaged = true;
    }

    public void Update()
    {
        // Copies life to the slider every frame, so any change to life, including the reset in
        // respawn, shows without further calls.
        HealthBar.GetComponent<Slider>().value = life;
    }

    /// <summary>
    /// Marks the enemy dead and hides its visuals, both colliders and the health bar, while the
    /// GameObject itself stays active.
    /// </summary>
    public void turnIntoGhost()
    {
        isGhost = true;
        foreach(GameObject g in allVisualParts)
        {
            g.SetActive(false);
        }
        bodyCollider.enabled = false;
        GetComponent<BoxCollider2D>().enabled = false;
        HealthBar.SetActive(false);
    }

    /// <summary>
    /// Life is restored only after a death, so an enemy disabled while wounded comes back with the
    /// same life; visuals and colliders are turned on in every case.
    /// </summary>
    public void respawn()
    {
        if (isGhost)
        {
            life = maxLife;
            isGhost = false;
        }
        foreach (GameObject g in allVisualParts)
        {
            g.SetActive(true);
        }
        bodyCollider.enabled = true;
        GetComponent<BoxCollider2D>().enabled = true;
    }

    public void canAttackAgain()
    {
        canAttack = true;
    }

    private void OnTriggerEnter2D(Collider2D collision) //Hitbox für Angriff
    {
        if (collision.gameObject.CompareTag("Player") && canAttack)
        {
            // Cleared before firing the trigger so that further Player entries during the attack
            // do not start it again.
            canAttack = false;
            GetComponent<Animator>().SetTrigger("Attacke");
        }
    }

}
