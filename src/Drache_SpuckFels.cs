/*
 * A projectile rock: when it touches the player it spawns its break effect, deals one damage,
 * plays the stone-break sound and destroys itself.
 */
using UnityEngine;

public class Drache_SpuckFels : MonoBehaviour
{
    public GameObject DestroyVFX;
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            Instantiate(DestroyVFX, this.transform.position, Quaternion.identity);
            collision.GetComponent<Player>().Hurt(1);
            GameObject.FindWithTag("Sound").GetComponent<SoundManager>().StoneBreak(this.transform.position);
            Destroy(this.gameObject);
        }
    }
}
