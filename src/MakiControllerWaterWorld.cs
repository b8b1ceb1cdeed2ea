using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Drives the shark in the water level. Steering and speed depend on which shark Player.currentHai
/// names. The dash ability and bomb knockback temporarily take control away.
/// </summary>
public class MakiControllerWaterWorld : MonoBehaviour
{
    private float turnInput;
    public float turnStrength_Riffhai; //jedes Hai hat seine eigenen Geschwindigkeits und Wendigkeits-Werte, leicht anpassbar im Editor, stärkere Hais haben schwächere Fähigkeiten (->Maki ist Slowpoke)
    public float turnStrength_Mako;
    public float turnStrength_Hammer;

    public float speed_Riffhai;
    public float speed_Mako;
    public float speed_Hammer;
    public float speedBoostMultiplier;

    public bool hasControl = true;

    public float timeBetweenSharkAbilities = 1;

    public bool knockBack = false;

    public Camera cam;

    public Rigidbody rb;
    public Player p;
    public Animator riffhai_Anim;
    public Animator hammerhai_Anim;
    public Animator mako_Anim;

    public bool inAttack = false;

    //Manche Fähigkeiten brauchen durch ihren Animationsablauf eine höhere Geschwindigkeit
    public float riffhai_speedInAbility;
    public float hammerhai_speedInAbility;
    public float mako_speedInAbility;

    public ParticleSystem RippleWaves;

    public GameObject Visual;

    //Normale Mats aller Haie (sind alle gleich, falls sich welche ändern muss nur dieses Skript angepasst werden, und in der Animation müssen die Materialien von positionen, Farben...etc. verändert werden)
    public Material[] normalMatsHammer;
    public Material[] normalMatsRiff;
    public Material[] normalMatsMako;
    
    //Mats alle Haie im weißen Ton
    public Material[] whiteMatsHammer;
    public Material[] whiteMatsRiff;
    public Material[] whiteMatsMako;

    //Renderer der Haie
    public SkinnedMeshRenderer riffRenderer;
    public SkinnedMeshRenderer makoRenderer;
    public SkinnedMeshRenderer hammerRenderer;

    private float AbilityTimer;

