/*
 * Turns this object about z by speed degrees per physics step: positive for links, negative for
 * rechts.
 */
using UnityEngine;

public class RotateObject : MonoBehaviour
{
    public Richtung richtung;

    public float speed;

    private void FixedUpdate()
    {
        if(richtung == Richtung.links)
        {
            transform.Rotate(0, 0, 1f * speed);
        }
        if (richtung == Richtung.rechts)
        {
            transform.Rotate(0, 0, -1f * speed);
        }
    }

    public enum Richtung
    {
        links,
        rechts
    }
}
