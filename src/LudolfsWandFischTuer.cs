/*
 * Serializable save record with one bool, geöffnet, false by default.
 */
using UnityEngine;

[System.Serializable]
public class LudolfTürData
{
    public bool geöffnet;
}
