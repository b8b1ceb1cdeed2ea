/*
 * Keeps playerTouch true while the player collides with this plate. SteinQuetscherLogik reads this
 * flag from two plates to see whether the player touches both at once.
 */
using UnityEngine;

public class SteinQuetschPlatte : MonoBehaviour
{
    public bool playerTouch;

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            playerTouch = true;
        }
    }

    private void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            playerTouch = false;
        }
    }
}
