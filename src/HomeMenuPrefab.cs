/*
 * Holds a public MenuCam reference for other components to read.
 */
using UnityEngine;

public class HomeMenuPrefab : MonoBehaviour
{
    public MenuCam menuManager;
}
