/*
 * Disables its own GameObject at startup when running on a handheld device.
 */
using UnityEngine;

public class DeactivateOnMobile : MonoBehaviour
{
    private void Start()
    {
        if (SystemInfo.deviceType == DeviceType.Handheld) { this.transform.gameObject.SetActive(false); }
    }
}
