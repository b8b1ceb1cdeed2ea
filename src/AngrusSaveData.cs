/*
 * Serializable save record holding one boolean flag, which starts out true.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Rendering.VirtualTexturing;
using UnityEngine.UI;


[System.Serializable]
public class AngrusSaveData
{
    public bool ErstesTreffen = true;
}
