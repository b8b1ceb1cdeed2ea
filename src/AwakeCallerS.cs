/*
 * On Awake, calls AwakeForOtherScenes on the SaveManager found in the scene.
 */
using UnityEngine;

public class AwakeCallerS : MonoBehaviour
{
    private void Awake()
    {
       FindObjectOfType<SaveManager>().AwakeForOtherScenes();
    }
}
