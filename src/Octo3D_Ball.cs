/*
 * Each physics step it sets the rigidbody velocity to direction times 160. Hitting the player
 * spawns DestroyVFX, plays a stone-break sound and re-aims the ball at the Boss_Octo3D object.
 * Hitting the arena water wall plays the same effect and sound, then destroys the ball.
 */
using UnityEngine;

public class Octo3D_Ball : MonoBehaviour
{
    public Vector3 direction;
    public GameObject DestroyVFX;
    public bool followPlayer;
    private void FixedUpdate()
    {
        gameObject.GetComponent<Rigidbody>().velocity = direction * 160f;
    }

    private void OnCollisionEnter(Collision collision)
    {

        if(collision.gameObject.tag == "Player")
        {
            Instantiate(DestroyVFX, transform.position, Quaternion.identity);
            GameObject.FindWithTag("Sound").GetComponent<SoundManager>().StoneBreak(transform.position);

            direction = FindObjectOfType<Boss_Octo3D>().transform.position - transform.position;
            // Normalizing keeps the new heading at the same 160 speed whatever the distance to the
            // boss.
            direction.Normalize();
        }

        if(collision.gameObject.name == "Octo Arena Wasser Wand")
        {
            Instantiate(DestroyVFX, transform.position, Quaternion.identity);
            GameObject.FindWithTag("Sound").GetComponent<SoundManager>().StoneBreak(transform.position);

            Destroy(gameObject);
        }

    }
}
