/*
 * Drives a ship in FixedUpdate. The Horizontal axis yaws it at turnStrength degrees per second and
 * leans it up to 9 degrees around z, and while hasControl is set, forward velocity comes from the
 * Vertical axis when W is held or from the right trigger otherwise.
 */
using UnityEngine;

public class Controller_Piratenschiff : MonoBehaviour
{
    float turnInput;
    public float turnStrength;
    public float speed;
    public bool knockBack;
    public bool hasControl = true;
    public Camera cam;
    public Rigidbody rb;
    public Player p;

    void FixedUpdate()
    {
        turnInput = Input.GetAxis("Horizontal") * 1;


        // Inside FixedUpdate, Time.deltaTime returns the fixed step, so with turnStrength 90 and
        // full input the ship turns 90 degrees per second.
        transform.rotation = Quaternion.Euler(transform.rotation.eulerAngles +
                                            new Vector3(0f, turnInput * turnStrength * Time.deltaTime, 0f));

        // Sets the lean directly from raw input, giving -9, 0 or 9 degrees. The clamp that follows
        // maps the angle into the -180 to 180 range before limiting it.
        transform.rotation = Quaternion.Euler(transform.rotation.eulerAngles.x, transform.rotation.eulerAngles.y, Input.GetAxisRaw("Horizontal") * 9);
        // Keeps the lean within 9 degrees either way.
        transform.rotation = Quaternion.Euler(transform.rotation.eulerAngles.x, transform.rotation.eulerAngles.y, Mathf.Clamp(Mathf.DeltaAngle(0f, transform.rotation.eulerAngles.z), -9, 9));

        

        if (hasControl)
        {
            if (Input.GetKey(KeyCode.W))
            {
                // Velocity is overwritten every step, so with neither W held nor the trigger
                // pressed it becomes zero.
                GetComponent<Rigidbody>().velocity = transform.forward * Input.GetAxis("Vertical") * speed;
            }
            else
            {
                GetComponent<Rigidbody>().velocity = transform.forward * Input.GetAxis("Right Trigger") * speed;
            }

            // Moves the field of view 5% of the remaining gap toward 60 each step; for example, 70
            // becomes 69.5.
            cam.fieldOfView = Mathf.Lerp(cam.fieldOfView, 60, 0.05f);
        }
    }
}
