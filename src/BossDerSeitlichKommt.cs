/*
 * Sweeps a body horizontally from one marker to the other. With left set it starts at leftPos and
 * travels right toward rightPos; otherwise it goes from rightPos leftward. OnEnable resets
 * position and motion, FixedUpdate drives the velocity, and Update disables the object on arrival,
 * so enabling it again replays the pass.
 */
using UnityEngine;

public class BossDerSeitlichKommt : MonoBehaviour
{
    public float moveSpeed;
    public bool left;

    public Transform leftPos;
    public Transform rightPos;

    public bool moving = true;

    /// <summary>
    /// Snaps to the start marker and re-arms moving on every enable.
    /// </summary>
    private void OnEnable()
    {
        if (left)
        {
            transform.position = leftPos.position;
        }
        else
        {
            transform.position = rightPos.position;
        }

        moving = true;
    }

    private void Update()
    {
        // Only x is compared, so arrival counts once within 0.2 units horizontally or past the
        // target. Velocity is zeroed before disabling, so no motion is left over on the next enable.
        if (!left && transform.position.x <= leftPos.position.x + 0.2f && moving)
        {
            GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            moving = false;
            transform.gameObject.SetActive(false);
        }

        if (left && transform.position.x >= rightPos.position.x - 0.2f && moving)
        {
            GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            moving = false;
            transform.gameObject.SetActive(false);
        }
    }

    void FixedUpdate()
    {


        // Distance is measured to the target x at the body's own y, so only the horizontal gap
        // counts. Velocity is set each physics step while more than 0.2 units remain.
        if(left && Vector2.Distance(transform.position, new Vector2(rightPos.position.x, transform.position.y)) > 0.2f && moving)
        {
                GetComponent<Rigidbody2D>().velocity = Vector2.right * moveSpeed;
        }
        if(!left && Vector2.Distance(transform.position, new Vector2(leftPos.position.x, transform.position.y)) > 0.2f && moving)
        {
                GetComponent<Rigidbody2D>().velocity = Vector2.left * moveSpeed;
        }
    }
}
