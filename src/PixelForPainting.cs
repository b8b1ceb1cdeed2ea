/*
 * An empty MonoBehaviour with an explicit parameterless constructor and no fields.
 */
using UnityEngine;
public class PixelForPainting : MonoBehaviour
{
    public PixelForPainting()
    {
    }
}
