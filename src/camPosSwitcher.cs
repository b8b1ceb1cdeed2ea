/*
 * Moves a camera's local position between posUp and posDown. Entering the trigger from above picks
 * posDown and entering from below picks posUp. Update then eases the camera toward the chosen
 * position each frame.
 */
using UnityEngine;

public class camPosSwitcher : MonoBehaviour
{
    private bool up = true;
    public Vector3 posUp;
    public Vector3 posDown;
    public Camera cam;
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // A player at exactly the trigger's height changes nothing.
        if (collision.gameObject.CompareTag("Player") && collision.gameObject.transform.position.y > transform.position.y)
        {
            up = false;
        }
        else if (collision.gameObject.CompareTag("Player") && collision.gameObject.transform.position.y < transform.position.y)
        {
            up = true;
        }
    }

    public void Update()
    {
        if (up)
        {
            // The step is 3% of the remaining gap each frame, so the speed depends on the frame
            // rate. For example, going from 0 toward 10 gives 0.3 and then 0.591.
            cam.transform.localPosition = Vector3.Lerp(cam.transform.localPosition, posUp ,0.03f);
        }
        else if(!up)
        {
            cam.transform.localPosition = Vector3.Lerp(cam.transform.localPosition, posDown, 0.03f);
        }
    }
}
