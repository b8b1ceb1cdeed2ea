/*
 * Aims and fires the cue in the billiard minigame while manager.gameRunning is true. While
 * canShootBall holds, the cue is placed by the axes or the mouse; holding the mouse or
 * ControllerJump swings a power arrow, and releasing calls checkForForce, which picks a strength
 * and triggers Shoot. PushWhiteBall then applies the force. Once the cue is hidden and the ball
 * has nearly stopped, shooting is allowed again.
 */
using UnityEngine;

public class KöController : MonoBehaviour
{
    public GameObject visual;
    public GameObject WhiteBall;
    public Vector2 dirToPushWhiteBall;
    public float pushStrength;
    public GameObject PowerMeter;
    public GameObject PowerMeterArrow;
    public Transform[] PowerMeterPoints;
    public Camera cam;
    public LineRenderer lr;
    public GameObject PredictionPoint;
    public bool canShootBall;
    public BilliardMinigame manager;


    private void Update()
    {
        if (manager.gameRunning)
        {
            // The up axis points from the cue to the white ball, so transform.up later serves as
            // the push direction.
            transform.rotation = Quaternion.LookRotation(Vector3.forward, WhiteBall.transform.position - transform.position);

            if (canShootBall)
            {
                if (Input.GetMouseButton(0) || Input.GetButton("ControllerJump"))
                {
                    visual.SetActive(true);
                    PowerMeter.SetActive(true);

                    // t = (sin(3·time)+1)/2 swings between 0 and 1 about every 2.1 seconds,
                    // sliding the arrow between the first and last meter points; at t = 0.5 it
                    // sits midway.
                    PowerMeterArrow.transform.position = (Vector2)(Vector2.Lerp(new Vector2(PowerMeterPoints[0].transform.position.x, PowerMeterPoints[0].transform.position.y),
                                                                      new Vector2(PowerMeterPoints[PowerMeterPoints.Length - 1].transform.position.x, PowerMeterPoints[PowerMeterPoints.Length - 1].transform.position.y),
                                                                      (Mathf.Sin(3f * Time.time) + 1) / 2));

                }
                else if (Input.GetAxis("Horizontal") != 0 || Input.GetAxis("Vertical") != 0)
                {
                    Vector2 WhiteBallPos = WhiteBall.transform.position;
                    // The cue sits at the white ball offset by the raw axis values, e.g. axes (1,
                    // 0) put it one unit to the right.
                    transform.position = WhiteBallPos += new Vector2(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical"));
                    transform.position = new Vector2(Mathf.Clamp(transform.position.x, WhiteBallPos.x - 8, WhiteBallPos.x + 8), Mathf.Clamp(transform.position.y, WhiteBallPos.y - 8, WhiteBallPos.y + 8));
                    visual.SetActive(true);
                    lr.enabled = true;
                    lr.positionCount = 2;
                    lr.SetPosition(0, WhiteBall.transform.position);
                    lr.SetPosition(1, PredictionPoint.transform.position);
                }
                else if (Input.GetAxis("Horizontal") == 0 && Input.GetAxis("Vertical") == 0)
                {
                    // The cue follows the mouse only within 3 world units of the white ball;
                    // otherwise the aim line is hidden.
                    if (Vector2.Distance(new Vector3(cam.ScreenToWorldPoint(Input.mousePosition).x, cam.ScreenToWorldPoint(Input.mousePosition).y, 0), WhiteBall.transform.position) < 3)
                    {
                        visual.SetActive(true);
                        transform.position = new Vector3(cam.ScreenToWorldPoint(Input.mousePosition).x, cam.ScreenToWorldPoint(Input.mousePosition).y, 0);
                        lr.enabled = true;
                        lr.positionCount = 2;
                        lr.SetPosition(0, WhiteBall.transform.position);
                        lr.SetPosition(1, PredictionPoint.transform.position);
                    }
                    else
                    {
                        lr.enabled = false;
                    }
                }



                // checkForForce clears canShootBall, so a release fires one shot.
                if (Input.GetMouseButtonUp(0) || Input.GetButtonUp("ControllerJump"))
                {
                    checkForForce();
                }


            }


            // visual is hidden 0.2 seconds after PushWhiteBall; once the ball slows to 0.35 or
            // less it is stopped fully and the cue returns.
            if (!canShootBall && !visual.activeInHierarchy)
            {
                if (WhiteBall.GetComponent<Rigidbody2D>().velocity.magnitude <= 0.35f)
                {
                    visual.SetActive(true);
                    canShootBall = true;
                    WhiteBall.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
                }
            }
        }
    }


    /// <summary>
    /// Returns the index of the meter point nearest the arrow; if none is within 100 units, index 0
    /// is used.
    /// </summary>
    public int checkForForce()
    {
        canShootBall = false;
        float distance = 100;
        int i = 0;
        foreach (Transform point in PowerMeterPoints)
        {

            if (Vector2.Distance(PowerMeterArrow.transform.position, point.position) < distance)
            {
                distance = Vector2.Distance(PowerMeterArrow.transform.position, point.position);
                i = System.Array.IndexOf(PowerMeterPoints, point);

            }

        }



        dirToPushWhiteBall = transform.up;
        // Index 0 gives strength 8, index 4 gives 40.
        pushStrength = (i + 1) * 8;

        // Higher power plays the shot animation faster: indices 0–5 at speed 1, 6–10 at 1.5, 11–15
        // at 2, above 15 at 2.5.
        if (i <= 5)
        {
            GetComponent<Animator>().speed = 1;
        }
        if (i > 5 && i <= 10)
        {
            GetComponent<Animator>().speed = 1.5f;
        }
        if (i > 10 && i <= 15)
        {
            GetComponent<Animator>().speed = 2f;
        }
        if (i > 15)
        {
            GetComponent<Animator>().speed = 2.5f;
        }

        GetComponent<Animator>().SetTrigger("Shoot");


        return i;
    }

    /// <summary>
    /// Applies the stored direction and strength to the white ball, shakes the camera, hides the
    /// meter and adds one to the parent BilliardMinigame's shots.
    /// </summary>
    public void PushWhiteBall()
    {
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Billiard_KugelTreffen();
        Invoke(nameof(köInvis), 0.2f);
        transform.parent.gameObject.GetComponent<BilliardMinigame>().shots++;
        lr.enabled = false;
        WhiteBall.GetComponent<WhiteBallBillard>().ApplyForce(dirToPushWhiteBall, pushStrength);
        cam.GetComponent<CamerFollow>().StartShake(0.1f, 0.1f);
        PowerMeter.SetActive(false);
    }

    public void köInvis()
    {
        visual.SetActive(false);
    }
}
