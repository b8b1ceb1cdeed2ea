/*
 * Serializable save data holding a three-value position and a found-key count.
 */
using UnityEngine;

[System.Serializable]
public class AufzugSaveData
{
    public float[] position = { -.01f,-3.53f, 0};

    public int foundKeys;
}
