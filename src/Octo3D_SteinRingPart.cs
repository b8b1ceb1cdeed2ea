/*
 * Once gooo is set, the piece moves backward along its own forward axis at speed every physics
 * step. Three kinds of hit disable it with a stone-break sound and effect: the player while it is
 * moving, a Maki3D_AbilityHitbox while the current shark is Hammerhai and the piece is breakable,
 * or the arena water wall.
 */
using TMPro;
using UnityEngine;

public class Octo3D_SteinRingPart : MonoBehaviour
{
    public bool gooo;
    public float speed;
    public bool breakable;

    public GameObject DestroyVFX;

    private void FixedUpdate()
    {
        if (gooo)
        {
            gameObject.GetComponent<Rigidbody>().velocity = -transform.forward* speed;
        }
    }

    private void OnCollisionEnter(Collision collision)
    {

        if (collision.gameObject.tag == "Player")
        {
            if (gooo)
            {
                GameObject.FindWithTag("Sound").GetComponent<SoundManager>().StoneBreak(transform.position);
                Instantiate(DestroyVFX, transform.position, Quaternion.identity);
                transform.gameObject.SetActive(false);
            }
        }

        // All three conditions must hold, so a hammerhead hit on a piece with breakable false does
        // nothing.
        if(collision.gameObject.GetComponent<Maki3D_AbilityHitbox>() && FindObjectOfType<Player>().currentHai == Player.Haie.Hammerhai && breakable)
        {
            GameObject.FindWithTag("Sound").GetComponent<SoundManager>().StoneBreak(transform.position);
            Instantiate(DestroyVFX, transform.position, Quaternion.identity);
            transform.gameObject.SetActive(false);
        }

        if (collision.gameObject.name == "Octo Arena Wasser Wand")
        {
            GameObject.FindWithTag("Sound").GetComponent<SoundManager>().StoneBreak(transform.position);

            Instantiate(DestroyVFX, transform.position, Quaternion.identity);
            transform.gameObject.SetActive(false);
        }
    }
}
