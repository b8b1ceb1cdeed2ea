using UnityEngine;

/// <summary>
/// Marks a water tile and the way its current runs; Movement reads dir when the player enters or
/// leaves the water.
/// </summary>
public class WaterType : MonoBehaviour
{
    public enum direction
    {
        horizontal,
        vertical
    }

    public direction dir;
}
