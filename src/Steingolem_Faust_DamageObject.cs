/*
 * Damages the player by dmg on trigger entry, but only while inAttack is set, so touching the fist
 * between attacks is harmless.
 */
using UnityEngine;

public class Steingolem_Faust_DamageObject : MonoBehaviour
{
    public bool inAttack;
    public int dmg;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player") && inAttack)
        {
            collision.gameObject.GetComponent<Player>().Hurt(dmg);
        }
    }
}
