using UnityEngine;

/// <summary>
/// Moves sideways at constant speed and snaps back to its start point each time it is re-enabled.
/// </summary>
public class AI_Octo_Seitlich : MonoBehaviour
{
    Vector2 defaultPos;

    public bool moveLeft;

    public float speed;

    public Rigidbody2D rb;

    void Awake()
    {
        defaultPos = transform.position;
    }

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();

        defaultPos = transform.position;
    }

    private void OnEnable()
    {
        // defaultPos is stored in Awake, so it is already set on the first enable.
        if (rb != null)
        {
            transform.position = defaultPos;
        }
    }

    private void FixedUpdate()
    {
        if (moveLeft)
        {
            GetComponent<Rigidbody2D>().velocity = Vector2.left * speed;
            
        }
        else
        {
            GetComponent<Rigidbody2D>().velocity = Vector2.right * speed;
        }
    }
}
