/*
 * Runs a two-phase boss fight. Hurt lowers life, and Update picks the next attack from a four-step
 * cycle whenever the animator idles. The attack methods spawn spikes, fireballs and ground
 * impulses whose count and speed depend on Aggression. Many public methods only set flags, play
 * effects or set animator triggers, so the fight's pacing comes from animator states and Invoke
 * delays. The flags started, dead, stunned, roaring and nextMove gate each other: Update moves
 * only when started and not dead, stunned or roaring, and takes one move per nextMove. Positions
 * change on Parent rather than on this object, and Parent's x scale of -1 or 1 is the facing that
 * fireballs read.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BossAI : MonoBehaviour
{
    //Komponente


    public CapsuleCollider2D Coll;
    public Rigidbody2D rb;
    public Animator anim;

    //Spikes
    public GameObject Spikes;

    //Movement Vars
    public bool moveToPlayer;
    public GameObject Player;
    /// <summary>
    /// Target for the horizontal glide in Update. JumpOnPlayer and GetPlayerPos set it, keeping y
    /// at Parent's height.
    /// </summary>
    Vector2 pPos;
    /// <summary>
    /// Position in the attack cycle that Update walks: 0 is Jump, 1 spikes, 2 JumpOnPlayer, 3 Fire,
    /// and then it goes back to 0.
    /// </summary>
    public int MoveIndex = 0;
    public float timeBetweenSpike;
    public float timeBetweenSpike2;
    public float timeBetweenSpike3;

    //Camera
    public GameObject Impulse; //Ist ein Prefab

    //UI
    public Slider HealthBar;

    //Boss Objkete
    public GameObject Parent;

    //roar
    public ParticleSystem RoarVFX;

    //Bodyparts
    public SpriteRenderer BodyParts;
    /// <summary>
    /// Lets Update start one move. It is cleared when a move starts or the boss is stunned, and
    /// restored by nextMoveTrue.
    /// </summary>
    public bool nextMove = true;

    //aura
    public ParticleSystem AuraVFX;
    public GameObject AuraLight;

    //feuerball
    public ParticleSystem Fire;
    public GameObject FireLight;
    public GameObject FeuerballForwardObj;
    public GameObject FeuerballUntenObj;
    public GameObject FeuerBallObenObj;
    public GameObject Feuerball;

    //death 
    public bool dead;
    public ParticleSystem DeathSchreiVFX;
    public GameObject WhiteScreen;
    public GameObject Corpse;
    //rechte Ecke
    public GameObject RechteEcke;

    //linke Ecke
    public GameObject LinkeEcke;

    //In Stun sein
    public GameObject StunPart;
    public ParticleSystem StunEffect;
    public bool stunned;
    /// <summary>
    /// Hits taken while stunned. Update ends the stun once this reaches 3, and StunDeactive resets
    /// it to 0.
    /// </summary>
    public int HitCounter;

    //Werte 
    public int life = 50;
    /// <summary>
    /// Fight phase, 1 or 2. Hurt moves it to 2 once life falls to 25 or below, and the attack and
    /// timing methods branch on it.
    /// </summary>
    public int Aggression = 1;

    //HitBools
    public bool hittable = true;
    /// <summary>
    /// Gates contact damage in OnCollisionEnter2D and is off while stunned.
    /// </summary>
    public bool canAttack = true;

    //Damage
    public SpriteRenderer[] sprites;
    /// <summary>
    /// DamageSprites and NormalSprites are matched to sprites by index, so each must be at least as
    /// long as sprites.
    /// </summary>
    public Sprite[] DamageSprites;
    public Sprite[] NormalSprites;

    public bool roaring;
    public GameObject HitVFX;

    public bool Stufe2Erreicht;

    public ParticleSystem DustFromBossParticles;
    /// <summary>
    /// Stays false until StartActive runs, 5 s after StartAnimation. Until then Hurt and Update's
    /// move logic do nothing.
    /// </summary>
    public bool started;

    public MiniBossManager Manager;

    public Vector2 CorpsePos;

    public AudioSource ScreamSFX;

    void Start()
    {
        // Forces 50 over any inspector value, and the bar's range is taken from it.
        life = 50;
        AuraLight.SetActive(false);
        HealthBar.maxValue = life;
        HealthBar.value = life;
    }

    public void DeactivateCollider()
    {
        GetComponent<CapsuleCollider2D>().enabled = false;
    }

    public void ReplaceObjectByCorpse()
    {
        Manager.ReplaceObjectByCorpse();
    }

    public void Hurt(int Damage)
    {
        if (!dead && hittable && started == true)
        {
            // GetComponentInParent searches the bar's own object first, then its parents, for the
            // animator that plays Hurt.
            HealthBar.gameObject.GetComponentInParent<Animator>().SetTrigger("Hurt");
            life -= Damage;
            ShowDamagedSprites();
            Instantiate(HitVFX, transform.position, Quaternion.Euler(new Vector3(-90, 0, 0)));
            

            // A hit that leaves exactly 1 life counts as death: life 3 with damage 2 reaches 1 and
            // takes the else branch.
            if (life > 1)
            {
                // Runs once, because Aggression becomes 2. Roar calls StunDeactive, which clears
                // stunned, so the hit that starts phase two never adds to HitCounter.
                if (life <= 25 && Aggression == 1)
                {
                    hittable = false;
                    RoarBoolOn();
                    Roar();
                    Aggression = 2;
                }

                if (stunned == true)
                {
                    HitCounter++;
                }
            }
            else if (life <= 1)
            {
                // dead blocks further hits and Update's moves. The nextMove that StunDeactive
                // schedules therefore has no effect.
                dead = true;
                anim.SetTrigger("Death");
                StunDeactive();
                DeactivateCollider();


                // Death also starts the manager's cinematic animator.
                Manager.CinematicAnim.SetTrigger("StartEvent");
            }
        }
    }

    public void ShowDamagedSprites()
    {
        // Swaps sprites index by index. A 0.1 s Invoke puts the normal sprites back, and Stun
        // depends on that window.
        for (int i = 0; i < sprites.Length; i++)
        {
            sprites[i].sprite = DamageSprites[i];
        }
        Invoke("ShowNormalSprites", 0.1f);
    }

    public void ShowNormalSprites()
    {
        for (int i = 0; i < sprites.Length; i++)
        {
            sprites[i].sprite = NormalSprites[i];
        }
    }

    public void Land()
    {
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().StoneBreak(transform.position);
    }

    public void FeuerSpeien()
    {
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().MiniBoss_FeuerSpeien(transform.position);

    }

    public void LuftHolen()
    {
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().MiniBoss_LuftHolen(transform.position);
    }

    public void PlayDeathSchreiPart()
    {
        DeathSchreiVFX.Play();
        ScreamSFX.Play();
    }

    public void StopDeathSchreiPart()
    {
        DeathSchreiVFX.Stop();
    }

    public void ActivateGrabParticles()
    {
        // Moves only the dust's x under Parent; its height stays.
        DustFromBossParticles.gameObject.transform.position = new Vector2(Parent.transform.position.x, DustFromBossParticles.transform.position.y);
        DustFromBossParticles.Play();
    }

    public void StunActive()
    {
        nextMove = false;
        // Clears nextMove and canAttack, so Update takes no moves and contact deals no damage
        // until StunDeactive.
        Camera.main.GetComponent<CamerFollow>().StartShake(0.2f, 0.2f);
        stunned = true;
        StunEffect.Play();
        Instantiate(StunPart, transform.position, Quaternion.Euler(new Vector3(-90, 0, 0)));
        canAttack = false;
    }

    public void StunDeactive()
    {
        // Hurt calls this on death and Roar calls it too. It ends with NextMove, which restores
        // nextMove after a delay.
        stunned = false;
        StunEffect.Stop();
        HitCounter = 0;
        canAttack = true;
        NextMove();
    }

    public void GoInEcke()
    {
        // Integer Random.Range excludes the upper bound, so i is 1 or 2 and each corner has equal
        // odds.
        int i = Random.Range(1, 3);

        if (i == 1)
        {
            // Only x changes, so Parent keeps its height. The sign of the x scale records facing,
            // which ShootFireBall reads.
            Parent.transform.position = new Vector2(RechteEcke.transform.position.x, Parent.transform.position.y);
            Parent.transform.localScale = new Vector2(-1, 1);
        }
        if (i == 2)
        {
            Parent.transform.position = new Vector2(LinkeEcke.transform.position.x, Parent.transform.position.y);
            Parent.transform.localScale = new Vector2(1, 1);
        }

        anim.SetTrigger("Fire");
    }

    public void WhiteScreenOn()
    {
        WhiteScreen.SetActive(true);
        // The overlay shows for 1.5 s.
        Invoke("WhiteScreenOff", 1.5f);
    }

    public void WhiteScreenOff()
    {
        WhiteScreen.SetActive(false);
    }

    public void ShootFireBall()
    {
        // Uses the aim point's +right when Parent's x scale is exactly -1, and -right otherwise.
        // This class only ever sets that scale to -1 or 1.
        if (Aggression == 1)
        {
            GameObject fireObj = Instantiate(Feuerball, FeuerballForwardObj.transform.position, Quaternion.identity);
            if (Parent.transform.localScale.x == -1)
            {

                fireObj.GetComponent<Feuerball>().dir = FeuerballForwardObj.transform.right;

            }
            else
            {
                fireObj.GetComponent<Feuerball>().dir = -FeuerballForwardObj.transform.right;
            }

        }

        // Phase two fires three balls from the forward point, aimed along the right axes of the
        // forward, upper and lower points.
        if (Aggression == 2)
        {
            GameObject fireObj = Instantiate(Feuerball, FeuerballForwardObj.transform.position, Quaternion.identity);
            if (Parent.transform.localScale.x == -1)
            {

                fireObj.GetComponent<Feuerball>().dir = FeuerballForwardObj.transform.right;

            }
            else
            {
                fireObj.GetComponent<Feuerball>().dir = -FeuerballForwardObj.transform.right;
            }

            GameObject fireobj1 = Instantiate(Feuerball, FeuerballForwardObj.transform.position, Quaternion.identity);
            if (Parent.transform.localScale.x == -1)
            {

                fireobj1.GetComponent<Feuerball>().dir = FeuerBallObenObj.transform.right;
            }
            else
            {
                fireobj1.GetComponent<Feuerball>().dir = -FeuerBallObenObj.transform.right;
            }

            GameObject fireobj2 = Instantiate(Feuerball, FeuerballForwardObj.transform.position, Quaternion.identity);
            if (Parent.transform.localScale.x == -1)
            {
                fireobj2.GetComponent<Feuerball>().dir = FeuerballUntenObj.transform.right;
            }
            else
            {
                fireobj2.GetComponent<Feuerball>().dir = -FeuerballUntenObj.transform.right;
            }
            }

    }
    // Update is called once per frame
    void Update()
    {
        //Gezeigtes Leben gleich dem gezählten
        HealthBar.value = life;

        // A third hit during a stun wakes the boss. hittable is restored before StunDeactive
        // clears the counter and schedules the next move.
        if (HitCounter >= 3 && stunned == true)
        {
            hittable = true;
            StunDeactive();
            anim.SetTrigger("WakeUp");
        }

        // Moves start only when animator layer 0 is in IdleBoss and nextMove is set, and clearing
        // nextMove keeps each idle to one move. Both phases run the same cycle; the called methods
        // and NextMove's delay differ by Aggression.
        if (dead == false && stunned == false && roaring == false)
        {

            if (Aggression == 1 && stunned == false && roaring == false && started == true)
            {
                if (nextMove == true)
                {
                    if (anim.GetCurrentAnimatorStateInfo(0).IsName("IdleBoss") && stunned == false && roaring == false && started == true)
                    {

                        if (MoveIndex == 0 && stunned == false && roaring == false && started == true)
                        {
                            
                            hittable = true;
                            nextMove = false;
                            Jump();

                            MoveIndex++;
                        }

                        else if (MoveIndex == 1 && stunned == false && roaring == false && started == true)
                        {
                            hittable = true;
                            nextMove = false;
                            spawnSpikes();

                            MoveIndex++;
                        }

                        else if (MoveIndex == 2 && stunned == false && roaring == false && started == true)
                        {
                            hittable = true;
                            nextMove = false;
                            JumpOnPlayer();

                            MoveIndex++;
                        }

                        else if (MoveIndex == 3 && stunned == false && roaring == false && started == true)
                        {
                            hittable = true;
                            nextMove = false;
                            anim.SetTrigger("Fire");

                            MoveIndex = 0;
                        }

                    }
                }
            }

            if (Aggression == 2 && stunned == false && roaring == false && started == true)
            {
                if (nextMove == true)
                {
                    if (anim.GetCurrentAnimatorStateInfo(0).IsName("IdleBoss") && stunned == false && roaring == false && started == true)
                    {

                        if (MoveIndex == 0 && stunned == false && roaring == false && started == true)
                        {
                            hittable = true;
                            nextMove = false;

                            Jump();

                            MoveIndex++;
                        }

                        else if (MoveIndex == 1 && stunned == false && roaring == false && started == true)
                        {
                            hittable = true;
                            nextMove = false;
                            spawnSpikes();

                            MoveIndex++;
                        }

                        else if (MoveIndex == 2 && stunned == false && roaring == false && started == true)
                        {
                            hittable = true;
                            nextMove = false;
                            JumpOnPlayer();

                            MoveIndex++;
                        }

                        else if (MoveIndex == 3 && stunned == false && roaring == false && started == true)
                        {
                            hittable = true;
                            nextMove = false;
                            anim.SetTrigger("Fire");

                            MoveIndex = 0;
                        }

                    }
                }
            }


            if (moveToPlayer == true && stunned == false && roaring == false && started == true)
            {
                // Glides Parent 2.5% of the remaining gap each frame, so 10 units to go becomes
                // 9.75. It slows near pPos, and its pace follows the frame rate.
                Parent.transform.position = Vector2.Lerp(Parent.transform.position, pPos, 0.025f);
            }
        }
    }

    public void DeactivateRoarPart()
    {
        RoarVFX.Stop();
    }

    public void Stun()
    {

        // Triggers only while the first renderer isn't showing its normal sprite, as during the
        // 0.1 s flash after Hurt. StunActive sets the stun state itself.
        if (stunned == false && hittable == true && sprites[0].sprite != NormalSprites[0])
        {
            anim.SetTrigger("Stun");
        }
    }

    public void ActRoarPart()
    {
        ScreamSFX.Play();
        RoarVFX.Play();
        Camera.main.GetComponent<CamerFollow>().StartShake(2, 0.1f);
    }

    public void RoarParticlesAtStart()
    {
        ScreamSFX.Play();
        RoarVFX.Play();
        Camera.main.GetComponent<CamerFollow>().StartShake(3, 0.1f);
    }

    public void RoarBoolOn()
    {
        // Also disables the collider so nothing hits the boss during the roar. RoarBoolOff
        // reverses all three settings.
        roaring = true;
        hittable = false;
        GetComponent<CapsuleCollider2D>().enabled = false;
    }

    public void RoarBoolOff()
    {
        roaring = false;
        hittable = true;
        Stufe2Erreicht = true;
        GetComponent<CapsuleCollider2D>().enabled = true;
    }

    public void spawnSpikes()
    {
        // Turns Parent toward the player; with equal x the scale is left as it is.
        if (Parent.transform.position.x > Player.transform.position.x)
        {
            Parent.transform.localScale = new Vector2(-1, 1);
        }
        else if (Parent.transform.position.x < Player.transform.position.x)
        {
            Parent.transform.localScale = new Vector2(1, 1);
        }
        anim.SetTrigger("Throw");
    }

    public void StartAnimation()
    {
        anim.SetTrigger("Start");
        // The player may move at 4 s, one second before the boss starts acting at 5 s.
        Invoke("StartActive", 5f);
        Invoke("UnlockPlayer", 4f);
    }
    public void UnlockPlayer()
    {
        Player.GetComponent<Player>().canMove = true;
    }
    public void StartActive()
    {
        started = true;
    }

public void ScreenShake()
    {
        Camera.main.GetComponent<CamerFollow>().StartShake(0.5f, 0.1f);
    }

    public void BossScreenShakeOn()
    {
        Camera.main.GetComponent<CamerFollow>().StartShake(4, 0.1f);
    }
    public void BossScreenShakeOff()
    {
    }

    /// <summary>
    /// Takes about 3 s. After 1 s Parent snaps to the player's x at its own height and dust plays;
    /// BossDown fires 1 s later, and the dust stops after one more second.
    /// </summary>
    public IEnumerator BossStompDown()
    {
        yield return new WaitForSeconds(1f);
        Vector2 ForBossPos = this.Player.transform.position;
        ForBossPos.y = Parent.transform.position.y;

        Parent.transform.position = ForBossPos;

        ActivateGrabParticles();

        yield return new WaitForSeconds(1f);

        anim.SetTrigger("BossDown");
        yield return new WaitForSeconds(1f);
        DustFromBossParticles.Stop();

    }

    public void SpawnSpike()
    {
        if (Aggression == 1)
        {
            // Spikes drop from a random x within a fixed span at a fixed height. Phase two spawns
            // two faster spikes, speed 8 instead of 6.
            GameObject spike = Instantiate(Spikes, new Vector2(Random.Range(147.27f, 163.09f), 41.97f), Quaternion.identity);
            spike.GetComponent<Spike>().downSpeed = 6;
        }
        if(Aggression == 2)
        {
            GameObject spike = Instantiate(Spikes, new Vector2(Random.Range(147.27f, 163.09f), 41.97f), Quaternion.identity);       
            spike.GetComponent<Spike>().downSpeed = 8;

            GameObject spike1 = Instantiate(Spikes, new Vector2(Random.Range(147.27f, 163.09f), 41.97f), Quaternion.identity);
            spike1.GetComponent<Spike>().downSpeed = 8;
        }
    }

    public void nextMoveTrue()
    {
        nextMove = true;
    }

    void OnCollisionEnter2D(Collision2D collision)
    {

        if (collision.gameObject.CompareTag("Player"))
        {
            // Deals 1 damage per collision start and is off while stunned.
            if (canAttack == true)
            {
                collision.gameObject.GetComponent<Player>().Hurt(1);

            }
        }
    }

    public void DeactivatePosChange()
    {
        moveToPlayer = false;
    }
    public void ActivatePosChange()
    {
        moveToPlayer = true;
    }

    public void Roar()
    {
        // Ends any stun first, which also resets HitCounter and schedules nextMove.
        StunDeactive();
        anim.SetTrigger("Roar");
    }

    public void InvokeRoarBack()
    {
        // RoarBack, with the aura light and particles, follows 2.2 s after this call.
        Invoke("RoarBack", 2.2f);
    }
    public void RoarBack()
    {
        anim.SetTrigger("RoarBack");
        AuraLight.SetActive(true);
        AuraVFX.Play();
    }

    public void NextMove()
    {
        // Phase one waits 0.4 s before the next move and phase two 0.1 s. Any other Aggression
        // never restores nextMove here.
        if(Aggression == 1)
        {
            Invoke("nextMoveTrue", 0.4f);
        }
        if(Aggression == 2)
        {
            Invoke("nextMoveTrue", 0.1f);
        }
    }

    //IMPULSE MOVE

    public void JumpOnPlayer()
    {
        // Captures the player's x now, at Parent's height, as the glide target. The jump follows
        // this position, not the player's later movement.
        pPos = this.Player.transform.position;
        pPos.y = Parent.transform.position.y;
        anim.SetTrigger("Jump");
    }

    public void GetPlayerPos()
    {
        pPos = this.Player.transform.position;
        pPos.y = Parent.transform.position.y;
    }

    /// <summary>
    /// Must run as a coroutine. Each pair starts at Parent's x at a fixed height and heads both
    /// ways; phase two adds a second pair 0.5 s later.
    /// </summary>
    public IEnumerator SpawnImpulses()
    {
        if (Aggression == 1)
        {
            Instantiate(Impulse, new Vector2(Parent.transform.position.x, 29.43537f), Quaternion.identity).GetComponent<ImpulseMove>().moveRight = false;         
            Instantiate(Impulse, new Vector2(Parent.transform.position.x, 29.43537f), Quaternion.identity).GetComponent<ImpulseMove>().moveRight = true;
        }
        else if(Aggression == 2)
        {
            Instantiate(Impulse, new Vector2(Parent.transform.position.x, 29.43537f), Quaternion.identity).GetComponent<ImpulseMove>().moveRight = false;
            Instantiate(Impulse, new Vector2(Parent.transform.position.x, 29.43537f), Quaternion.identity).GetComponent<ImpulseMove>().moveRight = true;

            yield return new WaitForSeconds(0.5f);

            Instantiate(Impulse, new Vector2(Parent.transform.position.x, 29.43537f), Quaternion.identity).GetComponent<ImpulseMove>().moveRight = false;
            Instantiate(Impulse, new Vector2(Parent.transform.position.x, 29.43537f), Quaternion.identity).GetComponent<ImpulseMove>().moveRight = true;

        }
    }

    public void EnemyTurnTOPlayer()
    {
        // Facing is updated only after the fight has started.
        if (started == true)
        {
            if (Parent.transform.position.x > Player.transform.position.x)
            {
                Parent.transform.localScale = new Vector2(-1, 1);
            }
            else if (Parent.transform.position.x < Player.transform.position.x)
            {
                Parent.transform.localScale = new Vector2(1, 1);
            }
        }
    }

    public void Jump()
    {
        anim.SetTrigger("JumpImpulse");
    }
}
