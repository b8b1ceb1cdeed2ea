using UnityEngine;
using System;
using System.Security.Cryptography;

[System.Serializable]
public class MetaFile
{
    /// <summary>
    /// Version number of the metafile layout, kept for adding new data later.
    /// </summary>
    public int versionOfMetaFile;                                                           //Puffer für neue Daten
    public float sfxVolume;
    public float musicVolume;
    public Language language;

    /// <summary>
    /// The three save slots default to the names "Save 1" to "Save 3" with matching folder paths.
    /// </summary>
    public Metadata Save1 = new Metadata("Save 1", "/SaveFilesFolder/Save 1");
    public Metadata Save2 = new Metadata("Save 2", "/SaveFilesFolder/Save 2");
    public Metadata Save3 = new Metadata("Save 3", "/SaveFilesFolder/Save 3");
    public enum Language
    {
        englisch,
        german
    }
}

[System.Serializable]
public class Metadata
{
    public string saveFilePath;
    public string fileName;
    public int currentRaum; // Nekrosi Insel
    public int currentRaum_NPCIsland; // NPC Insel
    public int currentRaum_VulkanInsel; // Vulkan Insel
    public int currentRaum_Plantania; // Plantanie Insel
    public int currentRaum_OctosPalast; // Octos Palast
    public int currentRaum_Piratenschiff; // Piratenschiff
    public bool riffhaiZahn; // braucht man um Perikata zu finden (Prototyp Quest 4)
    public bool makoHaiZahn; // braucht man um Perikata zu finden (Prototyp Quest 4)
    public bool hammerHaiZahn; // braucht man um Perikata zu finden (Prototyp Quest 4)
    public int ProgressInProzent;
    public int currentScene;
    /// <summary>
    /// A new slot counts as empty until real data is written to it.
    /// </summary>
    public bool empty = true;
    public float playTime;
    public int questsCompleted;

    public Metadata(string FileName, string FilePath)
    {
        fileName = FileName;
        playTime = 0;
        empty = true;
        // SaveManager.root is read while this constructor runs, so it must be set before a
        // MetaFile is built.
        saveFilePath = SaveManager.root + FilePath;
    }
}
