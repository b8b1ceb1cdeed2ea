/*
 * While the player stays in this trigger, RoomCam's local position is set to RoomCamPos. A Lerp
 * with t of 1 returns RoomCamPos itself.
 */
using UnityEngine;

public class RoomTriggerZone : MonoBehaviour
{
    public GameObject RoomCam;
    public Vector3 RoomCamPos;

    private void OnTriggerStay2D(Collider2D collision)
    {
        if(collision.gameObject.CompareTag("Player"))
        {
            RoomCam.transform.localPosition = Vector3.Lerp(RoomCam.transform.position, RoomCamPos, 1);
        }
    }
}
