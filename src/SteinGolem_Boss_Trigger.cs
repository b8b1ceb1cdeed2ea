/*
 * On player entry, this freezes the player and resets the Movement object's rotation and its first
 * child's local rotation to fixed angles. It then disables its own box collider so it fires only
 * once and starts BossMoveIn on the Boss_Steingolem.
 */
using UnityEngine;

public class SteinGolem_Boss_Trigger : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            FindObjectOfType<Player>().canMove = false;
            FindObjectOfType<Player>().GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            FindObjectOfType<Player>().GetComponent<Rigidbody2D>().isKinematic = true;
            FindObjectOfType<Movement>().transform.rotation = Quaternion.Euler(0f, 0f, 0f);
            FindObjectOfType<Movement>().transform.GetChild(0).transform.localRotation = Quaternion.Euler(0f, 0f, -90f);
            GetComponent<BoxCollider2D>().enabled = false;
            FindObjectOfType<Boss_Steingolem>().StartCoroutine(FindObjectOfType<Boss_Steingolem>().BossMoveIn());
        }
    }
}
