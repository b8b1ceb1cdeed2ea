/*
 * Reports to hund when a "Player"-tagged 2D collider enters or leaves this trigger, through
 * PlayerInTriggerRein and PlayerAusTriggerRaus.
 */
using UnityEngine;

public class PetDog_Trigger : MonoBehaviour
{
    public Hund_Movement hund;
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            hund.PlayerInTriggerRein();
        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            hund.PlayerAusTriggerRaus();
        }
    }
}
