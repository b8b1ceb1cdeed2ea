/*
 * Moves Visual back and forth between two waypoints. FixedUpdate sets a constant-speed velocity
 * toward currentWaypoint, and Update switches the target once Visual is within 0.2 units.
 */
using UnityEngine;

public class ChainsawPatrol : MonoBehaviour
{
    public Transform currentWaypoint;
    public Transform Waypoint1;
    public Transform Waypoint2;
    public float speed = 10f;
    public GameObject Visual;
    Vector2 direction;

    void Update()
    {
        // If currentWaypoint starts as neither waypoint, it is never switched, and Visual keeps
        // steering toward that point.
        if (currentWaypoint == Waypoint1 && Vector2.Distance(Visual.transform.position, currentWaypoint.position)< 0.2f)
        {
            currentWaypoint = Waypoint2;
        }
        else if(currentWaypoint == Waypoint2 && Vector2.Distance(Visual.transform.position, currentWaypoint.position) < 0.2f)
        {
            currentWaypoint = Waypoint1;
        }
    }

    private void FixedUpdate()
    {
        direction = (Vector2)(currentWaypoint.position - Visual.transform.position);
        // Normalizing keeps the speed the same at any distance. For example, a gap of (3, 4) at
        // speed 10 gives a velocity of (6, 8).
        direction.Normalize();
        Visual.GetComponent<Rigidbody2D>().velocity = direction * speed;
    }
}
