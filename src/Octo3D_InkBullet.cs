/*
 * Forces the rigidbody straight up at 160 units per second every physics step.
 */
using UnityEngine;

public class Octo3D_InkBullet : MonoBehaviour
{
    private void FixedUpdate()
    {
        gameObject.GetComponent<Rigidbody>().velocity = Vector3.up * 160f;
    }
}
