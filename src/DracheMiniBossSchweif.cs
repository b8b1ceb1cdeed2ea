/*
 * Passes a tail hit on to the manager only while the rock on the tail is inactive.
 */
using UnityEngine;

public class DracheMiniBossSchweif : MonoBehaviour
{
    public GameObject Stein;
    public DracheMinibossManager manager;

    public void Hurt()
    {
        if (!Stein.activeInHierarchy)
        {
            manager.Hurt();
        }
    }
}
