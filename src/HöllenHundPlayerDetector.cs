/*
 * A child trigger that makes the parent's AI_Höllenhund charge while the player stays inside, but
 * only when rotateTowardsPlayer is true and its attack timer has reached timeBetweenAttacks.
 */
using UnityEngine;

public class HöllenHundPlayerDetector : MonoBehaviour
{
    AI_Höllenhund ai;

    void Start()
    {
        ai = transform.parent.GetComponent<AI_Höllenhund>();
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            if (ai.rotateTowardsPlayer == true)
            {
                if (ai.timerBetweenAttacks >= ai.timeBetweenAttacks)
                {
                    ai.ChargeTowardsPlayer();
                }
            }
        }
    }
}
