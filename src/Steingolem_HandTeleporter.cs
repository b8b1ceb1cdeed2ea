/*
 * A portal for the golem's hands: a portal with left set moves only right hands, and one without
 * it moves only left hands. The hand lands at the other portal's x and at the player's current y.
 */
using UnityEngine;

public class Steingolem_HandTeleporter : MonoBehaviour
{
    public bool left;
    public Transform anderesPortal;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.GetComponent<Boss_Steingolem_Hand>())
        {
            // && binds tighter than ||, so this reads as (left and right hand) or (not left and
            // left hand). For example, left = true with rechteHand = true teleports.
            if (left && collision.GetComponent<Boss_Steingolem_Hand>().rechteHand || !left && !collision.GetComponent<Boss_Steingolem_Hand>().rechteHand)
            {
                collision.gameObject.transform.position = new Vector2(anderesPortal.position.x, GameObject.FindWithTag("Player").transform.position.y);
            }
        }
    }
}
