/*
 * Declares a component whose Start and Update are empty.
 */
using UnityEngine;

public class Vulkan_Drache_BodyPart : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
