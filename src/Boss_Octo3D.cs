/*
 * Runs a 3D octopus boss fight as a loop of phases. The phases hand off to each other through
 * coroutines, physics triggers and boolean flags. Wall charges repeat until a counter reaches
 * three; the boss then swims to the arena middle, rises to height 64 and raises the statues. Once
 * no statue tentacle is active it drops into the water and runs the tentacle-wheel ink barrage,
 * which ends in a new charge. Touching a water bomb launches it, and the landing stuns it for
 * seven seconds before it heads back to the middle. FixedUpdate turns flags such as
 * chargeAtPlayer, moveTowardsMid and flyUpBeforeStatuen into Rigidbody velocities, while Update
 * and the trigger callbacks clear them and start the next coroutine.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Boss_Octo3D : MonoBehaviour
{
    public Transform[] ShotPos1;
    public Transform[] ShotPos2;
    public GameObject StoneBullet;

    /// <summary>
    /// Tentacles shown while the boss waits, aims or is stunned; each phase switch decides which of
    /// these, SchwimmTentakel and the wheel animators are visible.
    /// </summary>
    public GameObject[] IdleTentakel;
    /// <summary>
    /// Swimming tentacles, shown with the Schwimmen trigger while charging or moving to the middle.
    /// </summary>
    public GameObject[] SchwimmTentakel;
    public GameObject Bullet;

    public Animator KopfAnim;

    public Transform player;
    /// <summary>
    /// Read in FixedUpdate, which turns the boss flat toward the player every physics step while
    /// this is set.
    /// </summary>
    public bool lookAtPlayer;
    /// <summary>
    /// While set, FixedUpdate drives the boss along its facing at 125 units per second until a wall
    /// trigger clears it.
    /// </summary>
    public bool chargeAtPlayer;

    public bool canBeDamaged;
    public GameObject[] MeshObjects;

    /// <summary>
    /// True from the landing after a bomb launch until Stunned finishes; while set, bomb hits and
    /// contact damage to the player are ignored.
    /// </summary>
    public bool stunned;

    /// <summary>
    /// Set two seconds after the bomb impulse; the next water surface trigger turns it into the
    /// stun.
    /// </summary>
    public bool flyAfterBomb;

    //HP
    public Slider healthBar;
    public int maxLife;
    /// <summary>
    /// Filled from maxLife in Start and lowered by Hurt; Update copies it to the health bar every
    /// frame.
    /// </summary>
    public int life;

    //Stunned:
    public float BombForceMultiplier;
    /// <summary>
    /// Direction handed in with the bomb hit, scaled by BombForceMultiplier into one impulse in
    /// GegenBombeGeschwommen.
    /// </summary>
    public Vector3 currentExplosionForce;
    public WasserBombe currentBomb;
    /// <summary>
    /// While true, reaching the arena water wall does not stop a charge; the landing after a bomb
    /// launch clears it.
    /// </summary>
    public bool GeradGegenBombeGeschwommen;
    public ParticleSystem RauchVFX;
    public GameObject WaterSplashVFX;

    //Mitte:
    public Transform MittelPunkt;
    /// <summary>
    /// FixedUpdate steers toward MittelPunkt while this is set, and Update clears it once the boss
    /// is within one unit horizontally.
    /// </summary>
    public bool moveTowardsMid;

    public bool fallDownWhenStatuenKaputt;
    public bool flyUpBeforeStatuen;

    /// <summary>
    /// Counts wall hits since the last trip to the middle; see the wall branch of OnTriggerEnter.
    /// </summary>
    public int ausgeführteChargesInCombo;

    //TentakelRad:
    public GameObject RotationsTentakel;
    public Animator[] RotationsTentakelAnims;
    public bool rotateTentakel;
    public GameObject HeadObj;
    /// <summary>
    /// Hidden for the wheel attack and after a bomb hit, and shown again at the start of every
    /// charge.
    /// </summary>
    public GameObject[] WasserBomben;
    public bool huntMaki;

    //OktopusForm:
    public GameObject OktopusForm;
    /// <summary>
    /// In the normal pose normalColl is on and TentakelRadColl off, in the wheel pose the reverse;
    /// during a bomb launch both stay off for two seconds.
    /// </summary>
    public CapsuleCollider normalColl;
    public SphereCollider TentakelRadColl;

    public GameObject InkBullet_Up;
    public GameObject InkBulletVisir;
    public Transform ShootPoint;
    public Transform StoneSpawnPos;
    /// <summary>
    /// The statues raised at the top of the climb; StatueKaputt checks their tentacles to see if
    /// any statue is still standing.
    /// </summary>
    public Octo3D_HeilStatue_Kopf[] statuen;
    void Start()
    {
        // Puts the boss at water level, the same height the landing after the statue phase snaps
        // back to.
        transform.position = new Vector3(transform.position.x, 1.15f, transform.position.z);
        StartCoroutine(activateTentakels());

        // The health bar range is set once here, so changing maxLife later does not rescale it.
        life = maxLife;
        healthBar.maxValue = maxLife;
    }

    // Update is called once per frame
    void Update()
    {
        healthBar.value = life;

        // Distance uses the boss's own height for the middle point, so only horizontal distance
        // counts: at (0.6, 1.15, 0.6) with the middle at the origin the distance is about 0.85, so
        // the swim ends.
        if (moveTowardsMid && Vector3.Distance(transform.position, new Vector3(MittelPunkt.position.x, transform.position.y, MittelPunkt.position.z)) <= 1)
        {
            moveTowardsMid = false;
            GetComponent<Rigidbody>().velocity = Vector3.zero;
            // Zeroing velocity here only holds because moveTowardsMid was cleared first; otherwise
            // FixedUpdate would set the swim speed again.
            StartCoroutine(CreateSteinRing());
        }

        // 64 is the height at which the climb stops and the statues are raised.
        if (flyUpBeforeStatuen && transform.position.y >= 64)
        {
            flyUpBeforeStatuen = false;
            ObenAngelangt();
        }
    }

    /// <summary>
    /// Shows the idle tentacles one at a time, 0.1 seconds apart.
    /// </summary>
    public IEnumerator activateTentakels()
    {
        foreach (GameObject tentakel in IdleTentakel)
        {
            tentakel.SetActive(true);
            yield return new WaitForSeconds(0.1f);
        }
    }

    /// <summary>
    /// Tentacle-wheel attack started by the landing after the statues. It hides the bombs, swaps to
    /// the wheel collider and spins the wheel, then fires eight ink volleys and restores the normal
    /// pose. It ends by starting a new charge, so a StopAllCoroutines elsewhere cuts the loop here.
    /// </summary>
    public IEnumerator TentakelRad()
    {
        yield return new WaitForSeconds(1);

        KopfAnim.SetTrigger("Idle");

        foreach(Animator anim in RotationsTentakelAnims)
        {
            anim.gameObject.SetActive(true);
            anim.SetTrigger("TentakelRad");
        }
        foreach(GameObject tentakel in SchwimmTentakel)
        {
            tentakel.SetActive(false);
        }
        foreach(GameObject tentakel in IdleTentakel)
        {
            tentakel.SetActive(false);
        }

        // Kinematic keeps physics from moving the boss while it stands still for the barrage.
        GetComponent<Rigidbody>().isKinematic = true;

        // The first bomb's state stands for the whole set, since every path in this class shows or
        // hides all of them together.
        if (WasserBomben[0].activeInHierarchy)
        {
            foreach (GameObject WasserBombe in WasserBomben)
            {
                WasserBombe.GetComponent<Animator>().SetTrigger("Out");
            }
        }
        // The half-second wait lets the Out animation play before the bombs are hidden.
        yield return new WaitForSeconds(0.5f);

        if (WasserBomben[0].activeInHierarchy)
        {
            foreach (GameObject WasserBombe in WasserBomben)
            {
                WasserBombe.SetActive(false);
            }
        }
        yield return new WaitForSeconds(0.5f);

        TentakelRadColl.enabled = true;
        normalColl.enabled = false;
        rotateTentakel = true;

        yield return new WaitForSeconds(0.5f);

        KopfAnim.SetTrigger("KopfNachOben");

        yield return new WaitForSeconds(1);

        // Each volley takes 0.8 + 0.4 seconds, so eight volleys last 9.6 seconds: a bullet fired
        // upward from ShootPoint, then a marker placed at the player's current x and z at height
        // 0.4.
        for (int i = 0; i < 8; i++)
        {
            KopfAnim.SetTrigger("Shoot");
            FindObjectOfType<SoundManager>().Octo_AttackScream();
            yield return new WaitForSeconds(0.8f);
            Instantiate(InkBullet_Up, ShootPoint.position, Quaternion.identity);
            yield return new WaitForSeconds(0.4f);
            Instantiate(InkBulletVisir, new Vector3(player.position.x, 0.4f, player.position.z), Quaternion.Euler(-90, 0, 0));
        }

        // The spin stops half a second before the colliders swap back.
        rotateTentakel = false;
        yield return new WaitForSeconds(0.5f);

        normalColl.enabled = true;
        TentakelRadColl.enabled = false;

        foreach (Animator anim in RotationsTentakelAnims)
        {
            anim.SetTrigger("TentakelRadEnd");
        }

        KopfAnim.SetTrigger("KopfNachUnten");

        yield return new WaitForSeconds(1);

        foreach (Animator anim in RotationsTentakelAnims)
        {
            anim.gameObject.SetActive(false);
        }

        // Ends the wheel phase by starting the charge cycle again.
        StartCoroutine(ChargeTowardsPlayer());
    }

    /// <summary>
    /// Resets to the normal pose, shows the bombs and aims at the player for three seconds. It then
    /// swaps to the swimming tentacles and starts the dash, which runs until a wall trigger stops
    /// it.
    /// </summary>
    public IEnumerator ChargeTowardsPlayer()
    {
        KopfAnim.SetTrigger("Idle");

        foreach (GameObject tentakel in IdleTentakel)
        {
            tentakel.SetActive(true);
        }
        foreach (Animator anim in RotationsTentakelAnims)
        {
            anim.gameObject.SetActive(false);
        }
        foreach (GameObject tentakel in SchwimmTentakel)
        {
            tentakel.SetActive(false);
        }
        foreach (GameObject WasserBombe in WasserBomben)
        {
            WasserBombe.SetActive(true);
        }

        // Non-kinematic is needed here because the charge moves the boss by setting Rigidbody
        // velocity.
        GetComponent<Rigidbody>().isKinematic = false;

        normalColl.enabled = true;
        TentakelRadColl.enabled = false;
        lookAtPlayer = true;


        yield return new WaitForSeconds(3);

        KopfAnim.SetTrigger("Charging");

        foreach (GameObject tentakel in SchwimmTentakel)
        {
            tentakel.SetActive(true);
            tentakel.GetComponent<Animator>().SetTrigger("Schwimmen");
        }
        foreach (GameObject tentakel in IdleTentakel)
        {
            tentakel.SetActive(false);
        }
        foreach (Animator anim in RotationsTentakelAnims)
        {
            anim.gameObject.SetActive(false);
        }
        // Turning stops as the dash starts, so the heading set during the aim holds for the whole
        // charge.
        lookAtPlayer = false;
        chargeAtPlayer = true;
    }

    /// <summary>
    /// Starts the swim to the middle, where Update detects arrival and starts CreateSteinRing.
    /// </summary>
    public IEnumerator MoveTowardsMiddleBeforeSpawnRings()
    {
        KopfAnim.SetTrigger("Idle");

        foreach (GameObject tentakel in SchwimmTentakel)
        {
            tentakel.SetActive(true);
            tentakel.GetComponent<Animator>().SetTrigger("Schwimmen");
        }
        foreach (Animator anim in RotationsTentakelAnims)
        {
            anim.gameObject.SetActive(false);
        }
        foreach (GameObject tentakel in IdleTentakel)
        {
            tentakel.SetActive(false);
        }

        GetComponent<Rigidbody>().isKinematic = false;

        normalColl.enabled = true;
        TentakelRadColl.enabled = false;

        // The first LookAt is made here; FixedUpdate keeps correcting the heading during the swim.
        transform.LookAt(new Vector3(MittelPunkt.position.x, transform.position.y, MittelPunkt.position.z));

        yield return new WaitForSeconds(0.5f);

        KopfAnim.SetTrigger("Charging");

        moveTowardsMid = true;

    }

    /// <summary>
    /// Runs at the middle: shows the spinning wheel, swaps colliders, and after one second starts
    /// the climb that ends in ObenAngelangt.
    /// </summary>
    public IEnumerator CreateSteinRing()
    {
        KopfAnim.SetTrigger("Idle");

        foreach (Animator anim in RotationsTentakelAnims)
        {
            anim.gameObject.SetActive(true);
            anim.SetTrigger("TentakelRad");
        }

        foreach (GameObject tentakel in SchwimmTentakel)
        {
            tentakel.SetActive(false);
        }

        foreach (GameObject tentakel in IdleTentakel)
        {
            tentakel.SetActive(false);
        }

        GetComponent<Rigidbody>().isKinematic = true;

        if (WasserBomben[0].activeInHierarchy)
        {
            foreach (GameObject WasserBombe in WasserBomben)
            {
                WasserBombe.GetComponent<Animator>().SetTrigger("Out");
            }
        }

        yield return new WaitForSeconds(0.5f);

       
        TentakelRadColl.enabled = true;
        normalColl.enabled = false;
        rotateTentakel = true;

        yield return new WaitForSeconds(0.5f);

        // The Rigidbody must be non-kinematic again for the upward velocity from FixedUpdate to
        // move the boss.
        GetComponent<Rigidbody>().isKinematic = false;
        flyUpBeforeStatuen = true;
    }

    /// <summary>
    /// Called by Update at the top of the climb: freezes the boss in place and raises every statue.
    /// </summary>
    public void ObenAngelangt()
    {
        GetComponent<Rigidbody>().velocity = Vector3.zero;
        GetComponent<Rigidbody>().isKinematic = true;

        foreach (Octo3D_HeilStatue_Kopf statue in statuen)
        {
            statue.MoveUp();
        }
    }

    /// <summary>
    /// StopAllCoroutines runs before the check, so every statue hit halts the running phase even
    /// when other statues are still standing.
    /// </summary>
    public void StatueKaputt()
    {
        StopAllCoroutines();
        foreach (Octo3D_HeilStatue_Kopf statue in statuen)
        {      
            // One statue with an active tentacle is enough to keep the boss waiting at the top.
            if (statue.Tentakel.gameObject.activeInHierarchy == true)
            {
                return;
            }
        }

        //it executes if no Statue.tentakel is active
        StartCoroutine(WennAlleStatuenZerstörtSind());
    }

    /// <summary>
    /// After half a second, restores the normal collider and starts the fall that ends at the water
    /// surface trigger.
    /// </summary>
    public IEnumerator WennAlleStatuenZerstörtSind()
    {
        yield return new WaitForSeconds(0.5f);

        normalColl.enabled = true;
        TentakelRadColl.enabled = false;

        GetComponent<Rigidbody>().isKinematic = false;

        // Cleared because FixedUpdate applies the climb after the fall, so a set climb flag would
        // override the fall velocity.
        flyUpBeforeStatuen = false;

        fallDownWhenStatuenKaputt = true;
    }

    /// <summary>
    /// Stun after a bomb launch. It respawns the bomb that hit, plays the stunned and recover
    /// animations for 6 + 1 real-time seconds, then sends the boss back to the middle. Real-time
    /// waits keep it from freezing if the time scale is zero.
    /// </summary>
    public IEnumerator Stunned()
    {
        FindObjectOfType<SoundManager>().Maki_JumpIntoWater(transform.position);

        GetComponent<Rigidbody>().isKinematic = true;

        // Only the bomb stored by CallGegenBombeGeschwommen is respawned; the rest stay hidden
        // until the next charge.
        currentBomb.RespawnBomb();

        //Animation einwahden
        foreach(GameObject go in IdleTentakel)
        {
            go.SetActive(true);
            go.GetComponent<Animator>().SetTrigger("Stunned");
        }

        foreach (GameObject go in SchwimmTentakel)
        {
            go.SetActive(false);
        }

        //Animationslänge lang stuned bleiben!
        yield return new WaitForSecondsRealtime(6);

        foreach (GameObject go in IdleTentakel)
        {
            go.GetComponent<Animator>().SetTrigger("Recover");
        }

        yield return new WaitForSecondsRealtime(1f);

        stunned = false;
        // Other running routines are cleared before the swim to the middle starts.
        StopAllCoroutines();
        StartCoroutine(MoveTowardsMiddleBeforeSpawnRings());
    }
   
    /// <summary>
    /// Shared by every damage path: lowers life, flashes the meshes white for 0.15 seconds and
    /// shakes the health bar. At zero or below it ends the fight.
    /// </summary>
    public void Hurt(int dmg)
    {
       

        life -= dmg;

        foreach (GameObject go in MeshObjects)
        {
            go.GetComponent<Octo_3D_Materials>().WhiteMat();
        }
        // Invoke refers to ResetMat by name, so renaming that method breaks the flash reset.
        Invoke("ResetMat", 0.15f);

        healthBar.GetComponentInParent<Animator>().SetTrigger("Hurt");


        // Life may go below zero, for example 10 - 15 = -5; any value up to zero counts as dead.
        if (life <= 0)
        {
            GetComponent<Rigidbody>().isKinematic = true;
            GetComponent<Rigidbody>().velocity = Vector3.zero;

          

            FindObjectOfType<SoundManager>().SwapTrack(null);

            FindObjectOfType<Octo3D_FightManager>().WhiteScreen.SetActive(true);

       

            foreach (GameObject go in IdleTentakel)
            {
                go.SetActive(true);
            }

            foreach (Animator anim in RotationsTentakelAnims)
            {
                anim.gameObject.SetActive(false);
            }

            foreach (GameObject tentakel in SchwimmTentakel)
            {
                tentakel.SetActive(false);
            }

            // Stops every phase routine, including a hit-stop still waiting to restore the time
            // scale.
            StopAllCoroutines();
            FindObjectOfType<Octo3D_FightManager>().StartCoroutine(FindObjectOfType<Octo3D_FightManager>().StartOctoDialogVorTodesCinematic());

            // Needed because a hit-stop stopped above would otherwise leave the time scale at
            // zero.
            Time.timeScale = 1;

            if (GameObject.Find("PixelIMG") != null)
            {
                GameObject.Find("PixelIMG").SetActive(false);
            }

            // Disabling the component stops Update and FixedUpdate, so no phase flag moves the
            // boss afterwards.
            enabled = false;
        }
    }

    //Wegen InvokeBefehl
    public void ResetMat()
    {
        foreach (GameObject go in MeshObjects)
        {
            go.GetComponent<Octo_3D_Materials>().ResetMat();
        }
    }

    /// <summary>
    /// Entry point for a water bomb hit, ignored while stunned. It deals 15 damage, for example 40
    /// life becomes 25, and returns at once if that kills. Otherwise it stores the bomb and force
    /// for the launch and hides all bombs.
    /// </summary>
    public void CallGegenBombeGeschwommen(Vector3 ForceDir, WasserBombe currWasserBomb)
    {
        if (!stunned)
        {
           

            Hurt(15);
            if (life <= 0)
            {
                return;
            }


            currentBomb = currWasserBomb;
            currentExplosionForce = ForceDir;

            foreach (GameObject go in WasserBomben)
            {
                go.SetActive(false);
            }

            StartCoroutine(GegenBombeGeschwommen());
        }
    }

    /// <summary>
    /// Freezes the game for 0.2 real-time seconds with the boss white, then launches it with
    /// gravity and the stored impulse. Two seconds later it re-enables the normal collider and
    /// marks it for the stun landing.
    /// </summary>
    public IEnumerator GegenBombeGeschwommen()
    {

       

        GetComponent<Rigidbody>().isKinematic = true;
        TentakelRadColl.enabled = false;
        normalColl.enabled = false;

        GetComponent<Rigidbody>().velocity = Vector3.zero;
        foreach (GameObject go in MeshObjects)
        {
            go.GetComponent<Octo_3D_Materials>().WhiteMat();
        }

        // With timeScale at zero scaled waits never finish, so the wait must be real-time.
        Time.timeScale = 0;
        yield return new WaitForSecondsRealtime(0.2f);

        Time.timeScale = 1;
        foreach (GameObject go in MeshObjects)
        {
            go.GetComponent<Octo_3D_Materials>().ResetMat();
        }

        chargeAtPlayer = false;
        lookAtPlayer = false;

        GetComponent<Rigidbody>().velocity = Vector3.zero;
        // Gravity is turned on only for the launch arc; the landing turns it off again.
        GetComponent<Rigidbody>().useGravity = true;
        GetComponent<Rigidbody>().isKinematic = false;
        GetComponent<Rigidbody>().AddForce(currentExplosionForce * BombForceMultiplier, ForceMode.Impulse);
        RauchVFX.Play();

        yield return new WaitForSecondsRealtime(2f);
        normalColl.enabled = true;
        TentakelRadColl.enabled = false;

        flyAfterBomb = true;
    }

    /// <summary>
    /// The handlers are separate if blocks, so one contact can run more than one of them.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.name == "Water Surface")
        {
            if (fallDownWhenStatuenKaputt)
            {
                // Snaps to water height so the wheel phase always starts at the same level,
                // wherever the fall crossed the surface.
                transform.position = new Vector3(transform.position.x, 1.15f, transform.position.z);

                // Turning the splash off and on restarts it even when it is already active.
                WaterSplashVFX.SetActive(false);
                WaterSplashVFX.SetActive(true);

                FindObjectOfType<SoundManager>().Maki_JumpIntoWater(transform.position);
                GetComponent<Rigidbody>().velocity = Vector3.zero;
                GetComponent<Rigidbody>().isKinematic = true;

                fallDownWhenStatuenKaputt = false;

                StartCoroutine(TentakelRad());
            }
            if (flyAfterBomb)
            {
                WaterSplashVFX.SetActive(false);
                WaterSplashVFX.SetActive(true);

                RauchVFX.Stop();
                GeradGegenBombeGeschwommen = false;
                GetComponent<Rigidbody>().useGravity = false;
                GetComponent<Rigidbody>().velocity = Vector3.zero;

                flyAfterBomb = false;
                KopfAnim.SetTrigger("Idle");
                stunned = true;
                StartCoroutine(Stunned());
            }
        }

        // Ends a charge at the arena wall and picks the next one from the combo counter.
        if (other.gameObject.name == "Octo Arena Wasser Wand" && !GeradGegenBombeGeschwommen)
        { 
            chargeAtPlayer = false;
            lookAtPlayer = false;
            GetComponent<Rigidbody>().velocity = Vector3.zero;

            KopfAnim.SetTrigger("Idle");

            foreach (GameObject tentakel in SchwimmTentakel)
            {
                tentakel.SetActive(false);
            }

            foreach (GameObject tentakel in IdleTentakel)
            {
                tentakel.SetActive(true);
                tentakel.GetComponent<Animator>().SetTrigger("Idle");
            }

            // With the counter starting at 0, hits one to three raise it to 3 and start another
            // charge; the fourth hit sees 3, resets it and sends the boss to the middle.
            if (ausgeführteChargesInCombo >= 3)
            {
                ausgeführteChargesInCombo = 0;

                StopAllCoroutines();
                StartCoroutine(MoveTowardsMiddleBeforeSpawnRings());
            }
            else
            {
                ausgeführteChargesInCombo++;

                StopAllCoroutines();
                StartCoroutine(ChargeTowardsPlayer());
            }
        }

        // Contact damage is 20 during the fall after the statues and 2 otherwise; the collision
        // handler below uses the same rule for non-trigger contacts.
        if (other.gameObject.CompareTag("Player") && !stunned)
        {
            if (fallDownWhenStatuenKaputt)
            {
                FindObjectOfType<Player>().Hurt(20);
            }
            else
            {
                FindObjectOfType<Player>().Hurt(2);
            }
        }
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.CompareTag("Player") && !stunned)
        {
            if (fallDownWhenStatuenKaputt)
            {
                FindObjectOfType<Player>().Hurt(20);
            }
            else
            {
                FindObjectOfType<Player>().Hurt(2);
            }
        }
    }

    /// <summary>
    /// Turns the phase flags into movement. Later blocks overwrite the velocity of earlier ones, so
    /// if several flags are set the climb wins over the fall, which wins over the hunt, the swim to
    /// the middle and the charge.
    /// </summary>
    public void FixedUpdate()
    {
        if (lookAtPlayer)
        {
            transform.LookAt(new Vector3(player.position.x, transform.position.y, player.position.z));
        }

        if (chargeAtPlayer)
        {
            GetComponent<Rigidbody>().velocity = transform.forward * 125;
        }

        if (moveTowardsMid)
        {
            transform.LookAt(new Vector3(MittelPunkt.position.x, transform.position.y, MittelPunkt.position.z));
            Vector3 moveTowardsMiddle = new Vector3(MittelPunkt.position.x, transform.position.y, MittelPunkt.position.z) - transform.position;
            moveTowardsMiddle.Normalize();
            // The target uses the boss's own height, so the swim stays horizontal: from (10, 1.15,
            // 0) toward a middle at the origin the velocity is (-90, 0, 0).
            GetComponent<Rigidbody>().velocity = moveTowardsMiddle * 90;
        }

        if (rotateTentakel)
        {
            // Spins the wheel 14 degrees per physics step, so its speed depends on the fixed
            // timestep.
            RotationsTentakel.transform.Rotate(0, 14, 0);
        }

        if (huntMaki)
        {
            transform.LookAt(new Vector3(player.position.x, transform.position.y, player.position.z));
            Vector3 huntPlayer = new Vector3(player.position.x, transform.position.y, player.position.z) - transform.position;
            huntPlayer.Normalize();
            // Same flat steering as the swim to the middle, but toward the player at 45 units per
            // second.
            GetComponent<Rigidbody>().velocity = huntPlayer * 45;
        }

        if (fallDownWhenStatuenKaputt)
        {
            // The fall is a fixed velocity rather than gravity, so it reaches the water at a
            // steady speed.
            GetComponent<Rigidbody>().velocity = Vector3.down * 130;
        }
        if (flyUpBeforeStatuen)
        {
            GetComponent<Rigidbody>().velocity = Vector3.up * 80;
        }
    }
} 
