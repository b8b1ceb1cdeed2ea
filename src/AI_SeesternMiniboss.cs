/*
 * Runs a starfish miniboss fight in three stages: a wake-up cutscene, a repeating spawn-and-spin
 * attack loop, and a death cutscene that opens the door and records the win. WakeUp freezes the
 * player, breaks the chains through KettenAbreissen and then starts Shoot. Shoot spawns urchins
 * and hands over to HerumRasen, which lets the boss bounce around for six seconds and returns it
 * to MittelPunkt, where Update starts Shoot again. Hurt lowers life only while inFight and, once
 * life reaches zero, stops the loop's coroutines and runs Die. currentForce holds the spin
 * direction and is reflected on each collision, so each new spin starts along the last reflected
 * direction.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AI_SeesternMiniboss : MonoBehaviour
{
    public int maxLife;
    /// <summary>
    /// Stays 0 until the end of WakeUp sets it from maxLife; Update copies it to the bar every
    /// frame.
    /// </summary>
    int life;
    public Rigidbody2D rb;
    public GameObject Visual;
    public bool inFight;
    /// <summary>
    /// Launch velocity for each spin phase; changeDirection reflects it off every collision normal,
    /// and it is not reset between phases.
    /// </summary>
    public Vector2 currentForce;
    public Player p;

    public ParticleSystem bubblesWhenScream;
    public ParticleSystem zZParticles;
    public ParticleSystem bubbleTrail;
    public Animator KopfAnim;

    public GameObject playerUI;
    public Animator CinematicUI;
    public Animator doorAnim;

    public GameObject hitVFX;

    public Slider healthbar;

    public SpriteRenderer[] sprites;

    public GameObject DieSplashVFX;

    public GameObject normalCam;
    public GameObject eventCam;

    public HingeJoint2D[] hinges;
    public DistanceJoint2D[] distantJoints;
    public Rigidbody2D[] rbs;
    /// <summary>
    /// Set true at the end of WakeUp, cleared for 0.5 seconds after each hit by Hurt and restored
    /// by BossAngreifbar.
    /// </summary>
    public bool canBeDamaged = false;

    public Transform[] shootPoints;

    public GameObject Seeigel;

    public Transform MittelPunkt;
    public bool moveToMiddle = false;

    public GameObject HitBox;

    /// <summary>
    /// Urchins spawned by Shoot; DestroyAllSeeIgel bursts and clears them at the start of each spin
    /// and on death.
    /// </summary>
    public List<GameObject> Seesterne;
    public SeesternKampfManager manager;
    public GameObject eventCamera;
    public GameObject BubbleExplosion;

    public CircleCollider2D DamageCollider;

    public AudioSource SpinSFX;
    public AudioSource ScreamSFX;

    /// <summary>
    /// Cutscene timing: 2 seconds before the door closes and the head opens, 0.2 seconds more
    /// before the scream and shake, 5 seconds of scream, then the chains break, and control returns
    /// 1.2 seconds later.
    /// </summary>
    public IEnumerator WakeUp()
    {
        eventCamera.SetActive(true);
        p.canMove = false;
        p.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        // Zero velocity plus kinematic holds the player in place during the cutscene; the same
        // pair is undone at the end.
        p.GetComponent<Rigidbody2D>().isKinematic = true;
        playerUI.SetActive(false);
        CinematicUI.gameObject.SetActive(true);
        yield return new WaitForSeconds(2);
        doorAnim.SetTrigger("Close");
        zZParticles.Stop();
        KopfAnim.SetTrigger("Öffnen");

        yield return new WaitForSeconds(0.2f);
        Camera.main.GetComponent<CamerFollow>().StartShake(5f,0.2f);
        bubblesWhenScream.Play();
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().SeesternMiniboss_Schrei();
        yield return new WaitForSeconds(5);

        bubblesWhenScream.Stop();
        KettenAbreissen();

        yield return new WaitForSeconds(0.2f);
        CinematicUI.SetTrigger("EndEvent");
        playerUI.SetActive(true);
        yield return new WaitForSeconds(1);
        eventCamera.SetActive(false);
        CinematicUI.gameObject.SetActive(false);
        p.canMove = true;
        p.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        p.GetComponent<Rigidbody2D>().isKinematic = false;
        // The fight state is set only here, after control returns, so Hurt and the spin rotation
        // in FixedUpdate stay off during the cutscene.
        inFight = true;
        life = maxLife;
        healthbar.maxValue = maxLife;
        healthbar.value = maxLife;
        healthbar.gameObject.SetActive(true);
        bubbleTrail.Play();
        canBeDamaged = true;
        StartCoroutine(Shoot());
        GetComponent<AudioSource>().Play();
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().SwapToActionAmbience();
    }

    /// <summary>
    /// Turning on the joints and making the chain bodies dynamic lets the chains fall apart under
    /// physics.
    /// </summary>
    public void KettenAbreissen()
    {
        foreach (HingeJoint2D hinge in hinges)
        {
            hinge.enabled = true;
        }

        foreach (DistanceJoint2D hinge in distantJoints)
        {
            hinge.enabled = true;
        }

        foreach(Rigidbody2D body in rbs)
        {
            body.isKinematic = false;
        }
    }

    /// <summary>
    /// Holds the boss still for 2 seconds before each spin phase, with a sea urchin put out at
    /// each shoot point; HerumRasen bursts them.
    /// </summary>
    public IEnumerator Shoot()
    {
            rb.velocity = Vector2.zero;
            rb.isKinematic = true;
            foreach (Transform point in shootPoints)
            {
                Seesterne.Add(Instantiate(Seeigel, point.position, Quaternion.identity));
            }
            yield return new WaitForSeconds(2);
            rb.isKinematic = false;
            // Shoot has no loop of its own; the cycle continues through HerumRasen and Update.
            StartCoroutine(HerumRasen());
    }

    public void DestroyAllSeeIgel()
    {
        if(Seesterne.Count > 0)
        {
            foreach(GameObject s in Seesterne)
            {
                Instantiate(BubbleExplosion, s.transform.position, Quaternion.Euler(-90,0,0));
                Destroy(s.gameObject);
            }
            // Clearing after destroying keeps the next call from touching destroyed objects.
            Seesterne.Clear();
        }
    }

    public IEnumerator HerumRasen()
    {
        DestroyAllSeeIgel();
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Maki_JumpIntoWater(transform.position);
        rb.isKinematic = false;
        // The velocity is set only once; after that the physics engine bounces the body, while
        // changeDirection keeps currentForce in step for the next phase.
        rb.velocity = currentForce;
        yield return new WaitForSeconds(6);
        // The collider and sprites go off for half a second to hide the jump back to MittelPunkt.
        GetComponent<CircleCollider2D>().enabled = false;
        foreach (SpriteRenderer ren in sprites)
        {
            ren.enabled = false;
        }
        Instantiate(BubbleExplosion, transform.position, Quaternion.Euler(-90, 0, 0));
        yield return new WaitForSeconds(0.5f);
        GetComponent<CircleCollider2D>().enabled = true;
        foreach (SpriteRenderer ren in sprites)
        {
            ren.enabled = true;
        }
        // Teleporting puts the boss inside the 0.5 radius that Update checks, so the next frame
        // already starts Shoot again.
        transform.position = MittelPunkt.position;
        Instantiate(BubbleExplosion, transform.position, Quaternion.Euler(-90, 0, 0));
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Maki_JumpIntoWater(transform.position);
        rb.velocity = Vector2.zero;
        // Kinematic with zero velocity keeps the boss on the spot until Shoot runs.
        moveToMiddle = true;
        rb.isKinematic = true;
    }// Update is called once per frame
    void Update()
    {
        healthbar.value = life;
        if(moveToMiddle)
        {
            if (Vector2.Distance(transform.position, MittelPunkt.position) < 0.5f)
            {
                moveToMiddle = false;
                rb.velocity = Vector2.zero;
                StartCoroutine(Shoot());
            }
        }
    }

    public void Hurt(int dmg)
    {
        if(inFight)
        {
            // Each hit turns the HitBox collider and its player-damage script off for 0.5 seconds,
            // and BossAngreifbar turns them back on.
            healthbar.GetComponentInParent<Animator>().SetTrigger("Hurt");
            canBeDamaged = false;
            HitBox.GetComponent<CircleCollider2D>().enabled = false;
            HitBox.GetComponent<SeesternDamagePlayer>().enabled = false;
            Invoke("BossAngreifbar", 0.5f);
            GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Knochen_Impact(transform.position);
            // Example: maxLife 10 and dmg 3 go 10, 7, 4, 1, then -2, and that fifth hit starts
            // Die.
            if (life > 0)
            {
                foreach (SpriteRenderer ren in sprites)
                {
                    ren.material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().hurtMat;
                }
                Invoke("ResetMaterialToDefault", 0.2f);
                Instantiate(hitVFX, transform.position, Quaternion.identity);
                life -= dmg;
            }
            
            if (life <= 0)
            {
                // StopAllCoroutines ends the running Shoot or HerumRasen, so the attack loop
                // cannot start again during the death scene.
                StopAllCoroutines();
                StartCoroutine(Die());
            }
        }
    }

    public void BossAngreifbar()
    {
        HitBox.GetComponent<CircleCollider2D>().enabled = true;
        HitBox.GetComponent<SeesternDamagePlayer>().enabled = true;
        canBeDamaged = true;
    }

    public IEnumerator Die()
    {
        // Death sequence timing: 0.2 seconds to stop the trail and end the fight, 1 second to the
        // head animation, a 5-second scream, then the splash and hidden sprites, then 2 seconds
        // before the door cutscene, and about 4 seconds more before the player can move.
        GetComponent<AudioSource>().Stop();
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().SwapTrack(null);
        DestroyAllSeeIgel();
        p.canMove = false;
        rb.velocity = Vector2.zero;
        p.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        p.GetComponent<Rigidbody2D>().isKinematic = true;
        GetComponent<CircleCollider2D>().enabled = false;
        DamageCollider.enabled = false;
        yield return new WaitForSeconds(0.2f);
        bubbleTrail.Stop();
        inFight = false;
        // inFight is false by now, so FixedUpdate no longer spins Visual and this reset stays in
        // place.
        Visual.transform.rotation = Quaternion.Euler(0, 0, 0);
        yield return new WaitForSeconds(1);
        KopfAnim.SetTrigger("WakeUp");
        healthbar.gameObject.SetActive(false);
        yield return new WaitForSeconds(0.2f);
        bubblesWhenScream.Play();
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().SeesternMiniboss_Schrei();
        Camera.main.GetComponent<CamerFollow>().StartShake(5f, 0.2f);
        yield return new WaitForSeconds(5);
        bubblesWhenScream.Stop();
        yield return new WaitForSeconds(0.5f);
        Instantiate(DieSplashVFX, transform.position, Quaternion.identity);
        Camera.main.GetComponent<CamerFollow>().StartShake(0.3f, 0.5f);
        yield return new WaitForSeconds(0.1f);
        foreach (SpriteRenderer r in sprites)
        {
            r.enabled = false;
        }
        yield return new WaitForSeconds(2);
        normalCam.SetActive(false);
        eventCam.SetActive(true);
        playerUI.SetActive(false);
        CinematicUI.gameObject.SetActive(true);
        yield return new WaitForSeconds(1);
        doorAnim.SetTrigger("Open");
        yield return new WaitForSeconds(2);
        normalCam.SetActive(true);
        eventCam.SetActive(false);
        CinematicUI.SetTrigger("EndEvent");
        playerUI.SetActive(true);
        yield return new WaitForSeconds(1);
        CinematicUI.gameObject.SetActive(false);
        p.canMove = true;
        p.GetComponent<Rigidbody2D>().isKinematic = false;
        // Marks the boss as beaten in the manager's save data before the boss object is disabled.
        manager.save.bossBesiegt = true;
        transform.gameObject.SetActive(false);
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().SwapToDefaultAudio();
    }

    public void ResetMaterialToDefault()
    {
        foreach (SpriteRenderer r in sprites)
        {
            r.material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;
        }
    }

    public void changeDirection(Collision2D coll)
    {
        // Only the first contact point is used. Example: currentForce (5, 0) hitting a wall with
        // normal (-1, 0) reflects to (-5, 0).
        Vector2 normal = coll.GetContact(0).normal;
        currentForce = Vector2.Reflect(currentForce, normal);
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        changeDirection(collision);
    }

    void FixedUpdate()
    {
        if(inFight)
        {
            // 15 degrees per physics step; with Unity's default fixed step of 0.02 seconds, that
            // is 750 degrees per second.
            Visual.transform.Rotate(0, 0, 15);
        }
    }
}
