/*
 * Starts MakiWins on the scene's NarwaalWettrennen when an object tagged "Player" enters this
 * trigger.
 */
using UnityEngine;


public class NarwaalZiellinie : MonoBehaviour
{

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            FindObjectOfType<NarwaalWettrennen>().StartCoroutine(FindObjectOfType<NarwaalWettrennen>().MakiWins());
        }
    }
}
