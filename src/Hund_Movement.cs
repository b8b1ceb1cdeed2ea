/*
 * Makes a dog follow the player sideways between two x limits and lets the player pet it. Update
 * turns the dog toward the player, sets its Rigidbody2D velocity and Running animation, and clamps
 * its x position. PlayerInTriggerRein and PlayerAusTriggerRaus set inRange and show or hide the
 * prompt and highlight material. Pressing interact while inRange starts the PetDog coroutine,
 * which freezes the player, plays the effects and restores everything afterwards. The prompt is
 * hidden by firing its Close trigger and switching it off 0.1 s later through closePrompt.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Hund_Movement : MonoBehaviour
{
    public Transform Player;
    public float speed;
    public float xLeftLimit;
    public float xRightLimit;

    public bool inRange;
    public Animator InteractionPrompt;
    public SpriteRenderer sr;
    public Animator anim;
    public ParticleSystem heartParticles;
    public bool pettingDog;
    /// <summary>
    /// Resets to the out-of-range state on every enable, so a prompt left open when the dog was
    /// disabled gets closed.
    /// </summary>
    private void OnEnable()
    {
        inRange = false;
        InteractionPrompt.SetTrigger("Close");
        Invoke("closePrompt", 0.1f);
        sr.material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;
    }

    /// <summary>
    /// The 1-unit dead zone keeps the facing from flickering while the player stands nearly level
    /// with the dog; for example, a gap of 0.5 leaves the scale unchanged.
    /// </summary>
    void Update()
    {
        //Flip sprite if player is left/right next to it
        if (Player.transform.position.x - transform.position.x <= -1) { transform.localScale = new Vector3(-1, 1, 1); }
        else if (Player.transform.position.x - transform.position.x >= 1) { transform.localScale = new Vector3(1, 1, 1); }
        // PetDog clears inRange at its start, so repeated presses cannot start a second petting
        // until the first one has finished.
        if (inRange && Input.GetKeyDown(KeyCode.E) || inRange && Input.GetButtonDown("ControllerInteract")) { StartCoroutine(PetDog()); }
        //Movement
        if (Vector2.Distance(transform.position, new Vector2(xLeftLimit, transform.position.y)) <= 1f && Player.transform.position.x < transform.position.x)
        {
            // At the left limit with the player further left, the dog stops instead of pushing
            // past the limit; the right-limit branch below mirrors this.
            if (anim.GetBool("Running")) { anim.SetBool("Running", false); }
            GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        }
        else if (Vector2.Distance(transform.position, new Vector2(xRightLimit, transform.position.y)) <= 1f && Player.transform.position.x > transform.position.x)
        {
            if (anim.GetBool("Running")) { anim.SetBool("Running", false); }
            GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        }
        else
        {
            // The dog moves only when more than 3 units away horizontally, in the direction its
            // scale faces; an x scale other than exactly 1 or -1 sets no velocity.
            if(Vector2.Distance(transform.position, new Vector2(Player.position.x, transform.position.y)) > 3)
            {
                if (transform.localScale.x == -1) { GetComponent<Rigidbody2D>().velocity = new Vector2(-1 * speed, GetComponent<Rigidbody2D>().velocity.y); }
                if (transform.localScale.x == 1) { GetComponent<Rigidbody2D>().velocity = new Vector2(1 * speed, GetComponent<Rigidbody2D>().velocity.y); }
            }
            else { GetComponent<Rigidbody2D>().velocity = new Vector2(0, GetComponent<Rigidbody2D>().velocity.y); }

            //Using Animators
            if (Vector2.Distance(transform.position, Player.position) > 3)
            {
                // This check uses full 2D distance, so vertical distance also counts, and Running
                // also needs a speed above 1.
                if (GetComponent<Rigidbody2D>().velocity.magnitude > 1) { anim.SetBool("Running", true); } else { anim.SetBool("Running", false); }
            }
            else { anim.SetBool("Running", false); }
            
            
        }
        // The clamp catches any overshoot from physics this frame, keeping x within xLeftLimit to
        // xRightLimit.
        transform.position = new Vector2(Mathf.Clamp(transform.position.x, xLeftLimit, xRightLimit), transform.position.y);
    }


    public IEnumerator PetDog()
    {
        // The dog faces the player, so a scale of -1 means the player is on its left and must turn
        // right to face it.
        if (transform.localScale.x == -1) { FindObjectOfType<Movement>().turnRight(); }
        else if(transform.localScale.x == 1) { FindObjectOfType<Movement>().turnLeft(); }
        FindObjectOfType<AchievementManager>().ACH_Pet_The_Dog();
        inRange = false;
        InteractionPrompt.SetTrigger("Close");
        Invoke("closePrompt", 0.1f);
        sr.material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;
        // Freezes the player for the animation by turning movement off, zeroing velocity and
        // making the body kinematic so gravity and collisions cannot move it; the same three steps
        // are undone at the end.
        FindObjectOfType<Player>().canMove = false;
        FindObjectOfType<Player>().GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        FindObjectOfType<Player>().GetComponent<Rigidbody2D>().isKinematic = true;
        pettingDog = true;
        FindObjectOfType<Player>().transform.GetChild(0).GetComponent<Animator>().SetTrigger("Pet");
        // Timeline: the player's Pet animation at 0 s, the dog's sound and animation at 0.2 s,
        // hearts from 0.4 s to 1.9 s.
        yield return new WaitForSeconds(0.2f);
        GetComponent<AudioSource>().Play();
        anim.SetTrigger("Pet");
        yield return new WaitForSeconds(0.2f);
        heartParticles.Play();
        yield return new WaitForSeconds(1.5f);
        heartParticles.Stop();
        pettingDog = false;
        FindObjectOfType<Player>().canMove = true;
        FindObjectOfType<Player>().GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        FindObjectOfType<Player>().GetComponent<Rigidbody2D>().isKinematic = false;
        // The player is still beside the dog, so any pending closePrompt is cancelled and the
        // prompt is switched off and on to restart its Animator and open again.
        CancelInvoke("closePrompt");
        InteractionPrompt.gameObject.SetActive(false);
        InteractionPrompt.gameObject.SetActive(true);
        sr.material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().interactMat;
        inRange = true;
    }

    public void PlayerInTriggerRein()
    {
        inRange = true;
        CancelInvoke("closePrompt");
        InteractionPrompt.gameObject.SetActive(false);
        InteractionPrompt.gameObject.SetActive(true);
        sr.material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().interactMat;
    }
    public void PlayerAusTriggerRaus()
    {
        inRange = false;
        InteractionPrompt.SetTrigger("Close");
        Invoke("closePrompt", 0.1f);
        sr.material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;
    }

    /// <summary>
    /// Called by Invoke 0.1 s after the Close trigger, which gives the close animation time to play
    /// before the prompt object is switched off.
    /// </summary>
    public void closePrompt()
    {
        InteractionPrompt.gameObject.SetActive(false);
    }
}
