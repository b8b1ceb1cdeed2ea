/*
 * Sets its Rigidbody2D to a constant horizontal velocity on every physics step: to the right when
 * moveRight is true, to the left otherwise.
 */
using UnityEngine;

public class MoveInDirection : MonoBehaviour
{
    public bool moveRight;
    public float speed = 2f;

    void Start()
    {
        
    }

    void FixedUpdate()
    {
        if (moveRight)
        {
            GetComponent<Rigidbody2D>().velocity = Vector2.right * speed;
        }
        else
        {
            GetComponent<Rigidbody2D>().velocity = Vector2.left * speed;
        }
    }
}
