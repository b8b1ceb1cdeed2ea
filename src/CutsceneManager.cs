/*
 * Shows a cutscene as a series of pages, each pairing one sprite with one text. StartCutscene
 * chooses the image and text arrays for a named cutscene and shows page 0, and NextCutscene
 * advances one page. The PlayerPrefs key "Sprache" picks the texts: 1 uses the arrays without the
 * _Englisch suffix, and 0, the default, uses the _Englisch ones.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;

public class CutsceneManager : MonoBehaviour
{
    public GameObject CutsceneObj;

    public Image CutsceneImg;
    public TextMeshProUGUI CutsceneText;

    [Header("Cutscene Nach Vulkanausbruch")]
    public Sprite[] cutsceneImgsNachVulkanausbruch;
    public string[] cutsceneTextsNachVulkanausbruch;
    public string[] cutsceneTextsNachVulkanausbruch_Englisch;


    [Header("Cutscene Nach Octo 2D Tot")]
    public Sprite[] cutsceneImgsNachOcto2DTot;
    public string[] cutsceneTextsNachOcto2DTot;
    public string[] cutsceneTextsNachOcto2DTot_Englisch;



    Sprite[] currentCutsceneImgs;
    string[] currentcutsceneTexts;

    public int cutsceneIndex;

    /// <summary>
    /// Only the names "NachVulkan" and "Nach2DOctoTot" are recognized. Any other name, or a Sprache
    /// value other than 0 or 1, leaves the arrays from the previous call in place.
    /// </summary>
    public void StartCutscene(string cutsceneName)
    {
        cutsceneIndex = 0;

        if (cutsceneName == "NachVulkan")
        {
            if (PlayerPrefs.GetInt("Sprache",0) == 1)
            {
                currentcutsceneTexts = cutsceneTextsNachVulkanausbruch;
            }

            if (PlayerPrefs.GetInt("Sprache", 0) == 0)
            {
                currentcutsceneTexts = cutsceneTextsNachVulkanausbruch_Englisch;
            }
            currentCutsceneImgs = cutsceneImgsNachVulkanausbruch;

        }
        if (cutsceneName == "Nach2DOctoTot")
        {
            if (PlayerPrefs.GetInt("Sprache", 0) == 1)
            {
                currentcutsceneTexts = cutsceneTextsNachOcto2DTot;
            }
            if (PlayerPrefs.GetInt("Sprache", 0) == 0)
            {
                currentcutsceneTexts = cutsceneTextsNachOcto2DTot_Englisch;
            }
            currentCutsceneImgs = cutsceneImgsNachOcto2DTot;
        }

        CutsceneImg.sprite = currentCutsceneImgs[0];
        CutsceneText.text = currentcutsceneTexts[0];
    }

    /// <summary>
    /// Images and texts are indexed together without any bounds check, so both arrays need at least
    /// cutsceneIndex + 1 entries, and callers must stop at the last page.
    /// </summary>
    public void NextCutscene()
    {
        cutsceneIndex++;
        CutsceneImg.sprite = currentCutsceneImgs[cutsceneIndex]; 
        CutsceneText.text = currentcutsceneTexts[cutsceneIndex];
    }


    // Update is called once per frame
    void Update()
    {
        
    }
}
