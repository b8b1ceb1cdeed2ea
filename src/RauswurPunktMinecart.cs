/*
 * Throws the player out of a minecart when a cart carrying them enters this trigger.
 * OnTriggerEnter2D clears the seated state on the cart, on Movement and on the camera, shows the
 * mobile buttons again and unparents the player. The Rauswefen coroutine then shakes the camera,
 * launches the player with a fixed impulse and gives back control half a second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RauswurPunktMinecart : MonoBehaviour
{
    public Player p;
    public bool throwLeft = true;

    // Start is called before the first frame update
    void Start()
    {
        p = GameObject.FindWithTag("Player").GetComponent<Player>();
    }


    private void OnTriggerEnter2D(Collider2D collision)
    {
        // A cart with nobody sitting in it passes through untouched. Every object tagged Cart must
        // carry a ShieldController, because this check reads one.
        if(collision.gameObject.CompareTag("Cart") && collision.gameObject.GetComponent<ShieldController>().playerSitting)
        {
            p.canMove = false;
            collision.gameObject.GetComponent<ShieldController>().playerSitting = false;
            p.GetComponent<Movement>().sittingInMinecart = false;
            p.GetComponent<Movement>().TestAnim.SetTrigger("Jump");
            Camera.main.GetComponent<CamerFollow>().inCart = false;
            p.movement.moveJoystick.gameObject.SetActive(true);
            p.movement.FightBtnMobile.gameObject.SetActive(true);
            p.movement.DashBtnMobile.gameObject.SetActive(true);
            p.movement.JumpBtnMobile.gameObject.SetActive(true);
            p.transform.parent = null;
            collision.gameObject.GetComponent<ShieldController>().Player = null;
            StartCoroutine(Rauswefen());
        }
    }

    public IEnumerator Rauswefen()
    {
        Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.2f);
        p.movement.turnLeft();
        // Velocity is zeroed first, so the launch depends only on the impulse of (-15, 12) or (15,
        // 12) and not on the cart's speed.
        p.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        if (throwLeft)
        {
            p.GetComponent<Rigidbody2D>().AddForce(new Vector2(-15f, 12f), ForceMode2D.Impulse);
        }
        else
        {
            p.GetComponent<Rigidbody2D>().AddForce(new Vector2(15f, 12f), ForceMode2D.Impulse);
        }
        yield return new WaitForSeconds(0.5f);
        p.canMove = true;
    }
}
