/*
 * Keeps one persistent manager that owns the save state. This state is a MetaFile with settings
 * and per-slot summaries, plus a dictionary of save objects for the active slot, and both are
 * written with BinaryFormatter under the persistent data path. In the menu scene, Awake prepares
 * the save folder and loads the meta file; in any other scene it loads the slot file at
 * currentSaveFilePath. SaveableMonoBehaviour components get their objects through getSaveData, and
 * save() writes the meta file and then the dictionary. Leaving a level or quitting adds play time
 * and rewrites the meta file.
 */
using System.Collections.Generic;
using UnityEngine;

using System;
using System.IO;

using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

using UnityEngine.SceneManagement;

using UnityEngine.UI;

using TMPro;
using Steamworks;

public class SaveManager : MonoBehaviour
{
    public enum input
    {
        mausUndKeyboard,
        gamepad
    }

    /// <summary>
    /// Set in Awake, and placed in front of each slot path when a Metadata is constructed.
    /// </summary>
    public static string root;
    
    /// <summary>
    /// Maps the IDs from SaveableMonoBehaviour.getSaveObjectID to their data objects; a slot file
    /// holds exactly this dictionary.
    /// </summary>
    public Dictionary<string, object> saveData;

    
    public MetaFile meta;
    public int PathIndex;

    public RawImage[] SaveIconImg;
    public Texture2D[] SaveIconTextures;
    /// <summary>
    /// The first manager to wake. Later copies remove themselves, and only this one counts play
    /// time in OnSceneUnloaded.
    /// </summary>
    private static SaveManager instance;

    public string Name;

    public List<String> pathsForDeletion;

    public HomeMenuManager home;

    public int Sprache;
    public int Grafik;

    public bool playedOnMobile;


    [Header("CurrentSaveFile Stats")]
    public string currentSaveFilePath;
    [Header("CurrentSaveFile Stats")]
    public string currentSaveFileName;
    /// <summary>
    /// In currentMetaData, 1 selects Save1 and 2 selects Save2; every other value, including 0,
    /// selects Save3.
    /// </summary>
    public int currentSaveFileIndex;

    public input aktuellerInput;

    /// <summary>
    /// Written into the meta file on every save. A loaded meta file with a different value triggers
    /// the warning about an outdated save.
    /// </summary>
    public int version = 1;

    private void OnEnable()
    {
        SceneManager.sceneUnloaded += OnSceneUnloaded;
    }

    void Awake()
    {
        // root must be set before any Metadata is built, such as the new MetaFile in LoadMetaFile,
        // because the slot paths are made from it.
        root = Application.persistentDataPath;
        Application.targetFrameRate = 60;
        if (instance)
        {
            // Destroy(this) removes only this duplicate component; its GameObject stays.
            Destroy(this);
        }
        else
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        // LoadMetaFile loads only while meta is null, so clearing it here makes the file be read
        // again.
        meta = null;
        if (SceneManager.GetActiveScene().buildIndex == 0)
        {
            if (SystemInfo.deviceType == DeviceType.Handheld)
            {
                playedOnMobile = true;
            }
            else
            {
                playedOnMobile = false;
            }


            // The folder and the three slot files are ensured on disk before the meta file is
            // loaded.
            CheckForSaveFileDirectoryAndCreateOneIfNoetig();

            LoadMetaFile();
            return;
        }

        // AwakeForOtherScenes runs this same slot load on demand.
        LoadFileOrCreateOne();
    }

    public void AwakeForOtherScenes()
    {
        LoadFileOrCreateOne();
    }

