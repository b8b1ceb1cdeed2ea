/*
 * Serializable save record holding a high score and a first-run flag.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

#region Save System

[System.Serializable]
public class PelipeSaveData
{
    public int highScore;
    public bool firstTime = true;
}

#endregion
