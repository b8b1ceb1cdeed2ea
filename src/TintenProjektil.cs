/*
 * An ink projectile that spawns DestroyVFX and destroys itself on hitting the player (1 damage),
 * layers 8 or 27, or the AI_Krabbe, AI_Seeigel and AI_Oktopus enemies (2 damage each, passing this
 * transform).
 */
using UnityEngine;

public class TintenProjektil : MonoBehaviour
{
    public GameObject DestroyVFX;
    public GameObject ownObjectToIgnore;

    /// <summary>
    /// The tests are separate ifs, and Destroy takes effect only after this callback, so a collider
    /// matching two of them, say an AI_Krabbe on layer 8, spawns DestroyVFX twice.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            collision.gameObject.GetComponent<Player>().Hurt(1);
            Instantiate(DestroyVFX, transform.position, Quaternion.Euler(-90f, 0f, 0f));
            Destroy(gameObject);
        }

        if (collision.gameObject.layer == 8)
        {
            Instantiate(DestroyVFX, transform.position, Quaternion.Euler(-90f, 0f, 0f));
            Destroy(gameObject);
        }

        if (collision.gameObject.layer == 27)
        {
            Instantiate(DestroyVFX, transform.position, Quaternion.Euler(-90f, 0f, 0f));
            Destroy(gameObject);
        }


        if (collision.gameObject.GetComponent<AI_Krabbe>())
        {
            collision.gameObject.GetComponent<AI_Krabbe>().Hurt(2, transform);
            Instantiate(DestroyVFX, transform.position, Quaternion.Euler(-90f, 0f, 0f));
            Destroy(gameObject);
        }

        if (collision.gameObject.GetComponent<AI_Seeigel>())
        {
            collision.gameObject.GetComponent<AI_Seeigel>().Hurt(2, transform);
            Instantiate(DestroyVFX, transform.position, Quaternion.Euler(-90f, 0f, 0f));
            Destroy(gameObject);
        }

        // ownObjectToIgnore exempts one octopus from this branch only; the layer tests above still
        // apply to it.
        if (collision.gameObject.GetComponent<AI_Oktopus>() &&
            collision.gameObject != ownObjectToIgnore)
        {
            collision.gameObject.GetComponent<AI_Oktopus>().Hurt(2, transform);
            Instantiate(DestroyVFX, transform.position, Quaternion.Euler(-90f, 0f, 0f));
            Destroy(gameObject);
        }
    }
}
