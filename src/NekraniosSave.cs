/*
 * Serializable data holding one flag: whether the boss was beaten.
 */
using UnityEngine;

[System.Serializable]

public class NekraniosSave
{
    public bool beaten;
}