    public void CheckForSaveFileDirectoryAndCreateOneIfNoetig()
    {
        // DemoSave is a one-time flag. On the first run where it reads 0, any existing save folder
        // and meta file are deleted, and the flag is then set to 1, so the wipe does not repeat on
        // that device.
        if (PlayerPrefs.GetInt("DemoSave",0) == 0)
        {
            PlayerPrefs.SetInt("DemoSave", 1);
            if (Directory.Exists(Application.persistentDataPath + "/SaveFilesFolder"))
            {
                Directory.Delete(Application.persistentDataPath + "/SaveFilesFolder", true);
            }

            if (File.Exists(Application.persistentDataPath + "/MetaFile"))
            {
                File.Delete(Application.persistentDataPath + "/MetaFile");
            }
        }
        if (!Directory.Exists(Application.persistentDataPath + "/SaveFilesFolder"))
        {
            Directory.CreateDirectory(Application.persistentDataPath + "/SaveFilesFolder");
        }

        if (!File.Exists(Application.persistentDataPath + "/SaveFilesFolder/Save 1"))
        {
            // Close releases the handle that File.Create opens, and the slot starts as a zero-byte
            // file.
            File.Create(Application.persistentDataPath + "/SaveFilesFolder/Save 1").Close();
        }

        if (!File.Exists(Application.persistentDataPath + "/SaveFilesFolder/Save 2"))
        {
            File.Create(Application.persistentDataPath + "/SaveFilesFolder/Save 2").Close();
        }

        if (!File.Exists(Application.persistentDataPath + "/SaveFilesFolder/Save 3"))
        {
            File.Create(Application.persistentDataPath + "/SaveFilesFolder/Save 3").Close();
        }
    }

    public void LoadFileOrCreateOne()
    {
        Debug.Log("Loading save data from disk...");

        // A zero-byte slot, as created by CheckForSaveFileDirectoryAndCreateOneIfNoetig, makes
        // Deserialize throw SerializationException. So does a file refused by SaveDataBinder, and
        // both end in the catch below with an empty dictionary.
        if (File.Exists(currentSaveFilePath))
        {
            BinaryFormatter bf = new BinaryFormatter();
            bf.Binder = new SaveDataBinder();
            FileStream file = new FileStream(currentSaveFilePath, FileMode.Open);

            try
            {
                saveData = bf.Deserialize(file) as Dictionary<string, object>;
            } catch (SerializationException se)
            {
                Debug.LogWarning("Could not de-serialize save data, reason:");
                Debug.LogException(se);
                Debug.LogWarning("Creating empty save data obj");
                saveData = new Dictionary<string, object>();
            }

            file.Close();
        }
        else
        {
            Debug.LogWarning("The save file was not present - creating new save data");
            saveData = new Dictionary<string, object>();
        }
    }

    public void save() 
    {
        // An empty dictionary writes nothing, neither the meta file nor the slot file.
        if (saveData.Count > 0)
        {
            Debug.Log("Writing to disc");
            SaveMetaFile();

            foreach (string key in saveData.Keys)
            {
                Debug.Log("Have SaveData Key: " + key);
            }
            BinaryFormatter bf = new BinaryFormatter();
            // The target is the saveFilePath of the slot chosen by currentSaveFileIndex.
            // FileMode.Create truncates the file, so it is replaced whole.
            FileStream file = File.Open(currentMetaData().saveFilePath, FileMode.Create);
            bf.Serialize(file, saveData);
            file.Close();
            Debug.Log("SaveData write success!");
        }
    }

    public Metadata currentMetaData()
    {
        if(currentSaveFileIndex == 1)
        {
            return meta.Save1;
        }

        if (currentSaveFileIndex == 2)
        {
            return meta.Save2;
        }
        
        return meta.Save3;
    }

    public T getSaveData<T>(string id) where T : new()
    {
        object _saveData = null;

        // A stored entry is cast back to T, so an entry of a different type under the same ID
        // throws InvalidCastException.
        if (saveData.TryGetValue(id,out _saveData))
        {
            Debug.Log("Pulled " + id + " out of dictionary");
            return (T)_saveData;
        }

        // A missing ID gets a new T, which is stored right away. When T is a class, the caller and
        // the dictionary share the same object, so later field changes are written by the next
        // save() without any copying back.
        T newSaveData = new T();
        saveData.Add(id, newSaveData);
        Debug.Log("Created entry for " + id);


        return newSaveData;
    }



    public void LoadMetaFile()
    {
        string path = Application.persistentDataPath + "/MetaFile";
        // The file is loaded at most once while meta stays set. A missing file gives a fresh
        // MetaFile whose three slots are all marked empty.
        if (meta == null)
        {
            if (File.Exists(path))
            {
                BinaryFormatter bf = new BinaryFormatter();
                bf.Binder = new SaveDataBinder();
                FileStream file = new FileStream(path, FileMode.Open);
                meta = bf.Deserialize(file) as MetaFile;
                file.Close();
                // A version mismatch only opens the warning through home, which must be assigned;
                // the loaded meta stays in use.
                if(meta.versionOfMetaFile != version)
                {
                    home.OpenWarningWhenSaveFileisOutdated();
                }
            }
            else
            {
                meta = new MetaFile();
            }
        }
    }

