using UnityEngine;

/// <summary>
/// The glass of the drink-mixing minigame. Each liquid drop that falls in counts towards its colour
/// and the total: the fill (first child) grows with the total, and LiquidSprite takes the mix of
/// the counted colours. ZapfereiController scores and empties a glass at 0.93 of full height.
/// </summary>
public class ZapfereiGlas : MonoBehaviour
{
    public float LiquidInsgesamt;
    public float r, g, b;
    public GameObject LiquidSprite;
    public float dropsForFullGlass = 50;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        LiquidParticle drop = collision.GetComponent<LiquidParticle>();
        if (drop == null)
        {
            return;
        }

        if (drop.c == LiquidParticle.color.red) r++;
        if (drop.c == LiquidParticle.color.green) g++;
        if (drop.c == LiquidParticle.color.blue) b++;
        LiquidInsgesamt++;
        Destroy(collision.gameObject);

        Transform fill = transform.GetChild(0);
        fill.localScale = new Vector2(fill.localScale.x, Mathf.Min(LiquidInsgesamt / dropsForFullGlass, 1));
        LiquidSprite.GetComponent<SpriteRenderer>().color = new Color(r / LiquidInsgesamt, g / LiquidInsgesamt, b / LiquidInsgesamt, 1);
    }
}
