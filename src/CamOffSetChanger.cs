/*
 * While the player is inside this trigger, the camera uses newOffSet. Leaving sets the fixed
 * offset (0, 1.4), not the offset the camera had before.
 */
using UnityEngine;

public class CamOffSetChanger : MonoBehaviour
{
    public CamerFollow cam;
    public Vector2 newOffSet;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            cam.offset = newOffSet;
        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            cam.offset = new Vector2(0, 1.4f);
        }
    }
}
