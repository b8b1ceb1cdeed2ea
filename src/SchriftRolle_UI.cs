/*
 * Holds references for one save slot's display: icon, name, percent and playtime texts, progress
 * bar, three tooth images, and empty/used panels.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class SchriftRolle_UI : MonoBehaviour
{
    public Image SaveFileIcon;
    public TextMeshProUGUI SaveNameText;
    public TextMeshProUGUI ProzentText;
    public TextMeshProUGUI PlaytimeText;
    public Slider ProgressBar;

    public Image RiffhaiZahn;
    public Image HammerhaiZahn;
    public Image MakoHaiZahn;

    public GameObject EmtpySaveUI;
    public GameObject UsedSaveUI;
}
