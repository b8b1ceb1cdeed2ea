/*
 * Drives a cart that the player can ride. If a living player touches it while it is empty, through
 * a trigger or a collision, the player is seated at sitPoint, their movement and some mobile
 * controls are locked, and start is set. FixedUpdate then drives the cart sideways at a speed
 * chosen from playerSitting and driveRight, plays its AudioSource and spins both wheels. Jump
 * input calls Rausspringen, which throws the player out. FallInLava releases the player without a
 * throw, and ResetPos returns the cart to its recorded spawn. CamerFollow.inCart and
 * Movement.sittingInMinecart are set together with playerSitting.
 */
using UnityEngine;

public class ShieldController : MonoBehaviour
{

    public LayerMask ground;
    public bool isGrounded;


    public bool driveRight = true;
    public float speedWithPlayer = 15;
    public float speedWithoutPlayer = 8;
    public GameObject Wheel1;
    public GameObject Wheel2;
    public bool playerSitting;
    public bool start;
    public GameObject Player;


    public Transform sitPoint;


    public GameObject Body;
    public GameObject ThrowPlayer;

    public Vector2 pos;
    public Quaternion rot;


    void Start()
    {
        // Records the spawn pose for ResetPos. pos is a Vector2, so z is dropped here and becomes
        // 0 when it is restored.
        rot = transform.rotation;
        pos = transform.position;
    }
    



    /// <summary>
    /// Clearing start makes the next FixedUpdate stop the sound and stop pushing the cart; velocity
    /// is zeroed so no motion carries over after the jump back.
    /// </summary>
    public void ResetPos()
    {
        start = false;
        GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        transform.rotation = rot;
        transform.position = pos;
       
        

    }
    void Update()
    {
        if (playerSitting)
        {
            if (Player != null)
            {
                // Besides being parented to sitPoint, the player is snapped to its position every
                // frame while seated.
                Player.transform.position = sitPoint.position;
            }
            // Either the keyboard JumpKey from the player's save data or the "ControllerJump"
            // button ejects the player.
            if (Input.GetKeyDown(Player.GetComponent<Player>().save.JumpKey) || Input.GetButtonDown("ControllerJump"))
            {
                Rausspringen();
            }
        }


    }

