/*
 * On each physics step, sets velocity to forward times speed, so rotating the object steers it.
 */
using UnityEngine;

public class Octo_Bullet3D : MonoBehaviour
{
    public float speed;
    private void FixedUpdate()
    {
        GetComponent<Rigidbody>().velocity = transform.forward * speed;
    }
}
