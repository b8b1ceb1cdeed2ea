using UnityEngine;

public class DestroyObject : MonoBehaviour
{
    /// <summary>
    /// When DestroyOverTime is set, the object removes itself TimeUntilDestruction seconds after
    /// Start.
    /// </summary>
    [Header("Destroying Over Time")]
    public bool DestroyOverTime;
    public float TimeUntilDestruction;

    /// <summary>
    /// This flag is not read anywhere in this class.
    /// </summary>
    [Header("DestroyingOnCollision")]
    public bool DestroyOnCollision;

    // Start is called before the first frame update
    void Start()
    {
        if (DestroyOverTime)
        {
            Destroy(gameObject, TimeUntilDestruction);
        }
    }

    
}