    /// <summary>
    /// The blocks below write rb.velocity in a fixed order, and the last write wins: steering, then
    /// ability speed, then knockback, then the freeze when canMove is false.
    /// </summary>
    void FixedUpdate()
    {

        if (p.currentHai == Player.Haie.Riffhai && p.canMove)
        {
            turnInput = Input.GetAxis("Horizontal") * 1;
            // Yaw is scaled by deltaTime, so turnStrength is degrees per second. For example, 90
            // at full stick turns 90° each second.
            transform.rotation = Quaternion.Euler(transform.rotation.eulerAngles + new Vector3(0f, turnInput * turnStrength_Riffhai * Time.deltaTime, 0f));

            // Roll is set directly from the raw axis, so a keyboard gives a tilt of exactly -9, 0
            // or 9 degrees.
            transform.rotation = Quaternion.Euler(transform.rotation.eulerAngles.x, transform.rotation.eulerAngles.y, Input.GetAxisRaw("Horizontal") * 9);
            transform.rotation = Quaternion.Euler(transform.rotation.eulerAngles.x, transform.rotation.eulerAngles.y, Mathf.Clamp(Mathf.DeltaAngle(0f, transform.rotation.eulerAngles.z), -9f, 9f));

            if (hasControl == true)
            {
                // Velocity is overwritten every step, so the shark stops as soon as neither W with
                // Vertical nor the trigger gives input.
                if (Input.GetKey (KeyCode.W))
                {
                    GetComponent<Rigidbody>().velocity = Visual.transform.forward * Input.GetAxis("Vertical") * speed_Riffhai;
                }
                else
                {
                    GetComponent<Rigidbody>().velocity = Visual.transform.forward * Input.GetAxis("Right Trigger") * speed_Riffhai;
                }
                
                // The field of view moves 5% of the remaining gap toward 60 each step.
                cam.fieldOfView = Mathf.Lerp(cam.fieldOfView, 60f, 0.05f);
            }
            
        }
        if (p.currentHai ==  Player.Haie.Makohai && p.canMove)
        {
            turnInput = Input.GetAxis("Horizontal") * 1;
            transform.rotation = Quaternion.Euler(transform.rotation.eulerAngles + new Vector3(0f, turnInput * turnStrength_Mako * Time.deltaTime, 0f));

            transform.rotation = Quaternion.Euler(transform.rotation.eulerAngles.x, transform.rotation.eulerAngles.y, Input.GetAxisRaw("Horizontal") * 9);
            transform.rotation = Quaternion.Euler(transform.rotation.eulerAngles.x, transform.rotation.eulerAngles.y, Mathf.Clamp(Mathf.DeltaAngle(0f, transform.rotation.eulerAngles.z), -9f, 9f));

            if (hasControl == true)
            {
                if (Input.GetKey (KeyCode.W))
                {
                    GetComponent<Rigidbody>().velocity = Visual.transform.forward * Input.GetAxis("Vertical") * speed_Mako;
                }
                else
                {
                    GetComponent<Rigidbody>().velocity = Visual.transform.forward * Input.GetAxis("Right Trigger") * speed_Mako;
                }
                
                cam.fieldOfView = Mathf.Lerp(cam.fieldOfView, 60f, 0.05f);
            }
            

        }
        if (p.currentHai == Player.Haie.Hammerhai && p.canMove)
        {
            turnInput = Input.GetAxis("Horizontal") * 1;
            transform.rotation = Quaternion.Euler(transform.rotation.eulerAngles + new Vector3(0f, turnInput * turnStrength_Hammer * Time.deltaTime, 0f));

            transform.rotation = Quaternion.Euler(transform.rotation.eulerAngles.x, transform.rotation.eulerAngles.y, Input.GetAxisRaw("Horizontal") * 9);
            transform.rotation = Quaternion.Euler(transform.rotation.eulerAngles.x, transform.rotation.eulerAngles.y, Mathf.Clamp(Mathf.DeltaAngle(0f, transform.rotation.eulerAngles.z), -9f, 9f));

            if (hasControl == true)
            {
                if (Input.GetKey (KeyCode.W))
                {
                    GetComponent<Rigidbody>().velocity = Visual.transform.forward * Input.GetAxis("Vertical") * speed_Hammer;
                }
                else
                {
                    GetComponent<Rigidbody>().velocity = Visual.transform.forward * Input.GetAxis("Right Trigger") * speed_Hammer;
                }
                    
                cam.fieldOfView = Mathf.Lerp(cam.fieldOfView, 60f, 0.05f);
            }
            
        }


        //Damit man mit der Fähigkeiten nicht steuern kann wird hier für jeden Hai individuell die Geschwindigkeit angepasst/auf den Wert festgelegt, auf den sie sich bewegen lässt.
       
        if (inAttack == true && hasControl == false && p.canMove)
        {

            // During a dash, hasControl is false, so the steering blocks skip their velocity. This
            // fixed ability speed is used instead.
            if (p.currentHai == Player.Haie.Riffhai)
            {
                rb.velocity = Visual.transform.forward * riffhai_speedInAbility;
            }
            if (p.currentHai == Player.Haie.Hammerhai)
            {
                rb.velocity = Visual.transform.forward * hammerhai_speedInAbility;
            }
            if (p.currentHai == Player.Haie.Makohai)
            {
                rb.velocity = Visual.transform.forward * mako_speedInAbility;
            }


        }
        // Comes after the ability block, so knockback wins. It pushes backwards at 65 units/s;
        // over the 0.25 s knockback that is about 16 units.
        if (knockBack && p.canMove) //Knockback ist festgelegt
        {

            rb.velocity = -Visual.transform.forward * 65;
        }
        // Runs last, so a frozen player stays still whatever the other flags say.
        if (p.canMove == false) //damit er nicht fliegt
        {

            rb.velocity = Vector3.zero;
        }

    }

