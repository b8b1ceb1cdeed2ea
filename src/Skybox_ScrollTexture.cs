/*
 * Scrolls the sprite's material texture horizontally, advancing the offset by a tenth of
 * scrollSpeed per second.
 */
using UnityEngine;

public class Skybox_ScrollTexture : MonoBehaviour
{
    public float scrollSpeed;
    private float offset;


    // Update is called once per frame
    void Update()
    {
        offset += Time.deltaTime * scrollSpeed/10;
        GetComponent<SpriteRenderer>().material.mainTextureOffset = new Vector2 (offset, 0);
    }
}
