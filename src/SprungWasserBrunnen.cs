/*
 * Any rigidbody entering this trigger plays a water jump sound and gets a splash at its nearest
 * collider point. It is then launched straight up with an impulse of 25, and the player
 * additionally fires its Jump animation trigger.
 */
using UnityEngine;

public class SprungWasserBrunnen : MonoBehaviour
{
    public GameObject WasserSplash;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.GetComponent<Rigidbody2D>())
        {
            GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Maki_JumpIntoWater(transform.position);
            if (collision.gameObject.CompareTag("Player"))
            {
                collision.gameObject.GetComponent<Movement>().TestAnim.SetTrigger("Jump");

            }
            Instantiate(WasserSplash, collision.ClosestPoint(collision.gameObject.transform.position), Quaternion.identity);
            // Clearing the velocity first makes the launch the same no matter how fast the body
            // fell in.
            collision.gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            collision.gameObject.GetComponent<Rigidbody2D>().AddForce(Vector2.up * 25f, ForceMode2D.Impulse);
        }
    }
}
