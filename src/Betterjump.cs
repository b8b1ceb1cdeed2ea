/*
 * Adds extra gravity each frame to shape jumps. A fall gets fallMultiplier times gravity in total,
 * and rising without the jump key or controller button held gets lowJumpMultiplier, which cuts the
 * jump short; isActive marks that case.
 */
using UnityEngine;

public class Betterjump : MonoBehaviour
{
	public float fallMultiplier = 2.5f;
	public float lowJumpMultiplier = 2f;
	public bool isActive;

	Rigidbody2D rb;

    void Start()
    {
		rb = GetComponent<Rigidbody2D>();
    }

    void Update()
    {
        if (rb.velocity.y < 0)
		{
			// With 2.5, the extra term is 1.5 times gravity, for 2.5 in total.
			rb.velocity += Vector2.up * Physics2D.gravity.y * (fallMultiplier - 1) * Time.deltaTime;
		}
		else if (rb.velocity.y > 0 && !Input.GetKey(GetComponent<Player>().save.JumpKey) && !Input.GetButton("ControllerJump"))
		{
			isActive = true;
			rb.velocity += Vector2.up * Physics2D.gravity.y * (lowJumpMultiplier - 1) * Time.deltaTime;
		}
        else
        {
			isActive = false;
        }
    }
}
