/*
 * Runs a jungle boss fight as a loop of coroutines, where each attack coroutine starts the next
 * one when it finishes. Snapping rounds track the player's x and then bite, and flight rounds rise
 * into the trees and release the two side attackers. The coroutines only set movement flags, which
 * FixedUpdate turns into motion, while Update ends vertical moves at their target heights and
 * copies life into the health bar. Hurt subtracts life and flashes a hurt material. At the phase-2
 * threshold it stops every coroutine and runs a roar cutscene, and at zero it hands control to the
 * manager's death sequence.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DschungelBoss : MonoBehaviour
{
    public Animator KopfAnimator;
    public Animator AnimObererKopfPart;
    public bool canBeDamaged;
    public int maxLife;
    /// <summary>
    /// Set from maxLife in Start and copied into healthBar every Update; nothing here clamps it at
    /// zero.
    /// </summary>
    [HideInInspector] public int life;
    public Slider healthBar;
    /// <summary>
    /// Hurt compares with &lt;=, so with maxLife 100 and this at 50, a hit taking life from 55 to
    /// 48 starts phase 2.
    /// </summary>
    public int lifeLeftForPhase2;
    public SpriteRenderer[] partsToHighlightOnHit;

    Player p;
    /// <summary>
    /// These four flags are set and cleared by the coroutines and the height checks, and
    /// FixedUpdate reads them every physics step.
    /// </summary>
    bool followPlayersXposition;
    bool moveUpToHideInTrees;
    bool moveUpWennAnHolzPlattform;
    bool chargeDownOnHolzPlattform;

    public Transform positionTop;
    public Transform positionDown;
    public Transform positionOnSchutz;
    public Transform positionOnHolzPlatte;
    public Transform positionOnIntroStart;

    public float delayBetweenAttacks = 4f;
    /// <summary>
    /// Chooses between the phase-1 and phase-2 attack variants; in the shown code only
    /// afterWutanfallAnimation in the animation helper sets it to 2.
    /// </summary>
    public int phase = 1;
    public GameObject SeitlicherBossRechts;
    public GameObject SeitlicherBossLinks;
    public ParticleSystem BlattFallVFX;
    public GameObject HolzPlattform;
    Animator BossAnimator;
    public ParticleSystem StunVFX;
    public Transform HolzPlatformDefPos;
    /// <summary>
    /// Disabled on the roar and on death, apart from colliders, which activateColliders and
    /// deactivateColliders toggle.
    /// </summary>
    public Collider2D[] bossColliders;
    public GameObject[] RankenOben;
    public GameObject WhiteScreen;
    public Transform PlayerPosWhenBossEvent;
    public Collider2D[] colliders;

    public AudioSource ShortRoarSFX;
    public AudioSource LongRoarSFX;



    void Start()
    {
        transform.position = positionOnIntroStart.position;
        // The first child's Animator; the attack coroutines fetch this same component again
        // through GetChild(0).
        BossAnimator = transform.GetChild(0).GetComponent<Animator>();
        // Needs an object tagged Player that carries a Player component, or Start throws.
        p = GameObject.FindWithTag("Player").GetComponent<Player>();
        life = maxLife;
        // maxValue is set before value because the Slider clamps value to its current range.
        healthBar.maxValue = life;
        healthBar.value = life;
    }

    /// <summary>
    /// Phase-1 bite cycle, run twice: 2 s tracking the player's x, 0.5 s still, bite, then 1 s
    /// pause, about 7 s in all.
    /// </summary>
    public IEnumerator SpielerFolgenUndSchnappen()
    {
        // Only the height moves, to positionOnSchutz; x stays where the boss is.
        transform.position = new Vector2(transform.position.x, positionOnSchutz.transform.position.y);

        followPlayersXposition = true;
        yield return new WaitForSeconds(2f);
        followPlayersXposition = false;
        // Zeroing velocity keeps the boss still through the 0.5 s wind-up, since tracking moves
        // the transform directly.
        GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        yield return new WaitForSeconds(0.5f);
        transform.GetChild(0).GetComponent<Animator>().SetTrigger("Schnappen");
        KopfAnimator.SetTrigger("Schnappen");
        yield return new WaitForSeconds(1);
        followPlayersXposition = true;
        yield return new WaitForSeconds(2f);
        followPlayersXposition = false;
        GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        yield return new WaitForSeconds(0.5f);
        transform.GetChild(0).GetComponent<Animator>().SetTrigger("Schnappen");
        KopfAnimator.SetTrigger("Schnappen");
        yield return new WaitForSeconds(1);

        // If phase is neither 1 nor 2, no next coroutine starts and the attack loop ends here.
        if (phase == 1)
        {
            StartCoroutine(BossFliegtDurchScreen());
        }

        if (phase == 2)
        {
            StartCoroutine(BossFliegtDurchScreenPhase2());
        }
    }

    /// <summary>
    /// Phase-2 bite cycle: four rounds of 0.5 s tracking, 0.2 s still, bite and 1 s pause, about
    /// 6.8 s in all.
    /// </summary>
    public IEnumerator SpielerFolgenUndSchnappenPhase2()
    {
        transform.position = new Vector2(transform.position.x, positionOnSchutz.transform.position.y);

        followPlayersXposition = true;
        yield return new WaitForSeconds(0.5f);
        followPlayersXposition = false;
        GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        yield return new WaitForSeconds(0.2f);
        transform.GetChild(0).GetComponent<Animator>().SetTrigger("Schnappen");
        KopfAnimator.SetTrigger("Schnappen");
        yield return new WaitForSeconds(1);
        followPlayersXposition = true;
        yield return new WaitForSeconds(0.5f);
        followPlayersXposition = false;
        GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        yield return new WaitForSeconds(0.2f);
        transform.GetChild(0).GetComponent<Animator>().SetTrigger("Schnappen");
        KopfAnimator.SetTrigger("Schnappen");
        yield return new WaitForSeconds(1);
        followPlayersXposition = true;
        yield return new WaitForSeconds(0.5f);
        followPlayersXposition = false;
        GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        yield return new WaitForSeconds(0.2f);
        transform.GetChild(0).GetComponent<Animator>().SetTrigger("Schnappen");
        KopfAnimator.SetTrigger("Schnappen");
        yield return new WaitForSeconds(1);
        followPlayersXposition = true;
        yield return new WaitForSeconds(0.5f);
        followPlayersXposition = false;
        GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        yield return new WaitForSeconds(0.2f);
        transform.GetChild(0).GetComponent<Animator>().SetTrigger("Schnappen");
        KopfAnimator.SetTrigger("Schnappen");
        yield return new WaitForSeconds(1);


        if (phase == 1)
        {
            StartCoroutine(BossFliegtDurchScreen());
        }

        if (phase == 2)
        {
            StartCoroutine(BossFliegtDurchScreenPhase2());
        }
    }

    /// <summary>
    /// Rises at 8 units/s for 2.5 s, about 20 units, so the boss leaves the screen before the side
    /// attackers come in.
    /// </summary>
    public IEnumerator BossFliegtDurchScreen()
    {
        transform.position = new Vector2(transform.position.x, positionTop.transform.position.y);

        moveUpToHideInTrees = true;
        yield return new WaitForSeconds(0.5f);
        // The leaf effect moves to the boss's x and keeps its own height.
        BlattFallVFX.gameObject.transform.position = new Vector2(transform.position.x, BlattFallVFX.gameObject.transform.position.y);
        BlattFallVFX.Play();

        yield return new WaitForSeconds(2f);

        if (phase == 1)
        {
            // Side attackers move at 6 in phase 1 and 9 in phase 2.
            SeitlicherBossRechts.GetComponent<BossDerSeitlichKommt>().moveSpeed = 6f;
            SeitlicherBossLinks.GetComponent<BossDerSeitlichKommt>().moveSpeed = 6f;
        }
        if (phase == 2)
        {
            SeitlicherBossRechts.GetComponent<BossDerSeitlichKommt>().moveSpeed = 9f;
            SeitlicherBossLinks.GetComponent<BossDerSeitlichKommt>().moveSpeed = 9f;
        }

        moveUpToHideInTrees = false;
        GetComponent<Rigidbody2D>().velocity = Vector2.zero;

        // Right side first and left 5 s later; after another 5 s the boss teleports down and the
        // bite cycle begins.
        SeitlicherBossRechts.SetActive(true);
        yield return new WaitForSeconds(5f);
        SeitlicherBossLinks.SetActive(true);
        yield return new WaitForSeconds(5f);
        transform.position = new Vector2(transform.position.x, positionOnSchutz.transform.position.y);

        StartCoroutine(SpielerFolgenUndSchnappen());
    }

    public IEnumerator BossFliegtDurchScreenPhase2()
    {
        // Faster flight than phase 1: 2 s of rising, speed 10 and 3 s gaps between the side
        // attackers.
        transform.position = new Vector2(transform.position.x, positionTop.transform.position.y);

        moveUpToHideInTrees = true;
        yield return new WaitForSeconds(0.5f);
        BlattFallVFX.gameObject.transform.position = new Vector2(transform.position.x, BlattFallVFX.gameObject.transform.position.y);
        BlattFallVFX.Play();

        yield return new WaitForSeconds(1.5f);

        SeitlicherBossRechts.GetComponent<BossDerSeitlichKommt>().moveSpeed = 10f;
        SeitlicherBossLinks.GetComponent<BossDerSeitlichKommt>().moveSpeed = 10f;

        moveUpToHideInTrees = false;
        GetComponent<Rigidbody2D>().velocity = Vector2.zero;

        SeitlicherBossRechts.SetActive(true);
        yield return new WaitForSeconds(3f);
        SeitlicherBossLinks.SetActive(true);
        yield return new WaitForSeconds(3f);
        // Switching both off and on again enables each one afresh for a second right-then-left
        // pass.
        SeitlicherBossLinks.SetActive(false);
        SeitlicherBossRechts.SetActive(false);

        SeitlicherBossRechts.SetActive(true);
        yield return new WaitForSeconds(3f);
        SeitlicherBossLinks.SetActive(true);
        yield return new WaitForSeconds(3f);
        transform.position = new Vector2(transform.position.x, positionOnSchutz.transform.position.y);

        StartCoroutine(SpielerFolgenUndSchnappenPhase2());
    }

    void FixedUpdate()
    {
        if (followPlayersXposition)
        {
            // Closes 12.5% of the x gap each physics step: a gap of 8 becomes 7, then about 6.1,
            // and after 10 steps about 2.1.
            transform.position = Vector2.Lerp(transform.position, new Vector2(p.transform.position.x, transform.position.y), 0.125f);
        }

        if (moveUpToHideInTrees)
        {
            // Velocity is reassigned every step, so gravity or contacts cannot slow the rise.
            GetComponent<Rigidbody2D>().velocity = Vector2.up * 8f;
        }

        if (chargeDownOnHolzPlattform)
        {
            GetComponent<Rigidbody2D>().velocity = Vector2.down * 20f;
        }

        if (moveUpWennAnHolzPlattform)
        {
            GetComponent<Rigidbody2D>().velocity = Vector2.up * 8f;
        }
        // The target shares the boss's x, so the distance is purely vertical; the rise stops
        // within 0.1 of positionOnSchutz.
        if (moveUpWennAnHolzPlattform && Vector2.Distance(transform.position, new Vector2(transform.position.x, positionOnSchutz.transform.position.y)) < 0.1f)
        {
            moveUpWennAnHolzPlattform = false;
            GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        }


        // A fall at 20 units/s covers about 0.4 units per 50 Hz step, so anything at or below 0.15
        // above the platform counts as arrived; a window around the platform could be stepped over.
        if (chargeDownOnHolzPlattform && transform.position.y <= positionOnHolzPlatte.transform.position.y + 0.15f)
        {
            chargeDownOnHolzPlattform = false;
            GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        }
    }


    void Update()
    {
        // The same stop checks as in FixedUpdate; whichever loop sees the condition first clears
        // the flag.
        if (moveUpWennAnHolzPlattform && Vector2.Distance(transform.position, new Vector2(transform.position.x, positionOnSchutz.transform.position.y)) < 0.1f)
        {
            moveUpWennAnHolzPlattform = false;
            GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        }

        // On landing it plays the barrel-break sound and the particle system on the object named
        // Holzsplitter; both lookups need those scene objects.
        if (chargeDownOnHolzPlattform && transform.position.y <= positionOnHolzPlatte.transform.position.y + 0.15f)
        {
            GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Holzfass_Zerbricht(transform.position);
            GameObject.Find("Holzsplitter").GetComponent<ParticleSystem>().Play();


            chargeDownOnHolzPlattform = false;
            GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        }

        // Syncing every frame means any change to life shows on the bar without extra calls.
        healthBar.value = life;
    }

    /// <summary>
    /// Toggles only colliders and leaves bossColliders untouched.
    /// </summary>
    public void activateColliders()
    {
        foreach (Collider2D c in colliders)
        {
            c.enabled = true;
        }
    }

    public void deactivateColliders()
    {
        foreach (Collider2D c in colliders)
        {
            c.enabled = false;
        }
    }


    // ----------------------       hurt -------------------------

    public void Hurt(int amount)
    {
        // While canBeDamaged is false a hit does nothing at all, with no flash and no life loss.
        if (canBeDamaged)
        {
            foreach (SpriteRenderer s in partsToHighlightOnHit)
            {
                // The hurt material comes from the object named MaterialHolder, looked up once for
                // each renderer on every hit.
                s.material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().hurtMat;
            }


            life -= amount;
            healthBar.GetComponentInParent<Animator>().SetTrigger("Hurt");

            // Called by name, so renaming SpritesTurnDefaultAfterHitHighlight breaks the restore
            // without any compile error.
            Invoke("SpritesTurnDefaultAfterHitHighlight", 0.1f);

            // Both branches can fire on one hit: with threshold 50, life 60 and amount 70, life
            // becomes -10, the roar starts, and the death branch's StopAllCoroutines then halts
            // it.
            if (life <= lifeLeftForPhase2 && phase == 1)
            {
                // Breaks the running attack chain, because each attack coroutine starts its
                // successor.
                StopAllCoroutines();
                StartCoroutine(BossGebrüllFürZweitePhase());
                deactivateColliders();
            }

            if (life <= 0)
            {
                FindObjectOfType<SoundManager>().SwapTrack(null);

                StopAllCoroutines();

                foreach (Collider2D c in bossColliders)
                    c.enabled = false;
                deactivateColliders();

                // The death sequence runs on the manager, so this component's StopAllCoroutines
                // cannot end it.
                FindObjectOfType<DschungelBossManager>().StartCoroutine(FindObjectOfType<DschungelBossManager>().BossDeathSequenz());
            }
        }
    }

    public void nachDemZweitePhaseGebrüll()
    {
        activateColliders();
    }

    /// <summary>
    /// Freezes the player by stopping input, zeroing velocity and making the body kinematic;
    /// StartOverWithAttacksAfterWutanfall undoes the input lock and the kinematic setting.
    /// </summary>
    public IEnumerator BossGebrüllFürZweitePhase()
    {
        p.canMove = false;
        p.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        p.GetComponent<Rigidbody2D>().isKinematic = true;

        SeitlicherBossLinks.SetActive(false);
        SeitlicherBossRechts.SetActive(false);

        foreach (Collider2D c in bossColliders)
        {
            c.enabled = false;
        }


        // Turning it off first re-enables the white screen even when it is already active.
        WhiteScreen.SetActive(false);
        WhiteScreen.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        // The teleports happen 0.5 s after the white screen appears.
        transform.position = positionTop.transform.position;

        p.transform.position = PlayerPosWhenBossEvent.transform.position;
        p.GetComponent<Movement>().TurnIntoDemonForm();
        p.GetComponent<Movement>().turnLeft();

        yield return new WaitForSeconds(0.5f);
        LongRoarSFX.Play();
        KopfAnimator.SetTrigger("MaulAuf");
        // Nothing here sets phase 2 or restarts attacks; afterWutanfallAnimation in the animation
        // helper does both.
        BossAnimator.SetTrigger("Wutanfall");
    }


    /// <summary>
    /// Runs through Invoke 0.1 s after each hit and puts back the normal material from
    /// MaterialHolder.
    /// </summary>
    public void SpritesTurnDefaultAfterHitHighlight()
    {
        foreach (SpriteRenderer s in partsToHighlightOnHit)
        {
            s.material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;
        }
    }


}
