/*
 * Turns a grass object into its cut state. It spawns DestroyVFX at GrassDestroyPoint, disables its
 * BoxCollider2D, swaps in DestroyedSprite and calls ACH_LawnMower on the first AchievementManager
 * found; the GameObject itself stays active.
 */
using UnityEngine;

public class Grass : MonoBehaviour
{
    public Transform GrassDestroyPoint;
    public GameObject DestroyVFX;
    public Sprite DestroyedSprite;
    public void Destroy()
    {
        Instantiate(DestroyVFX, GrassDestroyPoint.position, transform.rotation);
        gameObject.GetComponent<BoxCollider2D>().enabled = false;
        gameObject.GetComponent<SpriteRenderer>().sprite = DestroyedSprite;
        FindObjectOfType<AchievementManager>().ACH_LawnMower();
    }
}
