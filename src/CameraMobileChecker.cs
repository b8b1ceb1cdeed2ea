/*
 * On handheld devices, disables the rendering Volume on this object at Start, which turns off its
 * effects.
 */
using UnityEngine;

public class CameraMobileChecker : MonoBehaviour
{
    void Start()
    {
        if (SystemInfo.deviceType == DeviceType.Handheld)
        {
            GetComponent<UnityEngine.Rendering.Volume>().enabled = false;
        }
    }
}
