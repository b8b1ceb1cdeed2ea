using UnityEngine;

/// <summary>
/// Handles the behaviour of destroyable stones (when the player walks through them).
/// </summary>
public class DestructibleFels : MonoBehaviour
{
    public GameObject DestructParticles;
    /// <summary>
    /// The sound and particles are created at the rock's position before it is destroyed, so they
    /// outlive it.
    /// </summary>
    public void DestroyRock()
    {
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().StoneBreak(this.transform.position);
        Instantiate(DestructParticles, this.transform.position, Quaternion.identity);
        Destroy(this.transform.gameObject);
    }
}
