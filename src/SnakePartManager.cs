/*
 * Records the object's position and rotation as a new bodyPart every physics step, so the list
 * only grows until ClearMarkerList empties it and leaves the current pose as the single entry.
 */
using System.Collections.Generic;
using UnityEngine;
public class SnakePartManager : MonoBehaviour
{


    public List<bodyPart> parts = new List<bodyPart>();

    private void FixedUpdate()
    {
        UpdateMarkerList();
    }

    public void UpdateMarkerList()
    {
        parts.Add(new bodyPart(transform.position, transform.rotation));
    }

    public void ClearMarkerList()
    {
        parts.Clear();
        parts.Add(new bodyPart(transform.position, transform.rotation));
    }



    public class bodyPart
    {
        /// <summary>
        /// Stored as Vector2, so the z of the position is dropped.
        /// </summary>
        public Vector2 position;
        public Quaternion rotation;

        public bodyPart(Vector2 pos, Quaternion rot)
        {
            position = pos;
            rotation = rot;
        }
            
    }

}
