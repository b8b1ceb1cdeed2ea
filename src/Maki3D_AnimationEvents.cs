/*
 * Two public methods switch the HitBox object on and off.
 */
using UnityEngine;

public class Maki3D_AnimationEvents : MonoBehaviour
{
    public GameObject HitBox;

    public void ActivateHitBox()
    {
        HitBox.SetActive(true);
    }

    public void DeactivateHitBox()
    {
        HitBox.SetActive(false);
    }
}
