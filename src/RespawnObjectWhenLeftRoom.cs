using UnityEngine;

public class RespawnObjectWhenLeftRoom : MonoBehaviour
{
    public GameObject RespawnObject;
    public Transform position;

    public GameObject currentObject;

    void OnEnable()
    {
        CheckForObjectInRoom();
    }

    public void RespawnObj()
    {
        // The new instance is parented here and becomes the object the check looks at.
        GameObject obj = Instantiate(RespawnObject, position.position, Quaternion.identity);
        obj.transform.parent = this.transform;
        currentObject = obj;
    }

    /// <summary>
    /// Respawns when the tracked object is gone or has been moved out from under this holder.
    /// </summary>
    public void CheckForObjectInRoom()
    {
        if(currentObject == null || currentObject.transform.parent != this.transform)
        {
            RespawnObj();
        }
    }
}
