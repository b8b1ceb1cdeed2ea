/*
 * Marks where a blast will hit by tracking the player. It stops tracking after 1.8 seconds and
 * explodes at 2 seconds.
 */
using UnityEngine;

public class Bomben_Indicator3D : MonoBehaviour
{
    public bool followPlayer = true;
    public GameObject ExplosionVFX;
    public Transform player;
    // Start is called before the first frame update
    void Start()
    {
        Invoke("stopFollow", 1.8f);
        Invoke("explode", 2f);
    }

    void FixedUpdate()
    {
        if (followPlayer == true)
        {
            // Keeps its own height and copies only the player's x and z, so player must be
            // assigned.
            transform.position = new Vector3(player.position.x, transform.position.y, player.position.z);
        }
    }
    public void stopFollow()
    {
        followPlayer = false;
    }

    public void explode()
    {
        // The effect is placed at a fixed height of 0.21 and scaled up 2.6 times.
        GameObject explosion = Instantiate(ExplosionVFX, new Vector3(transform.position.x, 0.21f, transform.position.z), Quaternion.identity);
        explosion.transform.localScale = new Vector3(2.6f,2.6f,2.6f);
        Destroy(transform.gameObject);
    }
}
