/*
 * Serializable record with a high score and a first-run flag that starts true.
 */
using UnityEngine;


[System.Serializable]
public class KrabuSaveData
{
    public int highScore;
    public bool firstTime = true;
}
