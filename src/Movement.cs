using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Movement : MonoBehaviour
{

    /// <summary>
    /// Roll state: 0 means no roll, 1 rolls left and 2 rolls right. Update sets it when the dash
    /// input fires, FixedUpdate moves the body while it is non-zero, and it goes back to 0 when
    /// dashTime runs out, a wall slide starts or a chain is grabbed. dashTimer only recharges while
    /// it is 0.
    /// </summary>
    [HideInInspector]public int direction;
    /// <summary>
    /// Seconds left in the current roll. FixedUpdate counts it down while direction is non-zero,
    /// and Update resets it to startDashTime when it reaches zero.
    /// </summary>
    [HideInInspector]public float dashTime;
    /// <summary>
    /// Facing code: 0 pairs with localScale.x = +xScale and 1 with -xScale. Wall-jump impulses,
    /// chain jump-offs and the knockback pushed onto Kessel and Bomb objects read it to choose the
    /// sign of their x force.
    /// </summary>
    [HideInInspector]public int turndirectionController;

    [Header("Stats")]

    public bool doubleJump;
    private float timeOfLastAttack;
    float TimerWaterEnters;
    /// <summary>
    /// Seconds spent not attached to a chain. It counts up only while onLiane is false and is reset
    /// to 0 on jump-off. Attaching requires at least TimeBetweenLianen (0.2 s), so a fresh jump-off
    /// cannot re-grab a segment during that window.
    /// </summary>
    float TimerForLianen;
    /// <summary>
    /// Grace time for jumping: refilled to GroundedRememberTime on each grounded or climbing frame
    /// and decreased by deltaTime every frame. A buffered press turns into a jump while it is above
    /// zero, so walking off a ledge still allows a jump for 0.2 s.
    /// </summary>
    float GroundedRemember;
    [HideInInspector]
    public float swimSpeed = 0;
    public float makoSharkSpeed;
    public float RiffHaiSpeed;
    public float HammerHeadSpeed;
    /// <summary>
    /// Delay in seconds passed to Invoke("enableDash") after a roll ends or is cancelled. It is
    /// separate from dashCoolDown further down, which is the threshold dashTimer must reach, and a
    /// new roll needs both canDash and a full dashTimer.
    /// </summary>
    public float dashCooldown;
    public float dashSpeed;
    /// <summary>
    /// Roll duration in seconds, copied into dashTime in Start and after each roll.
    /// </summary>
    public float startDashTime;
    float TimeBetweenWaterEnters = 0.5f;
    float TimeBetweenLianen = 0.2f;
    float GroundedRememberTime = 0.2f;
    /// <summary>
    /// Largest downward speed while wallSliding. Upward speed is not limited by it.
    /// </summary>
    public float wallSlidingSpeed;
    /// <summary>
    /// Starts at 1, above timeBetweenAttack, so the first swing is never blocked. It advances once
    /// per frame unconditionally and again inside the movement branch while canAttack is true, so
    /// with both running a 0.3 gap fills in about 0.15 s of real time.
    /// </summary>
    private float timerBetweenAttack = 1;
    /// <summary>
    /// Jump buffer window in seconds. Start writes 0.1 here, so any Inspector value is replaced at
    /// startup.
    /// </summary>
    public float jumpPressRememberTime = 0.1f;
    public float timeBetweenAttack = 0.3f;





    [Header("Bools")]

    public bool ScytheInHand = true;
    [HideInInspector]
    public bool canMoveMidAir = true;
    [HideInInspector]
    public bool canCollideWithWater = true;
    /// <summary>
    /// Cleared when a roll starts and set again by enableDash through Invoke. A downward attack
    /// that overlaps any collider also sets it.
    /// </summary>
    [HideInInspector]public bool canDash = true;
    /// <summary>
    /// Cleared on every physics step of a roll and set again when the roll ends or the player jumps
    /// off a chain. Melee attacks require it.
    /// </summary>
    [HideInInspector]public bool canAttack = true;
    /// <summary>
    /// Makes chain climbing step one segment per stick push: it must see the vertical input back at
    /// exactly 0 before the next step is taken.
    /// </summary>
    private bool ControllerStickBack = true;



    /// <summary>
    /// True while a shark ability runs. During that time FixedUpdate drives velocity along Visual's
    /// up axis, swim rotation stops updating and sharkTimer stops recharging. In this class only
    /// leaving the water or TurnIntoDemonForm clears it.
    /// </summary>
    public bool inSharkAbility = false;

    [Header("Transforms")]

    public Transform DustPosRunning;
    /// <summary>
    /// Origin of the 0.2-unit downward ground raycast and spawn point of the jump dust effect.
    /// </summary>
    public Transform Feet;
    /// <summary>
    /// HitPoint, HitPointUp and HitPointDown are the centres of the radius-2 overlap circles for
    /// the side, up and down scythe attacks.
    /// </summary>
    public Transform HitPoint;
    public Transform HitPointUp;
    public Transform HitPointDown;
    public Transform HitPointShark;

    [Header("Layer Masks")]

    public LayerMask ground;
    public LayerMask wall;

    [Header("Prefabs")]

    public GameObject BubbleExplos;
    public GameObject DustVFXLeft;
    public GameObject DustVFXRight;
    public GameObject JumpDustVFX;
    public GameObject Splash;
    public GameObject WurfSense;
    public GameObject trajectoryPointPrefab;
    public GameObject BlutSplash;
    public GameObject ScytheForUpThrow;
    public ParticleSystem ScytheDashParticles;
    public ParticleSystem ChargeParticles;
    public float ScytheChargeTimer;
    public GameObject AngelnSprechblase;

    public bool aimingOnMobile;
    /// <summary>
    /// Read every frame next to the keyboard axes, so on-screen and physical input are combined in
    /// climbing, walking, swimming and swinging.
    /// </summary>
    public Joystick moveJoystick;
    public Joystick aimJoystick;
    public UnityEngine.UI.Button JumpBtnMobile;
    public UnityEngine.UI.Button DashBtnMobile;
    public UnityEngine.UI.Button FightBtnMobile;
    public UnityEngine.UI.Button PauseButtonMobile;
    public UnityEngine.UI.Button InvButtonMobile;
    public UnityEngine.UI.Button SharkAbilityBtn;

    /// <summary>
    /// While true, velocity is zeroed in several places each frame. StopPlayer sets it;
    /// PlayerMoveAgain, a registered jump press or a roll start clear it.
    /// </summary>
    public bool stopPlayer = false;



    public Vector2 appliedForce;
    [HideInInspector]
    public bool isGrounded;
    [HideInInspector]
    public bool swimming;

    [HideInInspector]
    public bool onMovingPlatform;
    /// <summary>
    /// Set while touching a wall in the air. It clamps fall speed and blocks attacks, rolls, normal
    /// jumps and the charge, leaving the wall jump as the only jump.
    /// </summary>
    [HideInInspector]public bool wallSliding;
    /// <summary>
    /// True when the radius-0.3 circle at the body centre overlaps the wall mask while not
    /// grounded. The circle does not depend on facing, so a wall on either side counts.
    /// </summary>
    [HideInInspector]public bool wallInFront;

    /// <summary>
    /// Set by Update while climbing input is held and cleared only when the climbable trigger is
    /// left. While set, it blocks attacks and normal jumps and keeps the jump grace time filled.
    /// </summary>
    [HideInInspector] public bool onLeader;
    /// <summary>
    /// True while attached to a chain. The player's transform then follows the chosen segment every
    /// frame.
    /// </summary>
    [HideInInspector] public bool onLiane;
    /// <summary>
    /// Makes the facing flip on wall contact happen once per contact. It is reset as soon as
    /// wallInFront goes false.
    /// </summary>
    [HideInInspector] public bool wallJumpDirChanged;
    /// <summary>
    /// When true, Death-tagged collisions do not kill, and a double jump plays no feather effect.
    /// </summary>
    [HideInInspector] public bool sittingInMinecart;
     
    Vector3 hitPointOfWallRay;

    float xScaleToRot;
    public float moveInput;
    /// <summary>
    /// localScale.x captured in Start. Facing right uses +xScale and facing left uses -xScale, so a
    /// negative starting scale would swap the side each turn method faces.
    /// </summary>
    float xScale;
    float xScaleTrail;

    /// <summary>
    /// Animator on the first child (Visual). Its layer-0 state and clip names drive several checks
    /// in Update.
    /// </summary>
    [HideInInspector] public Animator TestAnim;
 

    Rigidbody2D rb;
    public ParticleSystem bubbleTrail;
    public Quaternion savedSharkRotation;

    /// <summary>
    /// Climbable object the player is inside, set on trigger enter and cleared on exit. Climbing
    /// snaps the player's x to its x.
    /// </summary>
    GameObject currentLeiter;
    /// <summary>
    /// The segment collider that was grabbed. Its Rigidbody2D x speed decides whether swing input
    /// and the grab impulse are applied.
    /// </summary>
    GameObject currentLiane;
    /// <summary>
    /// Every child of the grabbed segment's parent, in hierarchy order, with currentLianenTeilIndex
    /// pointing into it. The entries need a Rigidbody2D each, because attach and jump-off change
    /// their drag.
    /// </summary>
    [HideInInspector]public List<GameObject> LianenTeile;


    /// <summary>
    /// Jump buffer: set to jumpPressRememberTime on a press and decreased every frame, and a jump
    /// fires when it and GroundedRemember are both positive. A press 0.08 s before landing leaves
    /// 0.02 when grounded, so the jump still fires.
    /// </summary>
    private float jumpPressRemember = 0;
    public bool isFishing = false;
    GameObject crosshair;
    int currentLianenTeilIndex = 0;
    /// <summary>
    /// First child, holding the SpriteRenderer and Animator. It is mirrored and rotated for the
    /// shark form, and its up axis aims the shark abilities.
    /// </summary>
    GameObject Visual;

    /// <summary>
    /// Player component supplying canMove, canBeDamaged, isDead, save data (keys, items, unlocks),
    /// walk and jump stats, Power, the UI references and the current shark kind.
    /// </summary>
    Player p;
    CapsuleCollider2D PlayerCollider;


    /// <summary>
    /// Collider presets applied by switchCollider. The walk capsule's base sits at -0.32 -
    /// 2.037754/2 ≈ -1.34.
    /// </summary>
    private Vector2 walkColliderSize = new Vector2(0.7027731f, 2.037754f);
    private Vector2 walkColliderOffset = new Vector2(0.03999999f, -0.32f);

    /// <summary>
    /// The roll preset's base sits at -0.9 - 0.9400764/2 ≈ -1.37, close to the walk base, so the
    /// roll mostly shrinks the capsule from the top.
    /// </summary>
    private Vector2 rollColliderSize = new Vector2(0.9196805f, 0.9400764f);
    private Vector2 rollColliderOffset = new Vector2(0.04328673f, -0.9f);

    /// <summary>
    /// Shark preset, centred near the body origin to match the smaller, rotated swim form.
    /// </summary>
    private Vector2 sharkColliderSize = new Vector2(1.309414f, 1.323385f);
    private Vector2 sharkColliderOffset = new Vector2(0.04538127f, -0.008639819f);

    /// <summary>
    /// Set in Start to the walk height with a width of 2.56 and an x offset of 0.47, widening the
    /// capsule to one side for the scythe strike.
    /// </summary>
    private Vector2 scytheStrikeColliderSize;
    private Vector2 scytheStrikeColliderOffset;

    public float cooldownForSharkAttack = 0;
    private float cooldownForSharkAttackTimer;

    public float RiffhaiComboTime = 0;
    private float RiffhaiComboTimer;

    /// <summary>
    /// Negated swim velocity captured when a shark knockback starts. FixedUpdate applies half of it
    /// for 0.3 s, so swimming at (20, 0) gives a knockback velocity of (-10, 0).
    /// </summary>
    Vector2 sharkKnockBackDirection;
    bool sharkGetKnockback;

    InventoryManager inv;

    [HideInInspector]
    public bool RiffhaiBoostBeimBiss = false;

    Vector2 mousePosition;
    /// <summary>
    /// Alternates between 0 and 1. It is shared by the side scythe attack and the Riffhai ability,
    /// so using one moves the other's combo step too.
    /// </summary>
    public int haiComboInt = 0;

    public ParticleSystem slideParticles;
    /// <summary>
    /// scytheStrikeTimer fills toward this value while the scythe is in hand, and the strike needs
    /// a full timer. The bar shows timer / cooldown, so the value should be above zero for the
    /// ratio to be a number.
    /// </summary>
    public float scytheStrikeCooldown = 0;
    public float scytheStrikeTimer = 0;

    /// <summary>
    /// dashTimer recharges toward this value while no roll runs and is clamped to it. A roll needs
    /// a full timer, and the stamina bar shows the ratio.
    /// </summary>
    public float dashCoolDown = 0;
    public float dashTimer = 0;
    SpriteRenderer sr;
   //Stamina side states
    public float maxStamina;
    public float stamina;
    public ParticleSystem FederVFX;
    /// <summary>
    /// Found by object name in Start. Its first child's Image shows dashTimer / dashCoolDown.
    /// </summary>
    public UnityEngine.UI.Image AusdauerBar;
    public float dashCost;
    public float sharkABilityCost;

    /// <summary>
    /// sharkTimer counts up while no shark ability runs, and an ability can start once it reaches
    /// this value.
    /// </summary>
    public float sharkAbilityCooldown = 0;
    private float sharkTimer;


    #region Player States
    /// <summary>
    /// This class only ever sets it to true. While it is true, the end of Update zeroes velocity,
    /// makes the body kinematic and freezes x every frame, which overrides the FreezeRotation-only
    /// constraints FixedUpdate writes on land.
    /// </summary>
    public bool inScytheStrike;
    #endregion

    /// <summary>
    /// Caches components. It needs a Player, Rigidbody2D and CapsuleCollider2D on this object, a
    /// first child with SpriteRenderer and Animator, a scene object named "Ausdauer Bar" with an
    /// Image, and an InventoryManager. It also primes dashTime so the first roll runs for the full
    /// startDashTime.
    /// </summary>
    void Start()
    {
        AusdauerBar = GameObject.Find("Ausdauer Bar").GetComponent<UnityEngine.UI.Image>();
        inv = FindObjectOfType<InventoryManager>();
        Visual = transform.GetChild(0).gameObject;
        sr = Visual.GetComponent<SpriteRenderer>();
        p = GetComponent<Player>();
        rb = GetComponent<Rigidbody2D>();
        TestAnim = Visual.GetComponent<Animator>();
        PlayerCollider = GetComponent<CapsuleCollider2D>();




        // Scythe-strike collider preset, used by SwitchToScytheStrikerCollider.
        scytheStrikeColliderOffset = new Vector2(0.47f, -0.32f);
        scytheStrikeColliderSize = new Vector2(2.56f, 2.037754f);




        // These assignments override the field initialisers and any Inspector values with fixed
        // buffer and grace lengths.
        jumpPressRememberTime = 0.1f;
        GroundedRememberTime = 0.2f;
        xScale = transform.localScale.x;
        // xScale must be read before any facing change, because every later flip writes ±xScale.
        dashTime = startDashTime;
    }

    /// <summary>
    /// The order inside is relied upon. Timers and bars come first, then climbing, then (while
    /// alive) ground and wall detection, so attacks, jumps and wall logic in the same frame see
    /// fresh flags. Then come movement input, jump, facing, roll, wall slide, shark ability, swim
    /// rotation, chain, and the charge and throw, and last the charge-particle stop and the strike
    /// freeze.
    /// </summary>
    void Update()
    {
        // The strike cooldown bar appears once the throw is unlocked. Its timer fills only while
        // the scythe is in hand and is clamped to the cooldown, so the fill ratio stays between 0
        // and 1.
        if (p.save.hasScytheThrow)
        {
            if (!p.ui.ScytheStrikeCooldownBar.activeInHierarchy)
            {
                p.ui.ScytheStrikeCooldownBar.SetActive(true);
            }

            if (ScytheInHand)
            {
                scytheStrikeTimer += Time.deltaTime;
            }
            scytheStrikeTimer = Mathf.Clamp(scytheStrikeTimer, 0, scytheStrikeCooldown);
            p.ui.ScytheStrikeCooldownBar.transform.GetChild(0).GetComponent<UnityEngine.UI.Image>().fillAmount = scytheStrikeTimer / scytheStrikeCooldown;
        }
        if (!p.save.hasScytheThrow && p.ui.ScytheStrikeCooldownBar.activeInHierarchy)
        {
            p.ui.ScytheStrikeCooldownBar.SetActive(false);

        }

        // The roll cooldown recharges only when no roll is in progress, so a roll's own duration
        // does not count toward the next one.
        if (direction == 0)
        {
            dashTimer += Time.deltaTime;
        }

        // Shark cooldown recharges only outside an ability, the same way.
        if (!inSharkAbility)
        {
            sharkTimer += Time.deltaTime;
        }




        dashTimer = Mathf.Clamp(dashTimer, 0, dashCoolDown);

        AusdauerBar.transform.GetChild(0).GetComponent<UnityEngine.UI.Image>().fillAmount = dashTimer / dashCoolDown;


        // These advance every frame regardless of state. timerBetweenAttack also advances a second
        // time inside the movement branch while canAttack holds.
        timerBetweenAttack += Time.deltaTime;
        TimerWaterEnters += Time.deltaTime;
        cooldownForSharkAttackTimer += Time.deltaTime;

        // Later checks read element 0 of this array, which assumes the base layer is playing at
        // least one clip.
        AnimatorClipInfo[] currentAnimClip = TestAnim.GetCurrentAnimatorClipInfo(0);//AnimatorClip von der aktuellen Animation.





        // Reset every frame so a climbing freeze from the previous frame does not persist. The
        // climbing branches below may set it back to 0.
        TestAnim.speed = 1;
        //Leiter System
        if (currentLeiter != null && Math.Abs(Input.GetAxisRaw("Vertical")) > 0.5f && Math.Abs(Input.GetAxisRaw("Horizontal")) < 0.5f || currentLeiter != null && Mathf.Abs(moveJoystick.Vertical) > 0.5f && Mathf.Abs(moveJoystick.Horizontal) < 0.5f)
        {
            // Climbing engages while a climbable object is current and vertical input exceeds 0.5
            // with horizontal under 0.5, from either the keyboard or the joystick. The player's x
            // is snapped to the object's x so they stay centred on it.
            onLeader = true;

            TestAnim.speed = 1;
                if(currentLeiter != null)
                transform.position = new Vector3(currentLeiter.transform.position.x, transform.position.y, transform.position.z);

            if (!TestAnim.GetCurrentAnimatorStateInfo(0).IsName("Climbing"))
            {
                TestAnim.SetTrigger("Climb");
            }
            // Vertical speed is set to a fixed 5 up or down. Moving up activates the climbable
            // object's first child and moving down deactivates it.
            if (Input.GetAxisRaw("Vertical") > 0.5f || moveJoystick.Vertical > 0.5f)
            {
                rb.velocity = Vector2.up * 5;
                currentLeiter.transform.GetChild(0).gameObject.SetActive(true);
            }
            else if (Input.GetAxisRaw("Vertical") < -0.5f || moveJoystick.Vertical < (-0.5f))
            {
                rb.velocity = -Vector2.up * 5;
                currentLeiter.transform.GetChild(0).gameObject.SetActive(false);
            }
        }
        else if (currentLeiter != null && Math.Abs(Input.GetAxisRaw("Vertical")) < 0.5f || (currentLeiter != null && Math.Abs(moveJoystick.Vertical) < 0.5f) || currentLeiter == null)
        {
            // Without vertical input the Climbing state is paused at animator speed 0. This
            // condition also holds when no climbable object is current, so any leftover Climbing
            // state freezes too.
            if (TestAnim.GetCurrentAnimatorStateInfo(0).IsName("Climbing"))
            {
                TestAnim.speed = 0;
            }
        }



        // On the climbable object with both input sources exactly at rest, velocity is zeroed each
        // frame so the player hangs in place instead of falling.
        if(onLeader && Input.GetAxisRaw("Vertical") == 0 && moveJoystick.Vertical == 0 && Input.GetAxisRaw("Horizontal") == 0 && moveJoystick.Horizontal == 0)
        {
            rb.velocity = Vector2.zero;
        }



        // Everything inside is skipped while dead. Only the charge-particle stop and the strike
        // freeze at the end of Update still run.
        if (!p.isDead)
        {
            //Collider oben
            if (!swimming)
            {

                // A 0.2-unit ray straight down from Feet against the ground mask decides
                // grounding.
                if (Physics2D.Raycast(Feet.position,Vector2.down,0.2f,ground) && !swimming)
                {
                    isGrounded = true;
                }
                else
                {
                    isGrounded = false;
                }
                // Walls count only while airborne, so standing beside a wall never starts a wall
                // slide.
                if (Physics2D.OverlapCircle(transform.position, 0.3f, wall) && !isGrounded)
                {
                    wallInFront = true;
                }
                else
                {
                    wallInFront = false;
                }

                // If wall contact is lost while the wall-slide clip is still playing, the Jump
                // trigger moves the animation into the airborne state.
                if (!wallInFront && currentAnimClip[0].clip.name == "Wall Slide AnimMaki")
                {
                    TestAnim.SetTrigger("Jump");
                }
            }
            






            // In water, both flags are forced false so the wall-slide and wall-jump code cannot
            // act on a swimming body.
            if (swimming)
            {
                isGrounded = false;
                wallInFront = false;
            }



            // Knockback coroutines clear canMove for a moment, which suspends all input handling
            // inside this block.
            if (p.canMove == true)
            {



                // Undoes any tilt left on the sprite child once the player stands on ground.
                if (isGrounded)
                {
                    Visual.transform.localRotation = Quaternion.Euler(0, 0, 0);
                }




                //Attack on Pc
                if (ScytheInHand && !onLiane && !onLeader && !wallSliding && SystemInfo.deviceType != DeviceType.Handheld  && !stopPlayer && timerBetweenAttack >= timeBetweenAttack)
                {



                    // A swing needs the scythe in hand, no chain, climbing or wall slide, a
                    // non-handheld device, no stop and the attack gap elapsed. It then needs the
                    // left mouse button, the ControllerRoll button or Q, together with gotScythe,
                    // canAttack and not swimming. The vertical axis then picks the direction:
                    // above 0.5 attacks up, below -0.5 in the air attacks down, and otherwise the
                    // side attack is tried.
                    if ((Input.GetMouseButtonDown(0) && p.save.gotScythe == true && canAttack == true && !swimming && !stopPlayer || Input.GetButtonDown("ControllerRoll") && p.save.gotScythe == true && canAttack == true && !swimming && !stopPlayer || Input.GetKeyDown(KeyCode.Q) && p.save.gotScythe == true && canAttack == true && !swimming && !stopPlayer ))
                    {
                        if(Input.GetAxisRaw("Vertical") > 0.5f)
                        {
                            // Up attack. Each collider within radius 2 of HitPointUp is checked
                            // against every test below in turn, so one collider matching several
                            // tests receives each effect.
                            timerBetweenAttack = 0;
                            GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Maki_Attack(transform.position);

                            timeOfLastAttack = Time.time;
                            TestAnim.SetTrigger("Attack_Up");

                            foreach (var forEachHitEnemy in Physics2D.OverlapCircleAll(HitPointUp.position, 2))
                            {
                                if (forEachHitEnemy.GetComponent<BossRankenPart>())
                                {
                                    Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.1f);
                                    forEachHitEnemy.GetComponent<BossRankenPart>().Hurt(p.Power);
                                }
                                if (forEachHitEnemy.GetComponent<SteinGolemBruchstein>())
                                {

                                    forEachHitEnemy.GetComponent<SteinGolemBruchstein>().Hurt(p.Power);
                                }
                                if (forEachHitEnemy.CompareTag("Grass"))
                                {
                                    forEachHitEnemy.GetComponent<Grass>().Destroy();
                                }
                                // The hit collider is a child named Spinne, and its FallSpinneAI
                                // sits on the parent transform.
                                if (forEachHitEnemy.transform.gameObject.name == "Spinne")
                                {
                                    Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.1f);
                                    GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Fleisch_Impact(transform.position);
                                    forEachHitEnemy.transform.parent.GetComponent<FallSpinneAI>().Hurt(p.Power);
                                }
                                if (forEachHitEnemy.GetComponent<AI_Feuerbogenschütze>())
                                {

                                    forEachHitEnemy.GetComponent<AI_Feuerbogenschütze>().Hurt(p.Power);

                                    Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.1f);
                                }
                                if (forEachHitEnemy.GetComponent<Kristall>())
                                {

                                    forEachHitEnemy.GetComponent<Kristall>().Crack();
                                }
                                if (forEachHitEnemy.GetComponent<Octo_Bullet>())
                                {

                                    forEachHitEnemy.GetComponent<Octo_Bullet>().Deflect();
                                }
                                // Colliders named Kopf and those with Octo_Tentakel_AngriffHitbox
                                // both damage whichever Boss_Octo FindObjectOfType returns, not
                                // the collider's own object.
                                if (forEachHitEnemy.gameObject.name == "Kopf")
                                {
                                    Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.2f);
                                    FindObjectOfType<Boss_Octo>().Hurt(p.Power);
                                }
                                if (forEachHitEnemy.GetComponent<Octo_Tentakel_AngriffHitbox>())
                                {
                                    Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.2f);
                                    FindObjectOfType<Boss_Octo>().Hurt(p.Power);
                                }
                                if (forEachHitEnemy.GetComponent<SchutzSchild>())
                                {
                                    Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.1f);
                                    forEachHitEnemy.GetComponent<SchutzSchild>().getHit();
                                }

                                // The following tests only run for colliders with a Rigidbody2D
                                // that are not tagged PhysicCoin. For example, a SkelettAI enemy
                                // without a Rigidbody2D is never hurt by this attack.
                                if (forEachHitEnemy.GetComponent<Rigidbody2D>() != null && forEachHitEnemy.tag != "PhysicCoin")
                                {
                                    if (forEachHitEnemy.GetComponent<AI_Höllenhund>())
                                    {
                                        Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.1f);
                                        forEachHitEnemy.GetComponent<AI_Höllenhund>().Hurt(p.Power, this.transform);
                                    }
                                    // The up attack does not damage an AI_Feuerteufel. It resets
                                    // its velocity and launches it upward with an impulse of 11,
                                    // while the side attack calls GetHit instead.
                                    if (forEachHitEnemy.GetComponent<AI_Feuerteufel>() != null)
                                    {
                                        Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.1f);

                                        forEachHitEnemy.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
                                        forEachHitEnemy.GetComponent<Rigidbody2D>().AddForce(Vector2.up * 11, ForceMode2D.Impulse);
                                    }
                                    if (forEachHitEnemy.GetComponent<KrabbelSpinneAI>())
                                    {
                                        Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.1f);

                                        forEachHitEnemy.GetComponent<KrabbelSpinneAI>().Hurt(p.Power);
                                    }
                                    if (forEachHitEnemy.CompareTag("Boss"))
                                    {
                                        Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.1f);

                                        forEachHitEnemy.GetComponent<BossEnemy>().Hurt(p.Power);
                                    }
                                    if (forEachHitEnemy.GetComponent<AI_SpeerSkelett>() != null)
                                    {
                                        Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.1f);

                                        forEachHitEnemy.GetComponent<AI_SpeerSkelett>().Hurt(p.Power);
                                    }
                                    if (forEachHitEnemy.GetComponent<BlattSamuraiAI>() != null)
                                    {
                                        Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.1f);

                                        forEachHitEnemy.GetComponent<BlattSamuraiAI>().Hurt(p.Power);
                                    }
                                    // A Kessel is pushed 50 units of impulse in the facing
                                    // direction by up and down attacks, and 250 by the side
                                    // attack.
                                    if (forEachHitEnemy.CompareTag("Kessel"))
                                    {
                                        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Dungeon1_Küche_KesselHit(transform.position);
                                        if (turndirectionController == 0) //Rechts
                                        {
                                            forEachHitEnemy.GetComponent<Rigidbody2D>().AddForce(new Vector2(50, 0), ForceMode2D.Impulse);
                                        }
                                        else if (turndirectionController == 1) //Links
                                        {
                                            forEachHitEnemy.GetComponent<Rigidbody2D>().AddForce(new Vector2(-50, 0), ForceMode2D.Impulse);
                                        }
                                    }
                                    // Only a crate's non-trigger collider takes damage, so its
                                    // trigger colliders never register as hits.
                                    if (forEachHitEnemy.GetComponent<WoodCrate>() != null && !forEachHitEnemy.isTrigger)
                                    {
                                        forEachHitEnemy.GetComponent<WoodCrate>().Damage(p.Power);
                                    }
                                    if (forEachHitEnemy.CompareTag("MiniBoss"))
                                    {
                                        Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.1f);
                                        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Fleisch_Impact(transform.position);
                                        forEachHitEnemy.GetComponent<BossAI>().Hurt(p.Power);
                                    }
                                    if (forEachHitEnemy.CompareTag("Impulse"))
                                    {
                                        Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.1f);

                                        forEachHitEnemy.GetComponent<ImpulseMove>().otherDir();
                                    }

                                    if (forEachHitEnemy.GetComponent<BatAI>())
                                    {
                                        Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.1f);
                                        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Fleisch_Impact(transform.position);
                                        forEachHitEnemy.GetComponent<BatAI>().Hurt(p.Power);
                                    }
                                    if (forEachHitEnemy.GetComponent<FlyrusAI>())
                                    {
                                        Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.1f);
                                        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Fleisch_Impact(transform.position);
                                        forEachHitEnemy.GetComponent<FlyrusAI>().Hurt(p.Power);
                                    }
                                    if (forEachHitEnemy.CompareTag("Enemy"))
                                    {

                                        // Skeletons take damage only while their canBeHitted flag
                                        // is set.
                                        if (forEachHitEnemy.gameObject.GetComponent<SkelettAI>() && forEachHitEnemy.gameObject.GetComponent<SkelettAI>().canBeHitted == true)
                                        {

                                            Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.1f);
                                            forEachHitEnemy.GetComponent<SkelettAI>().Hurt(p.Power);
                                        }

                                    }







                                }
                            }
                        }
                        else if(Input.GetAxisRaw("Vertical") < -0.5f && !isGrounded)
                        {
                            // Down attack, available only in the air. It uses the same target
                            // tests around HitPointDown and adds upward bounces for the player.
                            timerBetweenAttack = 0;
                            GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Maki_Attack(transform.position);

                            timeOfLastAttack = Time.time;
                            TestAnim.SetTrigger("Attack_Down");

                            // Any collider at all inside the circle restores canDash, so a
                            // downward swing that touches anything refreshes the roll.
                            Collider2D[] hit = Physics2D.OverlapCircleAll(HitPointDown.position, 2);
                            if(hit.Length != 0)
                            {
                                canDash = true;
                            }
                            foreach (var forEachHitEnemy in hit)
                            {
                                if (forEachHitEnemy.GetComponent<BossRankenPart>())
                                {
                                    Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.1f);
                                    // Each bounce zeroes velocity before its impulse, so several
                                    // matching targets give one bounce of the last size applied
                                    // rather than a sum. A BossRankenPart with a Rigidbody2D first
                                    // sets 12 and is then replaced by 15.
                                    rb.velocity = Vector2.zero;
                                    rb.AddForce(Vector2.up * 12, ForceMode2D.Impulse);
                                    forEachHitEnemy.GetComponent<BossRankenPart>().Hurt(p.Power);
                                }
                                if (forEachHitEnemy.GetComponent<SteinGolemBruchstein>())
                                {

                                    forEachHitEnemy.GetComponent<SteinGolemBruchstein>().Hurt(p.Power);
                                }
                                if (forEachHitEnemy.CompareTag("Grass"))
                                {
                                    forEachHitEnemy.GetComponent<Grass>().Destroy();
                                }
                                if (forEachHitEnemy.transform.gameObject.name == "Spinne")
                                {
                                    Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.1f);
                                    GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Fleisch_Impact(transform.position);
                                    forEachHitEnemy.transform.parent.GetComponent<FallSpinneAI>().Hurt(p.Power);
                                }


                                // Colliders named Rechte Maul or Linke Maul damage whichever
                                // DschungelBoss FindObjectOfType returns.
                                if (forEachHitEnemy.transform.gameObject.name == "Rechte Maul" || forEachHitEnemy.transform.gameObject.name == "Linke Maul")
                                {
                                    Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.1f);
                                    FindObjectOfType<DschungelBoss>().Hurt(p.Power);
                                }



                                if (forEachHitEnemy.GetComponent<AI_Feuerbogenschütze>())
                                {
                                    rb.velocity = Vector2.zero;
                                    rb.AddForce(Vector2.up * 15, ForceMode2D.Impulse);
                                    forEachHitEnemy.GetComponent<AI_Feuerbogenschütze>().Hurt(p.Power);

                                    Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.1f);
                                }
                                if (forEachHitEnemy.GetComponent<Kristall>())
                                {

                                    forEachHitEnemy.GetComponent<Kristall>().Crack();
                                }
                                if (forEachHitEnemy.GetComponent<Octo_Bullet>())
                                {

                                    forEachHitEnemy.GetComponent<Octo_Bullet>().Deflect();
                                }
                                if (forEachHitEnemy.gameObject.name == "Kopf")
                                {
                                    rb.velocity = Vector2.zero;
                                    rb.AddForce(Vector2.up * 15, ForceMode2D.Impulse);
                                    Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.2f);
                                    FindObjectOfType<Boss_Octo>().Hurt(p.Power);
                                }
                                if (forEachHitEnemy.GetComponent<Octo_Tentakel_AngriffHitbox>())
                                {
                                    rb.velocity = Vector2.zero;
                                    rb.AddForce(Vector2.up * 15, ForceMode2D.Impulse);
                                    Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.2f);
                                    FindObjectOfType<Boss_Octo>().Hurt(p.Power);
                                }
                                if (forEachHitEnemy.GetComponent<SchutzSchild>())
                                {
                                    Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.1f);
                                    forEachHitEnemy.GetComponent<SchutzSchild>().getHit();
                                }

                                if (forEachHitEnemy.GetComponent<Rigidbody2D>() != null && forEachHitEnemy.tag != "PhysicCoin")
                                {
                                    if (forEachHitEnemy.GetComponent<AI_Höllenhund>())
                                    {
                                        Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.1f);
                                        forEachHitEnemy.GetComponent<AI_Höllenhund>().Hurt(p.Power,this.transform);
                                    }
                                    if (forEachHitEnemy.GetComponent<KrabbelSpinneAI>())
                                    {
                                        Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.1f);

                                        forEachHitEnemy.GetComponent<KrabbelSpinneAI>().Hurt(p.Power);
                                    }
                                    if (forEachHitEnemy.CompareTag("Boss"))
                                    {
                                        Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.1f);

                                        forEachHitEnemy.GetComponent<BossEnemy>().Hurt(p.Power);
                                    }
                                    if (forEachHitEnemy.GetComponent<AI_SpeerSkelett>() != null)
                                    {
                                        Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.1f);

                                        forEachHitEnemy.GetComponent<AI_SpeerSkelett>().Hurt(p.Power);
                                    }
                                    if (forEachHitEnemy.GetComponent<BlattSamuraiAI>() != null)
                                    {
                                        Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.1f);

                                        forEachHitEnemy.GetComponent<BlattSamuraiAI>().Hurt(p.Power);
                                    }
                                    if (forEachHitEnemy.CompareTag("Kessel"))
                                    {
                                        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Dungeon1_Küche_KesselHit(transform.position);
                                        if (turndirectionController == 0) //Rechts
                                        {
                                            forEachHitEnemy.GetComponent<Rigidbody2D>().AddForce(new Vector2(50, 0), ForceMode2D.Impulse);
                                        }
                                        else if (turndirectionController == 1) //Links
                                        {
                                            forEachHitEnemy.GetComponent<Rigidbody2D>().AddForce(new Vector2(-50, 0), ForceMode2D.Impulse);
                                        }
                                    }


                                    // Any physics-bodied, non-PhysicCoin collider not tagged
                                    // Player bounces the player up with 15, including crates and
                                    // other props as well as enemies.
                                    if (!forEachHitEnemy.gameObject.CompareTag("Player"))
                                    {
                                        rb.velocity = Vector2.zero;
                                        rb.AddForce(Vector2.up * 15, ForceMode2D.Impulse);
                                    }

                                    if (forEachHitEnemy.GetComponent<WoodCrate>() != null && !forEachHitEnemy.isTrigger)
                                    {
                                        forEachHitEnemy.GetComponent<WoodCrate>().Damage(p.Power);
                                    }
                                    if (forEachHitEnemy.CompareTag("MiniBoss"))
                                    {
                                        Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.1f);
                                        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Fleisch_Impact(transform.position);
                                        forEachHitEnemy.GetComponent<BossAI>().Hurt(p.Power);
                                    }
                                    if (forEachHitEnemy.CompareTag("Impulse"))
                                    {
                                        Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.1f);

                                        forEachHitEnemy.GetComponent<ImpulseMove>().otherDir();
                                    }

                                    if (forEachHitEnemy.GetComponent<BatAI>())
                                    {
                                        Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.1f);
                                        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Fleisch_Impact(transform.position);
                                        forEachHitEnemy.GetComponent<BatAI>().Hurt(p.Power);
                                    }
                                    if (forEachHitEnemy.GetComponent<FlyrusAI>())
                                    {
                                        Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.1f);
                                        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Fleisch_Impact(transform.position);
                                        forEachHitEnemy.GetComponent<FlyrusAI>().Hurt(p.Power);
                                    }
                                    if (forEachHitEnemy.CompareTag("Enemy"))
                                    {

                                        if (forEachHitEnemy.gameObject.GetComponent<SkelettAI>() && forEachHitEnemy.gameObject.GetComponent<SkelettAI>().canBeHitted == true)
                                        {
                                            Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.1f);
                                            forEachHitEnemy.GetComponent<SkelettAI>().Hurt(p.Power);
                                        }

                                    }







                                }
                            }
                        }

                        else if (Input.GetAxisRaw("Horizontal") < -0.5 || (Input.GetAxisRaw("Horizontal") == 0 && Input.GetAxisRaw("Vertical") == 0) || Input.GetAxisRaw("Horizontal") > 0.5)
                        {
                            // Side attack. It fires only when horizontal input is beyond ±0.5 or
                            // both axes are exactly 0, so, for example, holding down while
                            // grounded with no horizontal input produces no attack at all.
                            timerBetweenAttack = 0;
                            GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Maki_Attack(transform.position);

                            // Alternates between two animations. With haiComboInt at 0 it plays
                            // Attack_Side and becomes 1, and the next swing plays Attack_Side_2
                            // and returns it to 0.
                            if (haiComboInt == 0)
                            {
                                TestAnim.SetTrigger("Attack_Side");
                            }
                            if (haiComboInt == 1)
                            {
                                TestAnim.SetTrigger("Attack_Side_2");
                            }
                            if (haiComboInt == 0)
                            {
                                haiComboInt++;
                            }
                            else
                            {
                                haiComboInt = 0;
                            }



                            


                            // The side attack covers the widest set of targets: it also reaches
                            // the DschungelBoss mouths, AI_Feuerteufel via GetHit, bombs and
                            // FeuerPfeil projectiles.
                            foreach (var forEachHitEnemy in Physics2D.OverlapCircleAll(HitPoint.position, 2))
                            {
                                if (forEachHitEnemy.GetComponent<BossRankenPart>())
                                {
                                    Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.1f);

                                    forEachHitEnemy.GetComponent<BossRankenPart>().Hurt(p.Power);
                                }
                                if (forEachHitEnemy.GetComponent<SteinGolemBruchstein>())
                                {

                                    forEachHitEnemy.GetComponent<SteinGolemBruchstein>().Hurt(p.Power);
                                }
                                if (forEachHitEnemy.CompareTag("Grass"))
                                {
                                    forEachHitEnemy.GetComponent<Grass>().Destroy();
                                }
                                if (forEachHitEnemy.transform.gameObject.name == "Spinne")
                                {
                                    Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.1f);
                                    GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Fleisch_Impact(transform.position);
                                    forEachHitEnemy.transform.parent.GetComponent<FallSpinneAI>().Hurt(p.Power);
                                }


                                if (forEachHitEnemy.transform.gameObject.name == "Rechte Maul" || forEachHitEnemy.transform.gameObject.name == "Linke Maul")
                                {
                                    Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.1f);
                                    FindObjectOfType<DschungelBoss>().Hurt(p.Power);
                                }
                                if (forEachHitEnemy.GetComponent<AI_Feuerbogenschütze>())
                                {

                                    forEachHitEnemy.GetComponent<AI_Feuerbogenschütze>().Hurt(p.Power);

                                    Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.1f);
                                }
                                if (forEachHitEnemy.GetComponent<Kristall>())
                                {

                                    forEachHitEnemy.GetComponent<Kristall>().Crack();
                                }
                                if (forEachHitEnemy.GetComponent<Octo_Bullet>())
                                {

                                    forEachHitEnemy.GetComponent<Octo_Bullet>().Deflect();
                                }
                                if (forEachHitEnemy.gameObject.name == "Kopf")
                                {
                                    Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.2f);
                                    FindObjectOfType<Boss_Octo>().Hurt(p.Power);
                                }
                                if (forEachHitEnemy.GetComponent<Octo_Tentakel_AngriffHitbox>())
                                {
                                    Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.2f);
                                    FindObjectOfType<Boss_Octo>().Hurt(p.Power);
                                }
                                if (forEachHitEnemy.GetComponent<SchutzSchild>())
                                {
                                    Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.1f);
                                    forEachHitEnemy.GetComponent<SchutzSchild>().getHit();
                                }

                                if (forEachHitEnemy.GetComponent<Rigidbody2D>() != null && forEachHitEnemy.tag != "PhysicCoin")
                                {
                                    if (forEachHitEnemy.GetComponent<AI_Höllenhund>())
                                    {
                                        Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.1f);
                                        forEachHitEnemy.GetComponent<AI_Höllenhund>().Hurt(p.Power, this.transform);
                                    }
                                    if (forEachHitEnemy.GetComponent<KrabbelSpinneAI>())
                                    {
                                        Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.1f);

                                        forEachHitEnemy.GetComponent<KrabbelSpinneAI>().Hurt(p.Power);
                                    }
                                    if (forEachHitEnemy.CompareTag("Boss"))
                                    {
                                        Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.1f);

                                        forEachHitEnemy.GetComponent<BossEnemy>().Hurt(p.Power);
                                    }


                                    if (forEachHitEnemy.GetComponent<AI_SpeerSkelett>() != null)
                                    {
                                        Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.1f);

                                        forEachHitEnemy.GetComponent<AI_SpeerSkelett>().Hurt(p.Power);
                                    }
                                    if (forEachHitEnemy.GetComponent<BlattSamuraiAI>() != null)
                                    {
                                        Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.1f);

                                        forEachHitEnemy.GetComponent<BlattSamuraiAI>().Hurt(p.Power);
                                    }
                                    // The side attack hands AI_Feuerteufel this transform so it
                                    // can react relative to the player's position.
                                    if (forEachHitEnemy.GetComponent<AI_Feuerteufel>() != null)
                                    {
                                        Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.1f);
                                        forEachHitEnemy.GetComponent<AI_Feuerteufel>().GetHit(transform);
                                    }
                                    if (forEachHitEnemy.CompareTag("Kessel"))
                                    {
                                        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Dungeon1_Küche_KesselHit(transform.position);
                                        if (turndirectionController == 0) //Rechts
                                        {
                                            forEachHitEnemy.GetComponent<Rigidbody2D>().AddForce(new Vector2(250, 0), ForceMode2D.Impulse);
                                        }
                                        else if (turndirectionController == 1) //Links
                                        {
                                            forEachHitEnemy.GetComponent<Rigidbody2D>().AddForce(new Vector2(-250, 0), ForceMode2D.Impulse);
                                        }
                                    }
                                    // Bombs are launched up and away in the facing direction, (30,
                                    // 25) or (-30, 25), and then activated by Go.
                                    if (turndirectionController == 0)
                                    {
                                        if (forEachHitEnemy.GetComponent<Bomb>() != null)
                                        {
                                            forEachHitEnemy.GetComponent<Rigidbody2D>().AddForce(new Vector2(30, 25), ForceMode2D.Impulse);

                                        }
                                    }
                                    if (turndirectionController == 1)
                                    {
                                        if (forEachHitEnemy.GetComponent<Bomb>() != null)
                                        {
                                            forEachHitEnemy.GetComponent<Rigidbody2D>().AddForce(new Vector2(-30, 25), ForceMode2D.Impulse);

                                        }
                                    }



                                    if (forEachHitEnemy.GetComponent<Bomb>() != null)
                                    {
                                        forEachHitEnemy.GetComponent<Bomb>().Go();
                                        

                                    }

                                    if (forEachHitEnemy.GetComponent<WoodCrate>() != null && !forEachHitEnemy.isTrigger)
                                    {
                                        forEachHitEnemy.GetComponent<WoodCrate>().Damage(p.Power);
                                    }
                                    if (forEachHitEnemy.CompareTag("MiniBoss"))
                                    {
                                        Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.1f);
                                        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Fleisch_Impact(transform.position);
                                        forEachHitEnemy.transform.gameObject.GetComponent<BossAI>().Hurt(p.Power);
                                    }
                                    if (forEachHitEnemy.CompareTag("Impulse"))
                                    {
                                        Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.1f);

                                        forEachHitEnemy.GetComponent<ImpulseMove>().otherDir();
                                    }
                                    if (forEachHitEnemy.GetComponent<BatAI>())
                                    {
                                        Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.1f);
                                        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Fleisch_Impact(transform.position);
                                        forEachHitEnemy.GetComponent<BatAI>().Hurt(p.Power);
                                    }
                                    if (forEachHitEnemy.GetComponent<FlyrusAI>())
                                    {
                                        Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.1f);
                                        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Fleisch_Impact(transform.position);
                                        forEachHitEnemy.GetComponent<FlyrusAI>().Hurt(p.Power);
                                    }
                                    if (forEachHitEnemy.CompareTag("Enemy"))
                                    {

                                        if (forEachHitEnemy.gameObject.GetComponent<SkelettAI>() && forEachHitEnemy.gameObject.GetComponent<SkelettAI>().canBeHitted == true)
                                        {
                                            Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.1f);
                                            forEachHitEnemy.GetComponent<SkelettAI>().Hurt(p.Power);
                                        }

                                    }

                                    // Negating the arrow's speed sends it back the way it came. A
                                    // second hit negates it again.
                                    if (forEachHitEnemy.GetComponent<FeuerPfeil>())
                                    {

                                        forEachHitEnemy.GetComponent<FeuerPfeil>().speed = -forEachHitEnemy.GetComponent<FeuerPfeil>().speed;

                                        
                                    }



                                }
                            }
                        }
                    }
                }

                




                // Extra advance of the attack gap while canAttack holds, on top of the
                // unconditional one earlier in Update.
                if (canAttack == true)
                {
                    timerBetweenAttack += Time.deltaTime;
                }



                // When the joystick crosses to the opposite sign from the previous moveInput, the
                // player turns and a dust puff spawns if grounded. The left puff is mirrored with
                // a scale of (-2, 2, 2).
                if (moveJoystick.Horizontal != 0)
                {
                    if (moveJoystick.Horizontal > 0 && moveInput <= 0)
                    {

                        if (turndirectionController == 1)
                        {
                            turndirectionController = 0;
                            Vector3 rt = transform.localScale;

                            rt.x = xScale;

                            xScaleToRot = xScale;

                            transform.localScale = rt;
                            if (isGrounded)
                            {
                                Instantiate(DustVFXRight, DustPosRunning.position, Quaternion.identity);
                            }
                        }

                    }
                    else if (moveJoystick.Horizontal < 0 && moveInput >= 0)
                    {

                        if (turndirectionController == 0)
                        {
                            turndirectionController = 1;
                            Vector3 rt = transform.localScale;
                            rt.x = -xScale;

                            xScaleToRot = -xScale;

                            transform.localScale = rt;
                            if (isGrounded)
                            {
                                GameObject d = Instantiate(DustVFXLeft, DustPosRunning.position, Quaternion.identity);
                                d.transform.localScale = new Vector3(-2, 2, 2);
                            }
                        }

                    }
                    // moveInput keeps the raw joystick value, so partial tilts give proportional
                    // walk speed.
                    moveInput = moveJoystick.Horizontal;
                }
                // Dead zone: with both sources within ±0.4 the input becomes 0. The keyboard axis
                // then overrides whenever it is non-zero, so a raw axis of 0.3 ends as 0.3 while a
                // joystick value of 0.3 alone ends as 0.
                if (Input.GetAxisRaw("Horizontal") >= -0.4f && Input.GetAxisRaw("Horizontal") <= 0.4f && moveJoystick.Horizontal >= -0.4f && moveJoystick.Horizontal <= 0.4f)
                {
                    moveInput = 0;
                }
                // The keyboard or gamepad axis wins over the joystick whenever both are non-zero.
                if (Input.GetAxisRaw("Horizontal") != 0)
                {
                    moveInput = Input.GetAxisRaw("Horizontal");
                }







                // Horizontal speed is replaced every frame while air control is allowed, keeping
                // vertical speed. During a roll, FixedUpdate overwrites it with the roll velocity.
                if (p.canMove == true && canMoveMidAir == true && !stopPlayer)
                {
                    rb.velocity = new Vector2(moveInput * p.walkSpeed, rb.velocity.y);

                }
                else if (stopPlayer)
                {
                    rb.velocity = Vector2.zero;
                }



                // While on a chain the Running flag is left untouched.
                if (moveInput != 0 && isGrounded == true && p.canMove == true && !onLiane)
                {

                    TestAnim.SetBool("Running", true);
                }
                else if (!onLiane)
                {
                    TestAnim.SetBool("Running", false);
                }






                // Climbing counts as grounded for the jump grace time.
                if (isGrounded || onLeader)
                {
                    GroundedRemember = GroundedRememberTime;
                }





                // Both timers decrease before the press test, so a press this frame starts a full
                // buffer window.
                jumpPressRemember -= Time.deltaTime;
                GroundedRemember -= Time.deltaTime;
                // A normal press registers from the jump key or ControllerJump with no buffer
                // pending, movement allowed, no charge particles, and not wall sliding, swimming,
                // climbing or on a chain. Grounding is not checked here, because the buffer only
                // becomes a jump while grace time remains. The second half admits an airborne
                // press with Boots and doubleJump even while a buffer is pending.
                if ((Input.GetKeyDown(p.save.JumpKey) && jumpPressRemember <= 0 && p.canMove && !ChargeParticles.isPlaying && !wallSliding && !swimming && !onLeader && !onLiane || Input.GetButtonDown("ControllerJump") ) && (jumpPressRemember <= 0 && p.canMove == true && !ChargeParticles.isPlaying  && !wallSliding && !swimming && !onLeader && !onLiane) ||(Input.GetKeyDown(p.save.JumpKey) && !isGrounded && p.save.Items.Contains("Boots") && doubleJump == true && p.canMove == true && !ChargeParticles.isPlaying && !wallSliding && !swimming && !onLeader && !onLiane || Input.GetButtonDown("ControllerJump") && !isGrounded && p.save.Items.Contains("Boots") && doubleJump == true && p.canMove == true && !ChargeParticles.isPlaying && !wallSliding && !swimming && !onLeader&& !onLiane))
                {
                    // Any airborne press with Boots and doubleJump refills the grace time, so the
                    // buffer set just below fires this same frame. It also spends doubleJump when
                    // the press comes during the normal grace time after walking off a ledge.
                    if (!isGrounded && p.save.Items.Contains("Boots") && doubleJump == true)
                    {
                        GroundedRemember = GroundedRememberTime;
                        doubleJump = false;
                        if (!onLiane && !swimming && !sittingInMinecart && !wallSliding)
                        {
                            FederVFX.Play();
                        }
                    }
                    // A jump press also releases a stop set by StopPlayer.
                    stopPlayer = false;
                    jumpPressRemember = jumpPressRememberTime;

                }

                // The jump fires once because both timers are zeroed. Vertical speed becomes
                // jumpForce, times 1.3 on handheld devices: a jumpForce of 10 gives 13 on a phone
                // and 10 elsewhere.
                if (jumpPressRemember > 0 && GroundedRemember > 0)
                {
                    GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Maki_Jump(transform.position);

                    FindObjectOfType<AchievementManager>().ACH_Kangaroo();

                    if (isGrounded)
                    {
                        Instantiate(JumpDustVFX, Feet.transform.position, Quaternion.identity);
                    }
                    jumpPressRemember = 0;
                    GroundedRemember = 0;
                    TestAnim.SetTrigger("Jump");
                    // Only vertical speed is replaced, so running momentum carries into the jump.
                    if (SystemInfo.deviceType == DeviceType.Handheld)
                    {
                        rb.velocity = new Vector2(rb.velocity.x, 1 * p.jumpForce * 1.3f);
                    }
                    else
                    {
                        rb.velocity = new Vector2(rb.velocity.x, 1 * p.jumpForce * 1f);
                    }
                  
                }





                if (p.canMove == true && !swimming && !wallInFront && canMoveMidAir && !stopPlayer)
                {
                    //CanMove
                    if (Input.GetKeyDown(KeyCode.A) || Input.GetAxisRaw("Horizontal") < -0.4f && turndirectionController == 0)
                    {
                        // Keyboard turning. Because || binds looser than &&, pressing A turns left
                        // even when already facing left, re-applying the scale and spawning dust.
                        // Turning is blocked while touching a wall so the wall flip is not undone.
                        turndirectionController = 1;
                        Vector3 rt = transform.localScale;
                        rt.x = -xScale;

                        xScaleToRot = -xScale;

                        transform.localScale = rt;
                        if (isGrounded)
                        {
                            GameObject d = Instantiate(DustVFXLeft, DustPosRunning.position, Quaternion.identity);
                            d.transform.localScale = new Vector3(-2, 2, 2);
                        }
                    }
                    if (Input.GetKeyDown(KeyCode.D) || Input.GetAxisRaw("Horizontal") > 0.4f && turndirectionController == 1)
                    {
                        turndirectionController = 0;
                        Vector3 rt = transform.localScale;

                        rt.x = xScale;

                        xScaleToRot = xScale;

                        transform.localScale = rt;
                        if (isGrounded)
                        {
                            Instantiate(DustVFXRight, DustPosRunning.position, Quaternion.identity);
                        }
                    }
                }







                // Rolls need horizontal input or a roll already running, and are blocked while
                // swimming, on a chain or wall sliding.
                if (p.canMove == true && (moveInput != 0 || direction != 0) && !swimming && !onLiane && !wallSliding)
                {
                    if (direction == 0)
                    {

                        // Starting needs the dash key or ControllerAttack, canDash and a full
                        // dashTimer.
                        if (Input.GetKeyDown(p.save.DashKey) && canDash && dashTimer >= dashCoolDown || Input.GetButtonDown("ControllerAttack") && canDash && dashTimer >= dashCoolDown)
                        {
                            dashTimer = 0;
                            GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Maki_Roll(transform.position);

                            stopPlayer = false;

                            canDash = false;

                            // The outer test guarantees moveInput is non-zero here, so one of the
                            // two directions is always chosen.
                            if(moveInput < 0)
                            {
                                direction = 1;
                            }
                            else if(moveInput > 0)
                            {
                                direction = 2;
                            }

                            TestAnim.SetTrigger("Roll");

                            if(direction == 1)
                            {
                                Instantiate(DustVFXLeft, DustPosRunning.position, Quaternion.identity);
                            }
                            if (direction == 2)
                            {
                                Instantiate(DustVFXRight, DustPosRunning.position, Quaternion.identity);
                            }
                        }
                    }
                    else
                    {
                        // The roll ends once FixedUpdate has counted dashTime down. Attacks come
                        // back, canDash returns after dashCooldown, and speed is cut to a third: a
                        // dashSpeed of 15 carries on at 5.
                        if (dashTime <= 0)
                        {
                            direction = 0;
                            canAttack = true;
                            Invoke("enableDash", dashCooldown);
                            dashTime = startDashTime;
                            rb.velocity = rb.velocity / 3;
                        }
                    }
                }





                // Airborne wall contact cancels any roll, schedules enableDash and starts the
                // slide. It runs on every frame of contact, re-sending the WallSlide trigger each
                // time.
                if ((wallInFront == true && isGrounded == false && p.canMove == true) || (wallInFront == true && isGrounded == false && p.canMove == true))
                {
                    direction = 0;
                    Invoke("enableDash", dashCooldown);
                    dashTime = startDashTime;
                    wallSliding = true;






                    TestAnim.SetTrigger("WallSlide");





                }
                // Sliding ends the moment the wall check fails.
                if(!wallInFront)
                {
                    wallSliding = false;
                }
                if (wallSliding == true)
                {

                    // Clamps only the downward side: with wallSlidingSpeed 3, falling at -10
                    // becomes -3 while upward speed is kept.
                    rb.velocity = new Vector2(rb.velocity.x, Mathf.Clamp(rb.velocity.y, -wallSlidingSpeed, float.MaxValue));

                }

                // On the first frame of wall contact the facing is flipped, so a wall jump pushes
                // opposite to the way the player faced on arrival.
                if (wallInFront && p.canMove)
                {
                    if (!wallJumpDirChanged)
                    {
                        if (turndirectionController == 0)
                        {
                            turndirectionController = 1;
                        }
                        else
                        {
                            turndirectionController = 0;
                        }
                        // The flip sets the scale magnitude to a fixed 0.7672051 rather than
                        // xScale, matching the land scale restored when leaving water.
                        Vector3 rt = transform.localScale;
                        rt.x = -rt.x;
                        if (rt.x < 0)
                        {
                            rt.x = -0.7672051f;
                        }
                        else if (rt.x > 0)
                        {
                            rt.x = 0.7672051f;
                        }
                        transform.localScale = rt;
                        wallJumpDirChanged = true;
                    }
                }
                else
                {
                    wallJumpDirChanged = false;
                }

                // Wall jump from the keyboard: velocity is cleared, then an impulse of (±8, 12)
                // follows the flipped facing, and air control is locked for 0.8 s so the walk code
                // does not cancel the push.
                if (Input.GetKeyDown(p.save.JumpKey) && wallSliding == true && p.canMove)
                {
                    GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Maki_Jump(transform.position);
                    canMoveMidAir = false;
                    Invoke("LetPlayerMoveMidAirAgain", 0.8f);


                    TestAnim.SetTrigger("Jump");



                    rb.velocity = Vector2.zero;

                    if (turndirectionController == 1)
                    {
                        rb.AddForce(new Vector2(-8, 12), ForceMode2D.Impulse);
                    }
                    if (turndirectionController == 0)
                    {
                        rb.AddForce(new Vector2(8, 12), ForceMode2D.Impulse);
                    }


                }
                // Same wall jump for the controller button, kept as a separate test.
                if (Input.GetButtonDown("ControllerJump") && wallSliding == true && p.canMove)
                {
                    GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Maki_Jump(transform.position);
                    canMoveMidAir = false;
                    Invoke("LetPlayerMoveMidAirAgain", 0.8f);


                    TestAnim.SetTrigger("Jump");



                    rb.velocity = Vector2.zero;

                    if (turndirectionController == 1)
                    {

                        rb.AddForce(new Vector2(-8, 12), ForceMode2D.Impulse);
                    }
                    if (turndirectionController == 0)
                    {
                        rb.AddForce(new Vector2(8, 12), ForceMode2D.Impulse);
                    }


                }
















                // Shark abilities on non-handheld devices: left mouse or ControllerRoll while the
                // shark-switch UI is hidden, the cooldown is full and no ability is running.
                if (swimming && SystemInfo.deviceType != DeviceType.Handheld )
                {


                    // From here on FixedUpdate moves the body along Visual's up axis until
                    // inSharkAbility is cleared.
                    if ((Input.GetMouseButtonDown(0) && !p.ui.SharkSwitchUI.activeInHierarchy && sharkTimer >= sharkAbilityCooldown && inSharkAbility == false) || (Input.GetButtonDown("ControllerRoll") && !p.ui.SharkSwitchUI.activeInHierarchy && sharkTimer >= sharkAbilityCooldown && inSharkAbility == false))
                    {
                        sharkTimer = 0;
                        inSharkAbility = true;
                        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Maki_WaterDash();

                        // The Riffhai stops dead, enables its forward boost and alternates two
                        // combo animations through the same haiComboInt counter as the side
                        // attack.
                        if (p.currentHai == Player.Haie.Riffhai)
                        {
                            cooldownForSharkAttackTimer = 0;
                            RiffhaiBoostBeimBiss = true;
                            rb.velocity = Vector2.zero;

                         
                            
                            if (haiComboInt == 0)
                            {
                                TestAnim.SetTrigger("RiffhaiKomboPart1");
                            }
                            if (haiComboInt == 1)
                            {
                                TestAnim.SetTrigger("RiffhaiKomboPart2");
                            }
                            if (haiComboInt == 0)
                            {
                                haiComboInt++;
                            }
                            else
                            {
                                haiComboInt = 0;
                            }

                        }
                        // The Hammerhai and Makohai only start their animation here. Their push in
                        // FixedUpdate depends on inSharkAbility alone.
                        if (p.currentHai == Player.Haie.Hammerhai)
                        {
                            cooldownForSharkAttackTimer = 0;
                            TestAnim.SetTrigger("HammerhaiStampfer");
                        }
                        if (p.currentHai == Player.Haie.Makohai)
                        {
                            GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Dart_PfeilWerfen();
                            cooldownForSharkAttackTimer = 0;
                            TestAnim.SetTrigger("MakohaiBoost");

                           
                        }
                        


                    }




                    


                }





            }







            // On land, Lerp's interpolation factor is clamped to 1, so the factor of 10 snaps the
            // body to zero rotation at once, undoing any swim heading.
            if (!swimming)
            {
                transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(0, 0, 0), 10f * 1);
            }
            else
            {
                // In water, each shark kind re-triggers its swim animation whenever neither its
                // swim clip nor Riffhai_Biss is playing and no ability runs.
                isGrounded = false;


                if (p.currentHai == Player.Haie.Riffhai)
                {
                    if (currentAnimClip[0].clip.name != "RiffHai Schwimm" && currentAnimClip[0].clip.name != "Riffhai_Biss" && !inSharkAbility)
                    {
                        TestAnim.SetTrigger("RiffhaiSwim");
                    }

                }
                if (p.currentHai == Player.Haie.Hammerhai)
                {
                    if (currentAnimClip[0].clip.name != "HammerHai Schwimm" && currentAnimClip[0].clip.name != "Riffhai_Biss" && !inSharkAbility)
                    {
                        TestAnim.SetTrigger("HammerhaiSwim");
                    }
                }
                if (p.currentHai == Player.Haie.Makohai)
                {
                    if (currentAnimClip[0].clip.name != "MakoHai Schwimm" && currentAnimClip[0].clip.name != "Riffhai_Biss" && !inSharkAbility)
                    {
                        TestAnim.SetTrigger("MakohaiSwim");
                    }
                }

                // Water scale: a uniform 0.9 on the body and a mirrored x on Visual. Leaving the
                // water sets these back to 0.7672051 and +1.347083.
                transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
                Visual.transform.localScale = new Vector3(-1.347083f, 1.347083f, 1.347083f);
                // Heading is only updated outside abilities, so an ability dash keeps the
                // direction Visual pointed when it began.
                if (!inSharkAbility && p.canMove)
                {
                    if (Input.GetAxisRaw("Horizontal") <= -0.2f || moveJoystick.Horizontal <= -0.2f)
                    {
                        Visual.transform.localRotation = Quaternion.Euler(-180, 0, -90);
                    }
                    else if (Input.GetAxisRaw("Horizontal") >= 0.2 || moveJoystick.Horizontal >= 0.2f)
                    {
                        Visual.transform.localRotation = Quaternion.Euler(Visual.transform.localRotation.x, 0, -90);
                    }

                    if (Input.GetAxisRaw("Horizontal") <= -0.2f || Input.GetAxisRaw("Horizontal") >= 0.2 || Input.GetAxisRaw("Vertical") <= -0.2f || Input.GetAxisRaw("Vertical") >= 0.2 || moveJoystick.Horizontal <= -0.2f || moveJoystick.Horizontal >= 0.2f || moveJoystick.Vertical <= -0.2f || moveJoystick.Vertical >= 0.2f)
                    {

                        // Magnitude is never negative, so this only checks for non-zero speed. The
                        // heading is the velocity angle: (0, 5) gives 90° and (-5, 0) gives 180°.
                        if (rb.velocity.magnitude > 0 || rb.velocity.magnitude < 0)
                        {

                            // This local variable shadows the roll-state field of the same name
                            // inside this block only.
                            Vector2 direction = rb.velocity;
                            float sk = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
                            transform.rotation = Quaternion.Euler(0, 0, sk);
                        }
                    }
                }
            }

            // Chain swinging: the player is attached to one segment and rides it.
            if (onLiane && currentLiane != null)
            {
                // Re-arms segment stepping once vertical input returns exactly to 0.
                if (Input.GetAxisRaw("Vertical") == 0 && moveJoystick.Vertical == 0)
                {
                    ControllerStickBack = true;
                }
                // Horizontal input adds a force of 10 to the grabbed segment only while its x
                // speed is within ±3, which caps how hard input can pump the swing.
                if (currentLiane.GetComponent<Rigidbody2D>().velocity.x < 3 && currentLiane.GetComponent<Rigidbody2D>().velocity.x > -3)
                {
                    if (Input.GetAxisRaw("Horizontal") > 0 || moveJoystick.Horizontal > 0)
                    {
                        currentLiane.GetComponent<Rigidbody2D>().AddForce(Vector2.right * 10);
                    }
                    else if (Input.GetAxisRaw("Horizontal") < 0 || moveJoystick.Horizontal < 0)
                    {
                        currentLiane.GetComponent<Rigidbody2D>().AddForce(-Vector2.right * 10);
                    }
                }
                // One step per push: down moves to the next index and up to the previous, clamped
                // to 0 and Count - 1. The keyboard axis reacts to any non-zero value, the joystick
                // only beyond ±0.3.
                if (Input.GetAxisRaw("Vertical") != 0 && ControllerStickBack == true || moveJoystick.Vertical != 0 && ControllerStickBack == true)
                {
                    // Down moves toward later children of the chain's parent, following hierarchy
                    // order.
                    if ((Input.GetAxisRaw("Vertical") < 0 && currentLianenTeilIndex < LianenTeile.Count - 1) || (moveJoystick.Vertical < -0.3f && currentLianenTeilIndex < LianenTeile.Count - 1))
                    {
                        currentLianenTeilIndex++;

                    }
                    if ((Input.GetAxisRaw("Vertical") > 0 && currentLianenTeilIndex > 0) || (moveJoystick.Vertical > 0.3f && currentLianenTeilIndex > 0))
                    {
                        currentLianenTeilIndex--;

                    }
                    ControllerStickBack = false;
                }



                // The player copies the segment's rotation and position every frame, so the chain
                // physics carries the body.
                transform.rotation = LianenTeile[currentLianenTeilIndex].transform.rotation;
                transform.position = LianenTeile[currentLianenTeilIndex].transform.position;







                // Jumping off restores gravity, Betterjump and attacks, and raises each segment's
                // angular drag to 3 (attach set it to 0.05) so the released chain settles.
                if (Input.GetKeyDown(p.save.JumpKey) || Input.GetButtonDown("ControllerJump"))
                {
                    rb.gravityScale = 1;
                    GetComponent<Betterjump>().enabled = true;
                    canAttack = true;
                    // The jump-off impulse is (3, 2) * 5 = (15, 10) when the facing code is 1, and
                    // (-15, 10) otherwise.
                    if (turndirectionController == 1)
                    {
                        foreach (GameObject t in LianenTeile)
                        {
                            t.GetComponent<Rigidbody2D>().angularDrag = 3;
                        }

                        TimerForLianen = 0;
                        onLiane = false;
                        currentLiane = null;


                        TestAnim.SetTrigger("Jump");
                        rb.velocity = Vector2.zero;
                        rb.AddForce(new Vector2(3, 2) * 5, ForceMode2D.Impulse);


                    }
                    else
                    {
                        foreach (GameObject t in LianenTeile)
                        {
                            t.GetComponent<Rigidbody2D>().angularDrag = 3;
                        }
                        TimerForLianen = 0;

                        onLiane = false;
                        currentLiane = null;
                        TestAnim.SetTrigger("Jump");
                        rb.velocity = Vector2.zero;
                        rb.AddForce(new Vector2(-3, 2) * 5, ForceMode2D.Impulse);
                    }
                }

            }
            else
            {
                // Counts up only while detached, feeding the re-grab delay.
                TimerForLianen += Time.deltaTime;
            }





            // A fully stopped body always drops the Running flag, even when the earlier running
            // check set it.
            if (rb.velocity == Vector2.zero)
            {
                TestAnim.SetBool("Running", false);
            }



            if (stopPlayer)
            {
                rb.velocity = Vector2.zero;
            }

            




            //Scytheirgendwas
            if (!swimming && Input.GetMouseButtonDown(1) && !onLiane && ScytheInHand && !onLeader && p.save.hasScytheThrow && p.canMove && !wallSliding && scytheStrikeTimer >= scytheStrikeCooldown || !swimming && Input.GetAxis("Right Trigger") != 0 && !onLiane && ScytheInHand && !onLeader && p.save.hasScytheThrow && p.canMove && !wallSliding && !ChargeParticles.isPlaying && scytheStrikeTimer >= scytheStrikeCooldown)
            {
                // Charging starts on a right-mouse press or a non-zero Right Trigger axis, on land
                // with the scythe in hand, not on a chain, climbing or wall sliding, with the
                // throw unlocked and the strike timer full. The trigger path also needs the charge
                // particles idle, so holding the trigger does not restart the charge each frame.
                inScytheStrike = true;
                TestAnim.SetTrigger("Charge");
                ChargeParticles.Play();

            }








            if (!swimming && Input.GetMouseButtonUp(1) && ScytheInHand  && !onLiane && p.canMove && !onLeader && !wallSliding && (TestAnim.GetCurrentAnimatorStateInfo(0).IsName("Maki Charge Anim") && ChargeParticles.isPlaying && !onLiane) || (!swimming && Input.GetAxis("Right Trigger") == 0 && !Input.GetMouseButton(1) && !onLiane && ScytheInHand && p.canMove && !onLeader && !wallSliding && TestAnim.GetCurrentAnimatorStateInfo(0).IsName("Maki Charge Anim") && ChargeParticles.isPlaying))
            {
                // Release fires only while the animator is in Maki Charge Anim and the particles
                // are playing. Releasing before that state is reached lets the later particle stop
                // end the charge without a throw.
                ChargeParticles.Stop();                                                                                                                        

                // The strike timer restarts, and the scythe spawns 0.2 s later through
                // ThrowUpScythe to line up with the ScytheUpThrow animation.
                if (p.save.hasScytheThrow)
                {
                    scytheStrikeTimer = 0;
                    TestAnim.SetTrigger("ScytheUpThrow");
                    Invoke("ThrowUpScythe", 0.2f);
                }
              
            }
            // The player is held still during the charge animation.
            if (TestAnim.GetCurrentAnimatorStateInfo(0).IsName("Maki Charge Anim"))
            {
                rb.velocity = Vector2.zero;
            }

            #region MaterElement
            // Slide particles follow wallSliding, starting and stopping only on a change to avoid
            // restarting the effect every frame.
            if (wallSliding && !slideParticles.isPlaying)
            {
                slideParticles.Play();
            }
            if(!wallSliding && slideParticles.isPlaying)
            {
                slideParticles.Stop();
            }
            #endregion

            // Touching ground, water or a wall restores the double jump.
            if (isGrounded || swimming || wallSliding)
            {
                doubleJump = true;
            }







        }




        // Stops the charge once neither trigger nor right mouse is held. It runs after the release
        // test, so a release this frame is still seen with the particles playing.
        if (Input.GetAxisRaw("Right Trigger") == 0 && ChargeParticles.isPlaying && !Input.GetMouseButton(1) && ChargeParticles.isPlaying)
        {
            ChargeParticles.Stop();
        }


        // Reapplied every frame because FixedUpdate writes FreezeRotation-only constraints on land
        // each physics step.
        if (inScytheStrike)
        {
            rb.velocity = Vector2.zero;
            rb.isKinematic = true;
            rb.constraints = RigidbodyConstraints2D.FreezePositionX;
        }
    }




    /// <summary>
    /// Called by Invoke after the release. The ScytheInHand guard means extra calls spawn no second
    /// scythe. The scythe appears one unit above the player and is given this object as its Player
    /// reference.
    /// </summary>
    public void ThrowUpScythe()
    {
        if (ScytheInHand)
        {
            ScytheInHand = false;
            GameObject s = Instantiate(ScytheForUpThrow, new Vector2(transform.position.x, transform.position.y + 1), Quaternion.identity);
            s.GetComponent<ScytheUpThrowAbility>().Player = this.transform.gameObject;
        }

    }




    /// <summary>
    /// Loads the scene at build index 2, replacing the current scene.
    /// </summary>
    public void toWaterWelt()
    {
        SceneManager.LoadScene(2);
    }
  



    /// <summary>
    /// Runs after Update each frame, bounding the velocities Update set: x stays within ±40 and y
    /// within -20 to 40, so a fall of -30 becomes -20.
    /// </summary>
    void LateUpdate()
    {
        rb.velocity = new Vector2(Mathf.Clamp(rb.velocity.x, -40, 40), Mathf.Clamp(rb.velocity.y, -20f, 40f));
    }

    /// <summary>
    /// Physics-step movement, skipped while canMove is false.
    /// </summary>
    void FixedUpdate()
    {



        if (p.canMove == true)
        {
            // Swimming velocity is the sum of the smoothed keyboard axis and the joystick times
            // swimSpeed. With both fully pushed right the result is 2 * swimSpeed.
            if (swimming && !sharkGetKnockback)
            {


                if (!inSharkAbility)
                {
                    rb.velocity = new Vector2((Input.GetAxis("Horizontal") + moveJoystick.Horizontal) * swimSpeed, (Input.GetAxis("Vertical") + moveJoystick.Vertical) * swimSpeed);
                }
                else
                {
                    // During an ability, speed is fixed along Visual's up axis: 25 for the Riffhai
                    // (only while its boost flag is set), 40 for the Makohai and 20 for the
                    // Hammerhai.
                    if (p.currentHai == Player.Haie.Riffhai && RiffhaiBoostBeimBiss == true)
                    {
                        rb.velocity = Visual.transform.up * 25;
                    }

                    if (p.currentHai == Player.Haie.Makohai)
                    {
                        rb.velocity = Visual.transform.up * 40;
                    }
                    if (p.currentHai == Player.Haie.Hammerhai)
                    {
                        rb.velocity = Visual.transform.up * 20;
                    }
                }







            }
            else if (!swimming)
            {


                // Roll step: counts dashTime down, blocks attacks and sets a fixed speed left or
                // right.
                if (p.canMove == true && !onLiane && direction != 0 && dashTime > 0)
                {
                    dashTime -= Time.deltaTime;
                    canAttack = false;

                    if (direction == 1)
                    {


                        rb.velocity = Vector2.left * dashSpeed;

                    }
                    else if (direction == 2)
                    {
                        rb.velocity = Vector2.right * dashSpeed;
                    }
                    // Each roll step switches to the roll collider, removes damage, moves the
                    // object to layer 21 and queues changeToWalkCollider 0.5 s later. The last
                    // restore therefore lands 0.5 s after the final roll step, and with a roll
                    // longer than 0.5 s the earlier ones fire mid-roll until the next step
                    // switches back.
                    switchCollider("Roll");
                    p.canBeDamaged = false;
                    this.transform.gameObject.layer = 21;
                    Invoke("changeToWalkCollider", 0.5f);

                }
                // Written every land step, which replaces any position freeze until Update
                // reapplies it.
                rb.constraints = RigidbodyConstraints2D.FreezeRotation;



                Visual.transform.localRotation = Quaternion.Euler(0, 0, 0);







            }
            // Shark knockback overrides both swim input and ability speed while active.
            if (sharkGetKnockback)
            {
                rb.velocity = sharkKnockBackDirection * 0.5f;

            }









        }
    

        



    }



    /// <summary>
    /// Pushes the player away from other with an impulse of 10 along the normalised offset and
    /// blocks input for 0.2 s. Movement only comes back while lifeSaved is above zero, so at zero
    /// the player stays locked.
    /// </summary>
    public IEnumerator GetKnockback(GameObject other)
    {




        // The z part of the offset is carried into the 2D force unused, since the impulse is
        // applied to a Rigidbody2D.
        Vector3 knockbackvector = this.transform.position - other.transform.position;
        knockbackvector.Normalize();
        p.canMove = false;
        rb.velocity = Vector2.zero;
        rb.AddForce(knockbackvector * 10, ForceMode2D.Impulse);


        yield return new WaitForSeconds(0.2f);


        if (p.save.lifeSaved > 0)
        {
            p.canMove = true;
        }
    }

    /// <summary>
    /// Runs once at a time: a second call during the 0.3 s window does nothing, so the first
    /// captured direction is kept.
    /// </summary>
    public IEnumerator GetKnockbackAsShark()
    {
        if (!sharkGetKnockback)
        {
            // The reversed current velocity becomes the bounce direction, which FixedUpdate halves
            // while the flag is set.
            sharkKnockBackDirection = -rb.velocity;
            rb.velocity = Vector2.zero;
            sharkGetKnockback = true;
            yield return new WaitForSeconds(0.3f);
            sharkGetKnockback = false;
        }
        
    }

    /// <summary>
    /// Does nothing when input is already blocked. Otherwise it pushes the player back from the
    /// facing direction with (±10, 8), plays Roll and uses layer 21 for half a second.
    /// </summary>
    public IEnumerator KnockBackAfterScytheStrike()
    {
        if (p.canMove)
        {

            


            p.canMove = false;
            rb.velocity = Vector2.zero;
            // A negative scale faces left, so the push goes right, and the other way round.
            if (transform.localScale.x < 0)
            {
                rb.AddForce(new Vector2(10, 8), ForceMode2D.Impulse);
            }
            else
            {
                rb.AddForce(new Vector2(-10, 8), ForceMode2D.Impulse);
            }

            TestAnim.SetTrigger("Roll");
            transform.gameObject.layer = 21;

            // Realtime wait, so the half second is not stretched or shortened by Time.timeScale.
            yield return new WaitForSecondsRealtime(0.5f);

            if (p.save.lifeSaved > 0)
            {
                p.canMove = true;
            }

            // Restores the same layer that changeToWalkCollider uses after a roll.
            transform.gameObject.layer = 10;

        }
    }
    #region Turndir
    /// <summary>
    /// Faces right without input checks or dust. turnLeft mirrors it with -xScale.
    /// </summary>
    public void turnRight()
    {
        turndirectionController = 0;
        Vector3 rt = transform.localScale;

        rt.x = xScale;

        xScaleToRot = xScale;

        transform.localScale = rt;
    }
    public void turnLeft()
    {
        turndirectionController = 1;
        Vector3 rt = transform.localScale;
        rt.x = -xScale;

        xScaleToRot = -xScale;

        transform.localScale = rt;
    }
    #endregion
    #region StopPlayer
    /// <summary>
    /// Zeroes velocity now and keeps it zero every frame until PlayerMoveAgain, a jump press or a
    /// roll clears stopPlayer.
    /// </summary>
    public void StopPlayer()
    {
        rb.velocity = Vector2.zero;
        stopPlayer = true;
    }
    public void PlayerMoveAgain()
    {
        stopPlayer = false;
    }
    #endregion

    public void canAttackAgain()
    {
        canAttack = true;
    }


    #region LetPlayer
    public void LetPlayerMoveMidAirAgain()
    {
        canMoveMidAir = true;
    }
    #endregion

    /// <summary>
    /// Finds the UI Manager by name on each call and returns false as soon as any listed blocking
    /// UI object is active. An empty list returns true.
    /// </summary>
    public bool noImportantUIisOpen()
    {
        foreach (GameObject ui in GameObject.Find("UI Manager").GetComponent<UIManager>().UIThatBlocksMovement)
        {
            if (ui.activeInHierarchy)
            {
                return false;
            }
        }
        return true;
    }

    #region FlipDirection

    /// <summary>
    /// Toggles facing only when the player can move and is on land, spawning a dust puff on the
    /// ground as the input-driven turns do.
    /// </summary>
    public void FlipDirection()
    {
        if (p.canMove && !swimming)
        {

       
        if (turndirectionController == 1)
        {
            turndirectionController = 0;
            Vector3 rt = transform.localScale;

            rt.x = xScale;

            transform.localScale = rt;
            if (isGrounded)
            {
                Instantiate(DustVFXRight, DustPosRunning.position, Quaternion.identity);
            }
        }
        else if (turndirectionController == 0)
        {
            turndirectionController = 1;
            Vector3 rt = transform.localScale;
            rt.x = -xScale;

            transform.localScale = rt;
            if (isGrounded)
            {
                GameObject d = Instantiate(DustVFXLeft, DustPosRunning.position, Quaternion.identity);
                d.transform.localScale = new Vector3(-2, 2, 2);
            }
        }
        }
    }

    #endregion

    /// <summary>
    /// Target of the delayed Invoke calls that follow a roll, a wall contact or a chain grab.
    /// </summary>
    public void enableDash()
    {
        canDash = true;
    }


    #region Fishing

    /// <summary>
    /// Makes the body kinematic and disables the capsule so nothing pushes the player. EndFishing
    /// undoes both.
    /// </summary>
    public void StartFishing()
    {
        rb.isKinematic = true;
        PlayerCollider.enabled = false;
    }
    public void EndFishing()
    {
        rb.isKinematic = false;
        PlayerCollider.enabled = true;
    }

    #endregion


    /// <summary>
    /// Contact damage from solid collisions. The trigger handler below repeats the same rules for
    /// trigger colliders.
    /// </summary>
    void OnCollisionEnter2D(Collision2D collision)
    {
        if (!p.isDead)
        {

            // Death-tagged objects start the Player death coroutine unless sittingInMinecart is
            // set.
            if (collision.gameObject.CompareTag("Death") && !sittingInMinecart)
            {
                p.StartCoroutine(p.Death());
            }



            // Boss contact deals 2 without checking canBeDamaged, so rolling does not protect
            // against it.
            if (collision.gameObject.CompareTag("Boss"))
            {
                p.Hurt(2);

                StartCoroutine(GetKnockback(collision.gameObject));
            }
            if (collision.gameObject.CompareTag("Bat") && p.canBeDamaged)
            {
                p.Hurt(1);

                StartCoroutine(GetKnockback(collision.gameObject));
            }

            // An Enemy carrying both SkelettAI and AI_SpeerSkelett passes both checks and is hurt
            // twice, with two knockbacks.
            if (collision.gameObject.CompareTag("Enemy"))
            {
                if (collision.gameObject.GetComponent<SkelettAI>() && p.canBeDamaged)
                {
                    p.Hurt(1);

                    StartCoroutine(GetKnockback(collision.gameObject));
                }

                if (collision.gameObject.GetComponent<AI_SpeerSkelett>() && p.canBeDamaged)
                {
                    p.Hurt(1);

                    StartCoroutine(GetKnockback(collision.gameObject));
                }
            }
        }
    }

    /// <summary>
    /// Handles entering hide layers, chains, climbable objects, water and damaging objects. One
    /// collider can match several of these.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D other)
    {
        #region HitSpecialLayer 
        // The tilemap goes fully transparent while the player is inside, and the exit handler
        // makes it opaque again.
        if (other.gameObject.CompareTag("HideLayer"))
        {
            other.gameObject.GetComponent<UnityEngine.Tilemaps.Tilemap>().color = new Color(255, 255, 255, 0);
        }
        #endregion





        // Grabbing a chain needs the player to be detached and 0.2 s past the last jump-off.
        // Gravity and Betterjump are switched off so the segment alone positions the player.
        if (other.gameObject.CompareTag("Liane") && onLiane == false && TimerForLianen >= TimeBetweenLianen)
        {
            ChargeParticles.Stop();
            rb.gravityScale = 0;
            GetComponent<Betterjump>().enabled = false;
            rb.velocity = Vector2.zero;
            GameObject.FindWithTag("Sound").GetComponent<SoundManager>().KetteSchwung(transform.position);
            TestAnim.SetTrigger("Swing");

            // The grabbed segment's parent must hold every segment as a direct child. IndexOf then
            // finds the grabbed one so the player starts on it.
            LianenTeile.Clear();
            foreach (Transform t in other.gameObject.transform.parent.gameObject.transform)
            {
                LianenTeile.Add(t.gameObject);
            }

            currentLianenTeilIndex = LianenTeile.IndexOf(other.gameObject);

            foreach (GameObject t in LianenTeile)
            {

                // Low angular drag and zero velocities let the chain start swinging cleanly from
                // rest.
                t.GetComponent<Rigidbody2D>().angularDrag = 0.05f;
                t.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            }




            onLiane = true;


            currentLiane = other.gameObject;



            #region RESET
            // Grabbing cancels any roll, so FixedUpdate stops driving roll velocity on the chain.
            direction = 0;
            Invoke("enableDash", dashCooldown);
            dashTime = startDashTime;
            #endregion

            // A nearly still segment (x speed within ±2) gets a 25-unit impulse in the held
            // direction so the swing starts at once.
            if (currentLiane.GetComponent<Rigidbody2D>().velocity.x < 2 && currentLiane.GetComponent<Rigidbody2D>().velocity.x > -2)
            {
                currentLiane.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
                if (Input.GetAxisRaw("Horizontal") > 0 || moveJoystick.Horizontal > 0)
                {

                    currentLiane.GetComponent<Rigidbody2D>().AddForce(Vector2.right * 25, ForceMode2D.Impulse);
                }
                else if (Input.GetAxisRaw("Horizontal") < 0 || moveJoystick.Horizontal < 0)
                {

                    currentLiane.GetComponent<Rigidbody2D>().AddForce(-Vector2.right * 25, ForceMode2D.Impulse);
                }
            }

        }

        // Only remembered here. Climbing starts in Update once vertical input is held.
        if (other.gameObject.CompareTag("Leiter"))
        {
            currentLeiter = other.gameObject;

        }

        // Entering water switches to the swimming form unless already swimming or within the 0.2 s
        // debounce.
        if (other.gameObject.CompareTag("Water"))
        {
            
            if (!swimming && canCollideWithWater == true)
            {
                bubbleTrail.Play();
                ChargeParticles.Stop();


                #region PlayerIsInMiddleOfTile
                // The player is nudged half a unit into the water: down for horizontal water, and
                // toward the water object's x for vertical water.
                if (other.gameObject.GetComponent<WaterType>().dir == WaterType.direction.horizontal)
                {

                    transform.position = new Vector2(transform.position.x, transform.position.y - 0.5f);
                }
                else if (other.gameObject.GetComponent<WaterType>().dir == WaterType.direction.vertical)
                {
                    if (transform.position.x > other.gameObject.transform.position.x)
                    {
                        transform.position = new Vector2(transform.position.x - 0.5f, transform.position.y);
                    }
                    if (transform.position.x < other.gameObject.transform.position.x)
                    {
                        transform.position = new Vector2(transform.position.x + 0.5f, transform.position.y);
                    }
                }
                #endregion

                // Mobile controls switch to the shark set, and the aim joystick is hidden and
                // reset.
                SharkAbilityBtn.gameObject.SetActive(true);
                FightBtnMobile.gameObject.SetActive(false);
                JumpBtnMobile.gameObject.SetActive(false);
                DashBtnMobile.gameObject.SetActive(false);
                aimJoystick.gameObject.SetActive(false);
                aimJoystick.ResetJoystick();
                GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Maki_JumpIntoWater(transform.position);
                canCollideWithWater = false;
                Invoke("ActivateCollider", 0.2f);
                // The shark collider is set before swimming is raised. The shark case ignores
                // swimming anyway, while the walk and roll cases refuse to change the shape in
                // water.
                SwitchToSharkCollider();
                swimming = true;

                // The swim speed comes from the chosen shark kind. If none of the three matches,
                // swimSpeed keeps its previous value.
                if (p.currentHai == Player.Haie.Riffhai)
                {
                    swimSpeed = RiffHaiSpeed;
                    TestAnim.SetTrigger("RiffhaiSwim");
                }
                if (p.currentHai == Player.Haie.Hammerhai)
                {
                    swimSpeed = HammerHeadSpeed;
                    TestAnim.SetTrigger("HammerhaiSwim");
                }
                if (p.currentHai == Player.Haie.Makohai)
                {
                    swimSpeed = makoSharkSpeed;
                    TestAnim.SetTrigger("MakohaiSwim");
                }
                


                Instantiate(BubbleExplos, new Vector2(transform.position.x, transform.position.y - 1), Quaternion.Euler(-90, 0, 0));
               
                Instantiate(Splash, new Vector2(transform.position.x, transform.position.y - 0.5f), Quaternion.identity);
                
                // Zero gravity and no Betterjump leave vertical motion entirely to FixedUpdate's
                // swim velocity.
                rb.gravityScale = 0;
                GetComponent<Betterjump>().enabled = false;
                TimerWaterEnters = 0;
            }








        }

        // Same damage rules as OnCollisionEnter2D, applied to trigger colliders.
        if (other.gameObject.CompareTag("Boss"))
        {
            p.Hurt(2);
            StartCoroutine(GetKnockback(other.gameObject));
        }
        if (other.gameObject.CompareTag("Bat") && p.canBeDamaged)
        {
            p.Hurt(1);

            StartCoroutine(GetKnockback(other.gameObject));
        }

        if (other.gameObject.CompareTag("Enemy"))
        {
            if (other.gameObject.GetComponent<SkelettAI>() && p.canBeDamaged)
            {
                p.Hurt(1);

                StartCoroutine(GetKnockback(other.gameObject));
            }

            if (other.gameObject.GetComponent<AI_SpeerSkelett>() && p.canBeDamaged)
            {
                p.Hurt(1);

                StartCoroutine(GetKnockback(other.gameObject));
            }
        }
    }
    /// <summary>
    /// Schedules dash recovery after dashCooldown for callers that cancel a roll from outside.
    /// </summary>
    public void InvokeTOCancelDash()
    {
        Invoke("enableDash", dashCooldown);
    }
    /// <summary>
    /// Fallback while overlapping water without swimming, for example re-entering during the 0.2 s
    /// debounce after leaving. It raises swimming, effects and the shark collider with zero
    /// gravity, but sets no swim speed or mobile buttons, so swimSpeed keeps its last value.
    /// </summary>
    private void OnTriggerStay2D(Collider2D collision)
    {
        // The debounce flag is not checked here, so this path can start swimming while the enter
        // handler is still blocked.
        if (collision.gameObject.CompareTag("Water") && !swimming)
        {
            GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Maki_JumpIntoWater(transform.position);
            canCollideWithWater = false;
            Invoke("ActivateCollider", 0.2f);
            swimming = true;

            if (p.currentHai == Player.Haie.Riffhai)
            {

                TestAnim.SetTrigger("RiffhaiSwim");
            }
            if (p.currentHai == Player.Haie.Hammerhai)
            {

                TestAnim.SetTrigger("HammerhaiSwim");
            }
            if (p.currentHai == Player.Haie.Makohai)
            {

                TestAnim.SetTrigger("MakohaiSwim");
            }

            Instantiate(BubbleExplos, new Vector2(transform.position.x, transform.position.y - 1), Quaternion.Euler(-90, 0, 0));
            Instantiate(Splash, new Vector2(transform.position.x, transform.position.y - 0.5f), Quaternion.identity);
            switchCollider("Shark");
            rb.gravityScale = 0;
            TimerWaterEnters = 0;
        }

    }
    /// <summary>
    /// Leaving triggers: restores hidden tilemaps, ends climbing and switches back from water to
    /// land.
    /// </summary>
    private void OnTriggerExit2D(Collider2D collision)
    {

        // Restores full opacity on the tilemap that was hidden on entry.
        if (collision.gameObject.CompareTag("HideLayer"))
        {
            collision.gameObject.GetComponent<UnityEngine.Tilemaps.Tilemap>().color = new Color(255, 255, 255, 255);
        }


        // Leaving the climbable object ends climbing, restores animator speed and forgets the
        // object, so Update stops snapping the player's x to it.
        if (collision.gameObject.CompareTag("Leiter"))
        {
            onLeader = false;
            TestAnim.SetTrigger("StopClimb");
            TestAnim.speed = 1;
            currentLeiter = null;

        }














        // Leaving water is handled only while swimming, so the exit runs once per swim.
        if (collision.gameObject.CompareTag("Water") && swimming == true)
        {
            bubbleTrail.Stop();
            ChargeParticles.Stop();


            #region PlayerIsInMiddleOfTile
            // Nudges the player half a unit up, and for vertical water also half a unit further
            // out on the side they are leaving.
            if (collision.gameObject.GetComponent<WaterType>().dir == WaterType.direction.horizontal)
            {

                transform.position = new Vector2(transform.position.x, transform.position.y + 0.5f);
            }
            else if (collision.gameObject.GetComponent<WaterType>().dir == WaterType.direction.vertical)
            {
                if (transform.position.x > collision.gameObject.transform.position.x)
                {
                    transform.position = new Vector2(transform.position.x + 0.5f, transform.position.y + 0.5f);
                }
                if (transform.position.x < collision.gameObject.transform.position.x)
                {
                    transform.position = new Vector2(transform.position.x - 0.5f, transform.position.y + 0.5f);
                }
            }
            #endregion

            // Mobile controls return to the land set.
            SharkAbilityBtn.gameObject.SetActive(false);
            FightBtnMobile.gameObject.SetActive(true);
            JumpBtnMobile.gameObject.SetActive(true);
            DashBtnMobile.gameObject.SetActive(true);
            GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Maki_JumpIntoWater(transform.position);
            // Starts the debounce so the trigger-enter handler cannot re-enter the water for 0.2
            // s.
            canCollideWithWater = false;
            Invoke("ActivateCollider", 0.2f);

            // swimming must be false before SwitchToHumanCollider, because the walk preset is
            // ignored while swimming.
            swimming = false;
            SwitchToHumanCollider();

            rb.gravityScale = 1;
            GetComponent<Betterjump>().enabled = true;
            rb.velocity = Vector2.zero;

            // transform.right still follows the swim heading, because Update only snaps rotation
            // back on the next frame. Each shark kind therefore launches out along the direction
            // it was swimming: 25 for the Riffhai, 30 for the Makohai and 20 for the Hammerhai.
            if (p.currentHai == Player.Haie.Riffhai)
            {
                rb.AddForce(transform.right * 25, ForceMode2D.Impulse);
            }
            if (p.currentHai == Player.Haie.Makohai)
            {
                rb.AddForce(transform.right * 30, ForceMode2D.Impulse);
            }
            if (p.currentHai == Player.Haie.Hammerhai)
            {
                rb.AddForce(transform.right * 20, ForceMode2D.Impulse);
            }

            // Restores the land scales, then faces the way the input points.
            Visual.transform.localScale = new Vector3(1.347083f, 1.347083f, 1.347083f);
            TestAnim.SetTrigger("OutWater");

            Instantiate(BubbleExplos, new Vector2(transform.position.x, transform.position.y + 0.5f), Quaternion.Euler(-90, 0, 0));

            transform.localScale = new Vector3(0.7672051f, 0.7672051f, 0.7672051f);

            Instantiate(Splash, new Vector2(transform.position.x, transform.position.y - 1), Quaternion.identity);


            // After the reset the scale is positive, so left input flips it negative and right
            // input keeps it positive.
            if (Input.GetAxisRaw("Horizontal") < 0 || moveJoystick.Horizontal < 0)
            {
                if (transform.localScale.x > 0)
                {
                    transform.localScale = new Vector2(-transform.localScale.x, transform.localScale.y);
                }
            }
            if (Input.GetAxisRaw("Horizontal") > 0 || moveJoystick.Horizontal > 0)
            {
                transform.localScale = new Vector2(Mathf.Abs(transform.localScale.x), transform.localScale.y);
            }
            // Ends any ability: hides the ability hitbox and clears both ability flags.
            FindObjectOfType<FootStepSFXScript>().AbilityHitbox.SetActive(false);
            inSharkAbility = false;
            RiffhaiBoostBeimBiss = false;
        }

    }

    /// <summary>
    /// Same switch back to the land form as leaving water, without the position nudge, debounce,
    /// exit impulse or splash effects.
    /// </summary>
    public void TurnIntoDemonForm()
    {
        bubbleTrail.Stop();
        ChargeParticles.Stop();
        SharkAbilityBtn.gameObject.SetActive(false);
        FightBtnMobile.gameObject.SetActive(true);
        JumpBtnMobile.gameObject.SetActive(true);
        DashBtnMobile.gameObject.SetActive(true);
        //Wasserverlassen UI
        swimming = false;
        // Called after swimming is cleared so the walk preset is actually applied.
        SwitchToHumanCollider();
        rb.gravityScale = 1;
        GetComponent<Betterjump>().enabled = true;
        rb.velocity = Vector2.zero;

        
        Visual.transform.localScale = new Vector3(1.347083f, 1.347083f, 1.347083f);
        TestAnim.SetTrigger("OutWater");



        transform.localScale = new Vector3(0.7672051f, 0.7672051f, 0.7672051f);

        if (Input.GetAxisRaw("Horizontal") < 0 || moveJoystick.Horizontal < 0)
        {
            if (transform.localScale.x > 0)
            {
                transform.localScale = new Vector2(-transform.localScale.x, transform.localScale.y);
            }
        }
        if (Input.GetAxisRaw("Horizontal") > 0 || moveJoystick.Horizontal > 0)
        {
            transform.localScale = new Vector2(Mathf.Abs(transform.localScale.x), transform.localScale.y);
        }
        FindObjectOfType<FootStepSFXScript>().AbilityHitbox.SetActive(false);
        inSharkAbility = false;
        RiffhaiBoostBeimBiss = false;
    }

    #region SwitchColliderFunction
    /// <summary>
    /// Named wrappers around switchCollider so other components and animation events can pick a
    /// preset without a string.
    /// </summary>
    public void SwitchToSharkCollider()
    {
        switchCollider("Shark");
    }
    public void SwitchToScytheStrikerCollider()
    {
        switchCollider("ScytheStrike");
    }
    public void SwitchToHumanCollider()
    {
        switchCollider("Walk");
    }
    /// <summary>
    /// Invoked 0.2 s after entering or leaving water, ending the water-entry debounce.
    /// </summary>
    public void ActivateCollider()
    {
        canCollideWithWater = true;
    }

    /// <summary>
    /// Ends roll protection: layer 10 and damage are always restored, but the walk collider only on
    /// land, so a roll into water keeps the shark shape.
    /// </summary>
    public void changeToWalkCollider()
    {
        transform.gameObject.layer = 10;
        p.canBeDamaged = true;


        if (!swimming)
        {
            switchCollider("Walk");
            transform.gameObject.layer = 10;
        }
    }

    #endregion
    /// <summary>
    /// Applies one of four named size and offset presets to the capsule. Any other string leaves
    /// the collider as it is.
    /// </summary>
    public void switchCollider(string Type)
    {
        switch (Type)
        {
            case "Walk":
                // Walk and roll are refused while swimming, so the shark shape survives roll
                // restores in water.
                if (!swimming)
                {
                    PlayerCollider.size = walkColliderSize;
                    PlayerCollider.offset = walkColliderOffset;
                }

                break;

            case "Roll":
                if (!swimming)
                {
                    PlayerCollider.size = rollColliderSize;
                    PlayerCollider.offset = rollColliderOffset;
                }
                break;



            // The shark preset applies regardless of swimming, so it can be set before the flag is
            // raised.
            case "Shark":
                

                PlayerCollider.size = sharkColliderSize;
                PlayerCollider.offset = sharkColliderOffset;

                break;
            // The scythe-strike preset also moves the object to layer 21, the same layer used
            // during a roll.
            case "ScytheStrike":




                transform.gameObject.layer = 21;
                PlayerCollider.size = scytheStrikeColliderSize;
                PlayerCollider.offset = scytheStrikeColliderOffset;

                break;
        }
    }
}
