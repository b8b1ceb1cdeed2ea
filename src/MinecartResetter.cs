/*
 * When the player enters this trigger, every listed minecart is reset through its ResetPos.
 */
using UnityEngine;

public class MinecartResetter : MonoBehaviour
{
    public ShieldController[] minecarts;
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.CompareTag("Player"))
        {
            foreach (ShieldController c in minecarts)
            {
                c.ResetPos();
            }
        }
    }
}