    public void Rausspringen()
    {
        Camera.main.GetComponent<CamerFollow>().inCart = false;
        playerSitting = false;

        Player.GetComponent<Movement>().sittingInMinecart = false;

        Player.transform.parent = null;
        // The reference moves to ThrowPlayer and Player is cleared, so the cart counts as empty
        // while the rest of the method still reaches the thrown player.
        ThrowPlayer = Player;
        Player = null;
        ThrowPlayer.GetComponent<Player>().canMove = true;
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Maki_Jump(transform.position);

        ThrowPlayer.GetComponent<Movement>().TestAnim.SetTrigger("Jump");

        // Velocity is zeroed first so every launch has the same size. On a desktop, driving right
        // gives an impulse of (25, 15). Handheld devices get (25, 20), a higher push upward, and
        // driving left mirrors x to -25.
        ThrowPlayer.GetComponent<Rigidbody2D>().velocity = Vector2.zero;

        if(SystemInfo.deviceType != DeviceType.Handheld)
        {
            if(driveRight)
            {
                ThrowPlayer.GetComponent<Rigidbody2D>().AddForce(new Vector2(25, 15), ForceMode2D.Impulse);
            }
            else
            {
                ThrowPlayer.GetComponent<Rigidbody2D>().AddForce(new Vector2(-25, 15), ForceMode2D.Impulse);
            }

        }
        else
        {
            if (driveRight)
            {
                ThrowPlayer.GetComponent<Rigidbody2D>().AddForce(new Vector2(25, 20), ForceMode2D.Impulse);
            }
            else
            {
                ThrowPlayer.GetComponent<Rigidbody2D>().AddForce(new Vector2(-25, 20), ForceMode2D.Impulse);
            }

        }




        // Turns the move joystick and the fight, dash and jump buttons back on for touch play.
        ThrowPlayer.GetComponent<Movement>().moveJoystick.gameObject.SetActive(true);
        ThrowPlayer.GetComponent<Movement>().FightBtnMobile.gameObject.SetActive(true);
        ThrowPlayer.GetComponent<Movement>().DashBtnMobile.gameObject.SetActive(true);
        ThrowPlayer.GetComponent<Movement>().JumpBtnMobile.gameObject.SetActive(true);



    }




    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Only a living player can board, and only an empty cart. OnCollisionEnter2D repeats the
        // same setup for solid contact.
        if (collision.gameObject.CompareTag("Player") && playerSitting == false && collision.gameObject.GetComponent<Player>().isDead == false)
        {

            // The player is turned to face the way the cart drives.
            if (driveRight)
            {
                collision.gameObject.GetComponent<Movement>().turnRight();
            }
            else
            {
                collision.gameObject.GetComponent<Movement>().turnLeft();
            }


            // Making the body non-kinematic puts it under gravity and collisions while FixedUpdate
            // sets its horizontal speed.
            GetComponent<Rigidbody2D>().isKinematic = false;
            Camera.main.GetComponent<CamerFollow>().inCart = true;
            if (driveRight)
            {
                // The camera's cart offset side follows the driving direction.
                Camera.main.GetComponent<CamerFollow>().cartOffSetRight = true;
            } else
            {
                Camera.main.GetComponent<CamerFollow>().cartOffSetRight = false;
            }
            start = true;
            playerSitting = true;


            Player = collision.gameObject;

            Player.GetComponent<Player>().canMove = false;

           


            Player.GetComponent<Movement>().sittingInMinecart = true;

            Player.transform.parent = sitPoint.gameObject.transform;

            // While riding, the aim joystick and the fight and dash buttons are hidden; only
            // moving and jumping stay available on touch.
            Player.GetComponent<Movement>().aimJoystick.gameObject.SetActive(false);
            Player.GetComponent<Movement>().FightBtnMobile.gameObject.SetActive(false);
            Player.GetComponent<Movement>().DashBtnMobile.gameObject.SetActive(false);


            Player.GetComponent<Movement>().moveJoystick.gameObject.SetActive(true);
            Player.GetComponent<Movement>().JumpBtnMobile.gameObject.SetActive(true);

            // Cancels any dash and running animation and zeroes the player's velocity, so the
            // player takes the seat standing still.
            collision.gameObject.GetComponent<Movement>().direction = 0;
            collision.gameObject.GetComponent<Movement>().InvokeTOCancelDash();
            collision.gameObject.GetComponent<Movement>().dashTime = collision.gameObject.GetComponent<Movement>().startDashTime;
            collision.gameObject.GetComponent<Movement>().TestAnim.SetBool("Running", false);
            collision.gameObject.GetComponent<Movement>().TestAnim.SetTrigger("Idle");
            collision.gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        }
    }

    /// <summary>
    /// Stops the cart and its sound at once. A seated player is released without a throw and keeps
    /// canMove false.
    /// </summary>
    public void FallInLava()
    {
        start = false;
        GetComponent<AudioSource>().Stop();

        // Release happens only while the player is still attached to the seat.
        if (playerSitting && Player.transform.parent != null)
        {

          
            Player.GetComponent<Movement>().sittingInMinecart = false;



            Player.GetComponent<Player>().canMove = false;
            Player.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            Camera.main.GetComponent<CamerFollow>().inCart = false;

            playerSitting = false;
            Player.transform.parent = null;
            Player = null;
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Player") && playerSitting == false && collision.gameObject.GetComponent<Player>().isDead == false)

        {
            if (driveRight)
            {
                collision.gameObject.GetComponent<Movement>().turnRight();
            }
            else
            {
                collision.gameObject.GetComponent<Movement>().turnLeft();
            }
            collision.gameObject.GetComponent<Movement>().direction = 0;
            collision.gameObject.GetComponent<Movement>().InvokeTOCancelDash();
            collision.gameObject.GetComponent<Movement>().dashTime = collision.gameObject.GetComponent<Movement>().startDashTime;
            GetComponent<Rigidbody2D>().isKinematic = false;
            Camera.main.GetComponent<CamerFollow>().inCart = true;

            if (driveRight)
            {
                Camera.main.GetComponent<CamerFollow>().cartOffSetRight = true;
            }
            else
            {
                Camera.main.GetComponent<CamerFollow>().cartOffSetRight = false;
            }

            start = true;
            playerSitting = true;

            

            Player = collision.gameObject;

            Player.GetComponent<Player>().canMove = false;

         
            Player.GetComponent<Movement>().sittingInMinecart = true;

            Player.transform.parent = sitPoint.gameObject.transform;

            Player.GetComponent<Movement>().aimJoystick.gameObject.SetActive(false);
            Player.GetComponent<Movement>().FightBtnMobile.gameObject.SetActive(false);
            Player.GetComponent<Movement>().DashBtnMobile.gameObject.SetActive(false);

            Player.GetComponent<Movement>().moveJoystick.gameObject.SetActive(true);
            Player.GetComponent<Movement>().JumpBtnMobile.gameObject.SetActive(true);

            collision.gameObject.GetComponent<Movement>().TestAnim.SetBool("Running", false);
            collision.gameObject.GetComponent<Movement>().TestAnim.SetTrigger("Idle");
            collision.gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        }
    }

    void FixedUpdate()
    {
        if(start)
        {


            // Picks the speed from the four combinations. With the default values, a seated ride
            // to the right moves at x = 15 and an empty cart to the left at x = -8. The y velocity
            // is kept, so gravity still acts. An empty cart keeps moving after Rausspringen,
            // because start stays true.
            if (playerSitting && driveRight)
            {
                GetComponent<Rigidbody2D>().velocity = new Vector2(speedWithPlayer, GetComponent<Rigidbody2D>().velocity.y);
            }
            else if (playerSitting == false && driveRight)
            {
                GetComponent<Rigidbody2D>().velocity = new Vector2(speedWithoutPlayer, GetComponent<Rigidbody2D>().velocity.y);
            }
            else if (playerSitting && driveRight == false)
            {
                GetComponent<Rigidbody2D>().velocity = new Vector2(-speedWithPlayer, GetComponent<Rigidbody2D>().velocity.y);
            }
            else if (playerSitting == false && driveRight == false)
            {
                GetComponent<Rigidbody2D>().velocity = new Vector2(-speedWithoutPlayer, GetComponent<Rigidbody2D>().velocity.y);
            }


            if(GetComponent<AudioSource>().isPlaying == false)
            {
                GetComponent<AudioSource>().Play();
            }

            // Both wheels turn by -15 degrees about z on each physics step, in the same direction
            // whichever way the cart drives.
            Wheel1.transform.Rotate(0, 0, -15);
        Wheel2.transform.Rotate(0, 0, -15);
        }
        else
        {
            // Runs after ResetPos or FallInLava have cleared start, so the cart goes silent.
            if (GetComponent<AudioSource>().isPlaying == true)
            {
                GetComponent<AudioSource>().Stop();
            }
        }
        


    }
}