    /// <summary>
    /// Removes the meta file and the whole slot folder; PlayerPrefs such as DemoSave are left as
    /// they are.
    /// </summary>
    public void DeleteGameDataAndCloseGame()
    {
        if (File.Exists(Application.persistentDataPath + "/MetaFile"))
        {
            File.Delete((Application.persistentDataPath + "/MetaFile"));
        }

        if (Directory.Exists(Application.persistentDataPath + "/SaveFilesFolder"))
        {
            Directory.Delete(Application.persistentDataPath + "/SaveFilesFolder",true);
        }
    }

    public void RestartScene()
    {
        SceneManager.LoadScene(0);
    }

    public void SaveMetaFile()
    {
        // In the menu scene (index 0) the slot summary is not touched and only the meta file is
        // written.
        if (SceneManager.GetActiveScene().buildIndex >= 1)
        {
            // Any save made from a level marks the current slot as used.
            if (currentMetaData().empty)
            {
                currentMetaData().empty = false;
            }
        
            // The three tooth flags mirror the player's item list on every save, so losing an item
            // also clears its flag.
            if (FindObjectOfType<Player>().save.Items.Contains("ReefSharkTeeth"))
            {
                currentMetaData().riffhaiZahn = true;
            } else
            {
                currentMetaData().riffhaiZahn = false;
            }

            if (FindObjectOfType<Player>().save.Items.Contains("HammerheadSharkTeeth"))
            {
                currentMetaData().hammerHaiZahn = true;
            } else
            {
                currentMetaData().hammerHaiZahn = false;
            }

            if (FindObjectOfType<Player>().save.Items.Contains("MakoSharkTeeth"))
            {
                currentMetaData().makoHaiZahn = true;
            }
            else
            {
                currentMetaData().makoHaiZahn = false;
            }
        
            // Scene 2 stores a position instead of a room index.
            if(SceneManager.GetActiveScene().buildIndex == 2)
            {
                // A save made while riding Pelipe is moved to scene 3 at a fixed NPC island
                // position, and onPelipe is cleared, so loading resumes on the island instead of
                // in scene 2.
                if (FindObjectOfType<Player>().save.onPelipe)
                {
                    FindObjectOfType<Player>().save.onPelipe = false;
                    FindObjectOfType<Player>().save.currentSavedDungeon = 3;
                    currentMetaData().currentScene = 3;
                    FindObjectOfType<Player>().save.SavedPos_NPCInsel[0] = 26.116f;
                    FindObjectOfType<Player>().save.SavedPos_NPCInsel[1] = 0.486f;
                    FindObjectOfType<Player>().save.SavedPos_NPCInsel[2] = 0.0f;
                } else
                {
                    // Otherwise the water world position is taken from MakiControllerWaterWorld,
                    // which must exist in scene 2.
                    FindObjectOfType<Player>().save.SavedPos_Wasserwelt[0] = FindObjectOfType<MakiControllerWaterWorld>().transform.position.x;
                    FindObjectOfType<Player>().save.SavedPos_Wasserwelt[1] = FindObjectOfType<MakiControllerWaterWorld>().transform.position.y;
                    FindObjectOfType<Player>().save.SavedPos_Wasserwelt[2] = FindObjectOfType<MakiControllerWaterWorld>().transform.position.z;
                    FindObjectOfType<Player>().save.currentSavedDungeon = SceneManager.GetActiveScene().buildIndex;
                    currentMetaData().currentScene = SceneManager.GetActiveScene().buildIndex;
                }

            }
            else if(SceneManager.GetActiveScene().buildIndex != 2)
            {
                FindObjectOfType<Player>().save.currentSavedDungeon = SceneManager.GetActiveScene().buildIndex;
                currentMetaData().currentScene = SceneManager.GetActiveScene().buildIndex;
                // Each listed scene copies its own current room from the player's save into the
                // slot summary. Scenes with no case here, such as 7, record only the scene index.
                if (currentMetaData().currentScene == 1)
                {
                    currentMetaData().currentRaum = FindObjectOfType<Player>().save.currentSavedRoom;
                }

                if (currentMetaData().currentScene == 3)
                {
                    currentMetaData().currentRaum_NPCIsland = FindObjectOfType<Player>().save.currentSavedRoom_NPCInsel;
                }

                if (currentMetaData().currentScene == 4)
                {
                    currentMetaData().currentRaum_Plantania = FindObjectOfType<Player>().save.currentSavedRoom_Plantania;
                }

                if (currentMetaData().currentScene == 5)
                {
                    currentMetaData().currentRaum_VulkanInsel = FindObjectOfType<Player>().save.currentSavedRoom_Vulcanio;
                }

                if (currentMetaData().currentScene == 6)
                {
                    currentMetaData().currentRaum_Piratenschiff = FindObjectOfType<Player>().save.currentSavedRoom_Piratenschiff;
                }

                if (currentMetaData().currentScene == 8)
                {
                    currentMetaData().currentRaum_OctosPalast = FindObjectOfType<Player>().save.currentSavedRoom_OctosTempel;
                }
            }
        }
        
        // The current version is written on every save, so one save clears the outdated warning on
        // the next launch.
        meta.versionOfMetaFile = version;
        BinaryFormatter bf = new BinaryFormatter();
        // FileMode.Create truncates, so the meta file is replaced whole.
        FileStream file = new FileStream(Application.persistentDataPath + "/MetaFile", FileMode.Create);
        bf.Serialize(file, meta);
        file.Close();
    }

