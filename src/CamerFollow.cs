/*
 * Runs a two-level camera rig. FixedUpdate moves the parent toward target plus offset, handles the
 * cart mode and the look up or down input, then clamps the parent to the limits. Update shakes
 * this child object through its local position and counts the shake down in unscaled time.
 * FixedUpdate keeps that local shake within ±0.3. StartShake sets the shake length and power
 * unless the ScreenShake preference turns it off.
 */
using UnityEngine;

public class CamerFollow : MonoBehaviour {

    [Header("Control Values")]

    public float followSpeed = 0.125f;

    public Vector3 offset;

    private Vector3 velocity = Vector3.zero;

    public bool followThePlayer = true;
    public float xRightLimit;
    public float xLeftLimit;
    public float yUpLimit;
    public float yDownLimit;

    [Header("Camera Abilities")]

    public GameObject NPC;

    public bool followPlayer = false;

    public bool canLookUpAndDown;

    public bool inCart = false;

    /// <summary>
    /// Keeps the offset set in the Inspector as of Start. Releasing the look input resets to this
    /// value.
    /// </summary>
    Vector2 normalOffset;

    [HideInInspector]
    public Transform target;

    Vector3 point;
    Vector3 delta;
    Vector3 destination;

    Vector3 NPCpoint;
    Vector3 NPCdelta;
    Vector3 NPCdestination;

    // Screenshake
    float shakeTimeRemaining;
    float shakePower;
    float shakeFadeTime;
    [Header("Cam Shake")]
    private float shakeDuration = 0f;
    [HideInInspector]
    public bool cartOffSetRight = false;
    private float shakeAmount = 0f;
    public Movement movement;

    // Use this for initialization
    void Start () {
        // Start needs an object tagged Player that has a Movement component.
        movement = GameObject.FindWithTag("Player").GetComponent<Movement>();
        normalOffset = offset;
        target = GameObject.FindWithTag("Player").transform;
    }

    private void OnEnable()
    {
        // Clearing the shake on enable stops a re-enabled camera from resuming a shake that was
        // still running.
        shakeDuration = 0f;
        shakeAmount = 0f;
    }

    private void Update()
    {
        if (shakeDuration > 0)
        {
            // Each frame adds a random offset of up to shakeAmount. The offsets add up, so the
            // clamp in FixedUpdate limits the shake to ±0.3 on x and y.
            transform.localPosition += Random.insideUnitSphere * shakeAmount;
            shakeDuration -= Time.unscaledDeltaTime * 1;
        }
        else
        {
            shakeDuration = 0f;
            transform.localPosition = Vector3.zero;
        }
    }

    //Move camera
    private void FixedUpdate()
    {
        // Following needs inCart false, followPlayer true and a target. Swimming uses a faster 0.6
        // lerp. For example, going from y 0 toward 10, swimming reaches 6 in one step, while the
        // default 0.125 reaches 1.25.
        if (!inCart && followPlayer && followPlayer && target)
        {
            if (movement.swimming)
            {
                Vector3 desiredPosition = target.position + offset;
                Vector3 smoothedPosition = Vector3.Lerp(transform.parent.transform.position, desiredPosition, 0.6f);
                transform.parent.transform.position = smoothedPosition;
            }
            else
            {
                Vector3 desiredPosition = target.position + offset;
                Vector3 smoothedPosition = Vector3.Lerp(transform.parent.transform.position, desiredPosition, followSpeed);
                transform.parent.transform.position = smoothedPosition;
            }
        }
        if (inCart)
        {
            // Cart mode does not check target, fixes z at -10 and shifts the camera 1 unit to the
            // side that cartOffSetRight picks.
            Vector3 endPos = target.transform.position;
            Vector3 newPos = Vector3.Lerp(transform.parent.transform.position, endPos, 0.125f);
            newPos.z = -10;
            if (cartOffSetRight)
            {
                transform.parent.transform.position = new Vector3(newPos.x + 1, newPos.y, -10);
            }
            else
            {
                transform.parent.transform.position = new Vector3(newPos.x - 1, newPos.y, -10);
            }
        }

        if (canLookUpAndDown)
        {
            // Each physics step with the stick held down moves the offset 1 unit. The clamp below
            // stops it at 3, so the look reaches its limit within a few steps.
            if (Input.GetAxisRaw("Vertical") <= -0.4f && Mathf.Abs(Input.GetAxisRaw("Horizontal")) <= 0.3f && transform.position.y > yDownLimit)
            {
                offset = offset - new Vector3(0, 1, 0);
            }
            else if (Input.GetAxisRaw("Vertical") >= 0.4f && Mathf.Abs(Input.GetAxisRaw("Horizontal")) <= 0.3f && transform.position.y < yUpLimit)
            {
                offset = offset + new Vector3(0, 1, 0);
            }
            else
            {
                offset = normalOffset;
            }
        }
        //Look Limits 
        offset = new Vector2(offset.x,Mathf.Clamp(offset.y,-3,3));
        // The parent is clamped to the limits every step, even when it is not following.
        transform.parent.transform.position = new Vector3(Mathf.Clamp(transform.parent.transform.position.x, xLeftLimit, xRightLimit), Mathf.Clamp(transform.parent.transform.position.y, yDownLimit, yUpLimit), -10);
        transform.localPosition = new Vector3(Mathf.Clamp(transform.localPosition.x, -0.3f, 0.3f), Mathf.Clamp(transform.localPosition.y, -0.3f, 0.3f), 0);

    }


    //Shake the camera
    public void StartShake(float length, float power)
    {
        // The default preference value of 0 allows shaking. Any other value ignores the request.
        if (PlayerPrefs.GetInt("ScreenShake", 0) == 0)
        {
            shakeDuration = length;
            shakeAmount = power;
        }
        else
        {
            return;
        }
    }
}
