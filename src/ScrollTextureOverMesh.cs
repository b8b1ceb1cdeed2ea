using UnityEngine;

public class ScrollTextureOverMesh : MonoBehaviour
{
    private Renderer rend;

    public float xMovement, yMovement;

    // Start is called before the first frame update
    void Start()
    {
        rend = GetComponent<Renderer>();
    }

    // Update is called once per frame
    void Update()
    {
        // Offset uses total elapsed time, so xMovement and yMovement are texture units per second.
        float offsetX = Time.time * xMovement;
        float offsetY = Time.time * yMovement;

        rend.material.SetTextureOffset("_MainTex", new Vector2(offsetX, offsetY));
    }
}
