/*
 * Makes the sprite half transparent while the player is inside this trigger and opaque again on
 * exit; OnEnable overwrites any leftover transparency.
 */
using UnityEngine;

public class ToggleVisibility : MonoBehaviour
{
    Color color;

    void Start()
    {
        color = GetComponent<SpriteRenderer>().color;
    }

    private void OnEnable()
    {
        GetComponent<SpriteRenderer>().color = new Color(255, 255, 255, 255);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            Debug.Log("Säulen Transparent");
            // White leaves the sprite's colors untinted, so only alpha drops to half.
            GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            Debug.Log("Säulen Nicht Transparent");
            GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
        }
    }
}
