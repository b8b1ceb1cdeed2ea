/*
 * While the player stays in this trigger, holding the direction chosen by TreppeNachOben (up with
 * W or input above 0.4, down with S or input below -0.4) enables TreppeColl and puts Geländer at
 * sortingLayerWithPlayer. Releasing it disables the collider and restores sortingLayerDefault.
 */
using UnityEngine;

public class TreppeUnten : MonoBehaviour
{
    public EdgeCollider2D TreppeColl;
    public bool TreppeNachOben = true;
    public SpriteRenderer Geländer;
    public int sortingLayerDefault, sortingLayerWithPlayer;

    public Movement move;

    public void Start()
    {
        move = GameObject.FindWithTag("Player").GetComponent<Movement>();
    }

    /// <summary>
    /// This is evaluated on every physics step while the player overlaps, so the collider follows
    /// the input live: with TreppeNachOben true, a stick at 0.3 fails the 0.4 threshold and keeps
    /// TreppeColl off.
    /// </summary>
    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            if (TreppeNachOben == true)
            {
                if (Input.GetKey(KeyCode.W) || Input.GetAxis("Vertical") > 0.4f ||
                    move.moveJoystick.Vertical > 0.4f)
                {
                    TreppeColl.enabled = true;
                    Geländer.sortingOrder = sortingLayerWithPlayer;
                }
                else
                {
                    TreppeColl.enabled = false;
                    Geländer.sortingOrder = sortingLayerDefault;
                }
            }
            else if (Input.GetKey(KeyCode.S) || Input.GetAxis("Vertical") < -0.4f ||
                     move.moveJoystick.Vertical < -0.4f)
            {
                TreppeColl.enabled = true;
                Geländer.sortingOrder = sortingLayerWithPlayer;
            }
            else
            {
                TreppeColl.enabled = false;
                Geländer.sortingOrder = sortingLayerDefault;
            }
        }
    }
}