    private void Update()
    {
        // Input mode detection is skipped in the menu scene.
        if (SceneManager.GetActiveScene().buildIndex == 0)
            return;

        if (aktuellerInput == input.mausUndKeyboard)
        {
            // Movement on the axes while none of W, A, S or D is held counts as gamepad input.
            if (!Input.GetKey(KeyCode.W) && !Input.GetKey(KeyCode.S) && !Input.GetKey(KeyCode.A) && !Input.GetKey(KeyCode.D))
            {
                if (Input.GetAxisRaw("Vertical") != 0 || Input.GetAxisRaw("Horizontal") != 0)
                {
                    if (!Input.GetKey(KeyCode.W) && !Input.GetKey(KeyCode.S) && !Input.GetKey(KeyCode.A) && !Input.GetKey(KeyCode.D))
                    {
                        SwitchToGamePad();
                        aktuellerInput = input.gamepad;
                    }
                }
            }

            // Sticks, triggers, bumpers and the controller buttons switch to gamepad mode only on
            // frames without a fresh key press.
            if (Input.GetAxis("ControllerRightStickX") != 0 && !Input.anyKeyDown)
            {
                SwitchToGamePad();
                aktuellerInput = input.gamepad;
            }

            if (Input.GetAxis("Right Trigger") != 0 && !Input.anyKeyDown)
            {
                SwitchToGamePad();
                aktuellerInput = input.gamepad;
            }

            if (Input.GetAxis("Left Trigger") != 0 && !Input.anyKeyDown)
            {
                SwitchToGamePad();
                aktuellerInput = input.gamepad;
            }

            if (Input.GetAxis("Right Bumper") != 0 && !Input.anyKeyDown)
            {
                SwitchToGamePad();
                aktuellerInput = input.gamepad;
            }

            if (Input.GetAxis("Left Bumper") != 0 && !Input.anyKeyDown)
            {
                SwitchToGamePad();
                aktuellerInput = input.gamepad;
            }

            if (Input.GetButtonDown("ControllerJump") && !Input.anyKeyDown)
            {
                Debug.Log("Controller Jump Pressed");
                SwitchToGamePad();
                aktuellerInput = input.gamepad;
            }

            if (Input.GetButtonDown("ControllerAttack") && !Input.anyKeyDown)
            {
                Debug.Log("Controller Attack Pressed");
                SwitchToGamePad();
                aktuellerInput = input.gamepad;
            }

            if (Input.GetButtonDown("ControllerRoll") && !Input.anyKeyDown)
            {
                Debug.Log("Controller Roll Pressed");
                SwitchToGamePad();
                aktuellerInput = input.gamepad;
            }

            if (Input.GetButtonDown("ControllerInteract") && !Input.anyKeyDown)
            {
                SwitchToGamePad();
                aktuellerInput = input.gamepad;
            }

            if (Input.GetButtonDown("Controller Pause Button") && !Input.anyKeyDown)
            {
                SwitchToGamePad();
                aktuellerInput = input.gamepad;
            }
            if (Input.GetButtonDown("Controller Menu Button") && !Input.anyKeyDown)
            {
                SwitchToGamePad();
                aktuellerInput = input.gamepad;
            }
        }

        if (aktuellerInput == input.gamepad)
        {
            // In gamepad mode, the following switch back to keyboard and mouse: a key press other
            // than the four controller action buttons, mouse movement, or any of the three mouse
            // buttons.
            if (Input.anyKeyDown && !Input.GetButtonDown("ControllerJump") && !Input.GetButtonDown("ControllerAttack") && !Input.GetButtonDown("ControllerRoll") && !Input.GetButtonDown("ControllerInteract"))
            {
                SwitchToKeyBoard();
                aktuellerInput = input.mausUndKeyboard;
            }

            if (Input.GetAxis("Mouse Y") != 0)
            {
                SwitchToKeyBoard();
                aktuellerInput = input.mausUndKeyboard;
            }

            if (Input.GetAxis("Mouse X") != 0)
            {
                SwitchToKeyBoard();
                aktuellerInput = input.mausUndKeyboard;
            }

            if (Input.GetMouseButtonDown(0))
            {
                SwitchToKeyBoard();
                aktuellerInput = input.mausUndKeyboard;
            }

            if (Input.GetMouseButtonDown(1))
            {
                SwitchToKeyBoard();
                aktuellerInput = input.mausUndKeyboard;
            }

            if (Input.GetMouseButtonDown(2))
            {
                SwitchToKeyBoard();
                aktuellerInput = input.mausUndKeyboard;
            }
        }
    }

