/*
 * Turns Lights by -2 degrees about z on every physics step, and skips this once Lights is gone.
 */
using UnityEngine;

public class RotateLightsItem : MonoBehaviour
{
    public GameObject Lights;

    private void FixedUpdate()
    {
        if(Lights != null)
        {
            Lights.transform.Rotate(0, 0, -2);
        }
    }
}