    private void Update()
    {

        // Both the speed threshold and the play state are checked, so Play and Stop are called
        // only on a change, not every frame.
        if (rb.velocity.magnitude >= 0.15f && RippleWaves.isStopped == true) //Blasen, wenn man sich bewegt
        {
            RippleWaves.Play();

        }

        else if (rb.velocity.magnitude < 0.15f && RippleWaves.isPlaying == true)
        {
            RippleWaves.Stop();
        }


        // && binds tighter than ||, so each of the three inputs (Space, controller button, left
        // mouse) carries its own full set of conditions.
        if (Input.GetKeyDown(KeyCode.Space) && hasControl == true && p.canMove && AbilityTimer >= timeBetweenSharkAbilities || Input.GetButtonDown("ControllerRoll") && hasControl == true && p.canMove && AbilityTimer >= timeBetweenSharkAbilities || Input.GetMouseButtonDown(0) && hasControl == true && p.canMove && AbilityTimer >= timeBetweenSharkAbilities)
        {


            //Fähigkeiten für jeden Hai festgelegt, wenn die Abklingzeit abgelaufen ist (AbilityTimer)
            AbilityTimer = 0; 
            // Control stays off and inAttack stays on until attackEnd runs through Invoke.
            hasControl = false;
            inAttack = true;
            GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Maki_WaterDash(); //Wasser Dash Sound
            if (p.currentHai == Player.Haie.Riffhai)
            {
                GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Dart_PfeilWerfen(); //Riffhai Angriff
                riffhai_Anim.SetTrigger("Attack");
                // Invoke uses the method name as a string, so renaming attackEnd stops the dash
                // from ever ending.
                Invoke("attackEnd", 0.3f); //FunktionStopp für verschiedene Zeitpunkte (nachdem er schwimmt), je Hai anders

            }
            if (p.currentHai == Player.Haie.Makohai)
            {
                GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Dart_PfeilWerfen(); //Mako Angriff
                mako_Anim.SetTrigger("Attack");
                Invoke("attackEnd", 0.4f);
            }
            if (p.currentHai == Player.Haie.Hammerhai)
            {
                hammerhai_Anim.SetTrigger("Attack");
                Invoke("attackEnd", 0.3f);
            }


        }
        else if (inAttack == false) //Abklingzeit für Fähigkeiten, Timer
        {

            // The cooldown only counts while not attacking. With a 0.3 s dash and a 1 s cooldown,
            // the next dash is possible 1.3 s after the first.
            AbilityTimer += Time.deltaTime;



        }

    }


    //Bomben
    public IEnumerator GegenBombeGeschwommen(WasserBombe currWasserBomb)
    {
        //Coroutine mit GetKnockBack() und der WasserBombe, der sie angehört

        // The shark is stopped here; the bomb that was hit comes back 2 s later.
        GetComponent<Rigidbody>().velocity = Vector3.zero;
        GetKnockBack();

        yield return new WaitForSeconds(2); //warte kurz

        currWasserBomb.RespawnBomb(); //spawne die Bombe

    }

    public void GetKnockBack()
    {
        //Verändert Variablen damit von Bombe nach hinten geschleudert wird und man keine Kontrolle hat

        hasControl = false;
        // Clearing inAttack keeps the ability block from overriding the knockback velocity.
        inAttack = false;
        rb.velocity = Vector3.zero;
        knockBack = true;
        // Knockback lasts 0.25 s, after which AfterKnockBack returns control.
        Invoke("AfterKnockBack", 0.25f);

    }
    public void AfterKnockBack()
    {

        knockBack = false;
        hasControl = true;

    }

    public void attackEnd()
    {

        inAttack = false;
        hasControl = true;
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.GetComponent<Collider>().isTrigger == false)
        {


            if (hasControl == false)
            {
            }
        }

    }

    public void controlBack()
    {
        hasControl = true;
    }
}