    public void SwitchToKeyBoard()
    {
    }

    public void SwitchToGamePad()
    {
    }

    public void OnSceneUnloaded(Scene scene)
    {
        // Only the persistent instance adds time, and only when a level above index 0 unloads, so
        // time in the menu is never counted.
        if(scene.buildIndex > 0 && instance == this)
        {
            currentMetaData().playTime += Time.timeSinceLevelLoad;
            SaveMetaFile();
        }
    }

    private void OnApplicationQuit()
    {
        // Quitting inside a level adds its time and writes the meta file, as unloading a level
        // does.
        if (SceneManager.GetActiveScene().buildIndex > 0)
        {
            currentMetaData().playTime += Time.timeSinceLevelLoad;
            SaveMetaFile();
        }
    }
}

/// <summary>
/// Lets a save or meta file name only the game's and the engine's own types, plain values, and
/// arrays, lists and dictionaries of them, so that a replaced file cannot make BinaryFormatter
/// build any other object. A refused file fails like an unreadable one.
/// </summary>
public class SaveDataBinder : SerializationBinder
{
    /// <summary>
    /// The generic definitions a save may use. Dictionary&lt;,&gt; puts its equality comparer and
    /// its KeyValuePair&lt;,&gt; entries into the stream, so both of those types must bind too.
    /// </summary>
    static readonly Type[] sammlungen = { typeof(List<>), typeof(Dictionary<,>), typeof(KeyValuePair<,>), Type.GetType("System.Collections.Generic.GenericEqualityComparer`1") };

    public override Type BindToType(string assemblyName, string typeName)
    {
        // The stream gives the type and the assembly separately. A name that cannot be loaded
        // yields null and is refused like a disallowed type.
        Type type = Type.GetType(typeName + ", " + assemblyName);
        if (type == null || !erlaubt(type))
        {
            throw new SerializationException("Type not allowed in save data: " + typeName);
        }
        return type;
    }

    static bool erlaubt(Type type)
    {
        // An array is judged by its element type; for example, float[] passes because float is
        // primitive.
        if (type.IsArray)
        {
            return erlaubt(type.GetElementType());
        }
        if (type.IsGenericType)
        {
            // A generic type passes only if its definition is listed and every argument passes.
            // For example, Dictionary<string, object> is allowed because string and object both
            // pass.
            return Array.IndexOf(sammlungen, type.GetGenericTypeDefinition()) >= 0 && Array.TrueForAll(type.GetGenericArguments(), erlaubt);
        }
        // A non-generic type passes if it is primitive, string or object, or if it is declared in
        // the game's own assembly or in the assembly that holds Vector3.
        return type.IsPrimitive || type == typeof(string) || type == typeof(object) || type.Assembly == typeof(SaveManager).Assembly || type.Assembly == typeof(Vector3).Assembly;
    }
}
