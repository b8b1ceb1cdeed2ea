/*
 * While the player stays in this trigger, holding down (S, the Vertical axis or the move joystick
 * below -0.4) enables TreppeColl and drops GroundObenColl. Otherwise GroundObenColl is restored,
 * while TreppeColl is left as it is.
 */
using UnityEngine;

public class TreppeOben : MonoBehaviour
{
    public EdgeCollider2D TreppeColl;
    public BoxCollider2D GroundObenColl;
    public Movement move;

    public void Start()
    {
        move = GameObject.FindWithTag("Player").GetComponent<Movement>();
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            if (Input.GetKey(KeyCode.S) || Input.GetAxis("Vertical") < -0.4f ||
                move.moveJoystick.Vertical < -0.4f)
            {
                TreppeColl.enabled = true;
                GroundObenColl.enabled = false;
            }
            else
            {
                GroundObenColl.enabled = true;
            }
        }
    }
}
