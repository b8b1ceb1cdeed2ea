using UnityEngine;

/// <summary>
/// The cue ball. The cue (KöController) pushes it once its swing animation reaches the ball.
/// </summary>
public class WhiteBallBillard : MonoBehaviour
{
    public void ApplyForce(Vector2 dir, float strength)
    {
        GetComponent<Rigidbody2D>().AddForce(dir.normalized * strength, ForceMode2D.Impulse);
    }
}
