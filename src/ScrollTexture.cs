/*
 * Scrolls the sprite material's texture vertically each frame, adding scrollSpeed/10 per second to
 * the offset, so 0.6 at the default speed of 6.
 */
using UnityEngine;
using UnityEngine.Rendering;

public class ScrollTexture : MonoBehaviour
{
    public float scrollSpeed = 6;

    private float offset;
    private float rotate;

    // Update is called once per frame
    void Update()
    {
        offset += Time.deltaTime * scrollSpeed / 10f;

        GetComponent<SpriteRenderer>().material.mainTextureOffset = new Vector2(0, offset);
    }
}
