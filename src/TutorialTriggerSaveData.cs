/*
 * Serialized save state recording whether this trigger's tutorial was already shown.
 */
using UnityEngine;

[System.Serializable]
public class TutorialTriggerSaveData
{
    public bool tutorialSeen;
}
