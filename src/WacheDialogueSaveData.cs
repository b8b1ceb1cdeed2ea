/*
 * Serializable save data holding a dialogue Phase number and the WegenQuestBedankt flag.
 */
using TMPro;
using UnityEngine.UI;
using UnityEngine;
using Steamworks;
using System;

[System.Serializable]
public class WacheDialogueSaveData
{
	public int Phase;

	public bool WegenQuestBedankt;
}
