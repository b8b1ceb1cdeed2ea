/*
 * Serializable save record with one public opened flag; [System.Serializable] lets Unity serialize
 * its field.
 */
using UnityEngine;

[System.Serializable]
public class TruheSaveData
{
    public bool opened;
}
