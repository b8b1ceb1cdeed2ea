/*
 * Fades a sprite between opaque and 20% alpha, depending on whether a Player-tagged collider is
 * inside its trigger. The RGB always comes from basicColor, and its alpha is ignored.
 */
using UnityEngine;

public class HiddenArea : MonoBehaviour
{
    public bool hidden = true;
    public Color32 basicColor;
    private void Update()
    {
        if (hidden)
        {
            // Each frame moves alpha 12.5% of the remaining way to the target, so the fade speed
            // depends on frame rate. For example, from 0.2 toward 1: 0.2 + 0.8 × 0.125 = 0.3,
            // stored as byte 76 (about 0.298), then about 0.39.
            GetComponent<SpriteRenderer>().color = new Color32(basicColor.r, basicColor.g, basicColor.b, (byte)(Mathf.Lerp(GetComponent<SpriteRenderer>().color.a, 1f, 0.125f) * 255f));
        }
        else
        {
            GetComponent<SpriteRenderer>().color = new Color32(basicColor.r, basicColor.g, basicColor.b, (byte)(Mathf.Lerp(GetComponent<SpriteRenderer>().color.a, 0.2f, 0.125f) * 255f));
        }
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.CompareTag("Player"))
        {
            hidden = false;
        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            hidden = true;
        }
    }
}
