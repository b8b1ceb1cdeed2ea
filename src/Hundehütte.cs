/*
 * Runs an interactable object that opens a dog skin shop. Entering or leaving its trigger toggles
 * inRange, the highlight material and the interaction prompt. Update opens the shop on interact
 * and closes it on Escape or ControllerAttack, freezing and then releasing the player. In the
 * shop, the next and previous buttons move currentSkinIndex and ShowSkinValue redraws the icon and
 * texts. BuySkin spends the player's saved coins and records the index in BoughtSkins, and
 * SelectSkin stores the chosen index in Skin.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using System;


/// <summary>
/// Serializable so the save system can persist the selected skin index and the bought skins.
/// </summary>
[System.Serializable]
public class HundehütteSave
{
    /// <summary>
    /// Index into skins of the selected skin.
    /// </summary>
    public int Skin;
    /// <summary>
    /// Indices into skins that have been paid for; BuySkin adds an index only after checking it is
    /// absent, so no index is stored twice.
    /// </summary>
    public System.Collections.Generic.List<int> BoughtSkins = new System.Collections.Generic.List<int>();
}

public class Hundehütte : SaveableMonoBehaviour<HundehütteSave>
{
    public GameObject DogSkinUI;
    public bool inRange;
    public Animator InteractionPrompt;

    /// <summary>
    /// Connects the shop's arrow buttons to NextSkin and PrevSkin; without this they do nothing.
    /// </summary>
    protected override void StartPreSaveLoad()
    {
        nextSkinBtn.onClick.AddListener(NextSkin);
        prevSkinBtn.onClick.AddListener(PrevSkin);
    }

    //UI-Sachen
    private int currentSkinIndex;
    /// <summary>
    /// Skins offered in the shop; currentSkinIndex points into this array and keeps its value
    /// between openings of the shop.
    /// </summary>
    public DogSkin[] skins;
    public DogSkin currentSkin;

    public TextMeshProUGUI SkinNameTxt, SkinDescriptionTxt, SkinPriceTxt;
    public Image SkinIcon;

    public Button nextSkinBtn, prevSkinBtn;

    /// <summary>
    /// Any entering collider sets inRange, since no tag is checked; a pending closePrompt is
    /// cancelled before the prompt is re-enabled.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        inRange = true;
        CancelInvoke("closePrompt");
        InteractionPrompt.gameObject.SetActive(false);
        InteractionPrompt.gameObject.SetActive(true);
        GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().interactMat;
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        inRange = false;
        InteractionPrompt.SetTrigger("Close");
        Invoke("closePrompt", 0.1f);
        GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;
    }
    private void Update()
    {
        // The activeInHierarchy checks stop the shop from reopening while it is shown and stop the
        // close keys from acting while it is hidden.
        if ((!DogSkinUI.activeInHierarchy && inRange && Input.GetKeyDown(KeyCode.E)) || (!DogSkinUI.activeInHierarchy && inRange && Input.GetButtonDown("ControllerInteract"))) { OpenSkinUI(); }
        if ((DogSkinUI.activeInHierarchy && Input.GetKeyDown(KeyCode.Escape) || (DogSkinUI.activeInHierarchy && Input.GetButtonDown("ControllerAttack")))) { closeSkinUI(); }
    }
        
    /// <summary>
    /// Freezes the player before showing the shop, then clears inRange and hides the prompt and
    /// highlight, so interact cannot fire again.
    /// </summary>
    public void OpenSkinUI()
    {
        FindObjectOfType<Player>().canMove = false;
        FindObjectOfType<Player>().GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        FindObjectOfType<Player>().GetComponent<Rigidbody2D>().isKinematic = true;
        DogSkinUI.SetActive(true);
        ShowSkinValue();
        inRange = false;
        InteractionPrompt.SetTrigger("Close");
        Invoke("closePrompt", 0.1f);
        GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;
    }
    /// <summary>
    /// Releases the player and restores inRange, the prompt and the highlight, since the player is
    /// still standing at the object.
    /// </summary>
    public void closeSkinUI()
    {
        DogSkinUI.SetActive(false);
        FindObjectOfType<Player>().canMove = true;
        FindObjectOfType<Player>().GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        FindObjectOfType<Player>().GetComponent<Rigidbody2D>().isKinematic = false;
        inRange = true;
        GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().interactMat;
        CancelInvoke("closePrompt");
        InteractionPrompt.gameObject.SetActive(false);
        InteractionPrompt.gameObject.SetActive(true);
    }

    public void SwitchSkinOnUI(int Index)
    {
        currentSkinIndex = Index++;
    }
    public void closePrompt()
    {
        InteractionPrompt.gameObject.SetActive(false);
    }
    //Wenn man im UI Entlang geht für die DogSkins
    public void ShowSkinValue()
    {
        // Sprache 0 shows English texts and 1 German; any other value leaves the previous texts in
        // place, though the icon still changes.
        currentSkin = skins[currentSkinIndex];
        SkinIcon.sprite = currentSkin.Icon;
        if (PlayerPrefs.GetInt("Sprache") == 0)
        {
            SkinNameTxt.text = currentSkin.name_Englisch;
            SkinDescriptionTxt.text= currentSkin.description_Englisch;
            SkinPriceTxt.text= "Price = " + currentSkin.Price.ToString();
        }
        if (PlayerPrefs.GetInt("Sprache") == 1)
        {
            SkinNameTxt.text = currentSkin.name_Deutsch;
            SkinDescriptionTxt.text = currentSkin.description_Deutsch;
            SkinPriceTxt.text = "Preis = " + currentSkin.Price.ToString();
        }
    }

    public void NextSkin()
    {
        // Wraps forward: with 3 skins, index 2 goes to 0.
        if (currentSkinIndex < skins.Length - 1) { currentSkinIndex++; } else { currentSkinIndex = 0; }
        ShowSkinValue();
    }
    public void PrevSkin()
    {
        // Wraps backward: with 3 skins, index 0 goes to 2.
        if (currentSkinIndex > 0) { currentSkinIndex--; } else { currentSkinIndex = skins.Length - 1; }
        ShowSkinValue();
    }
    public void BuySkin()
    {
        Player p = FindObjectOfType<Player>();
        // A skin is paid once; with too few coins only the error sound plays.
        if (save.BoughtSkins.Contains(currentSkinIndex)) { SelectSkin(); return; }
        // Compares the saved coins with the current skin's price; for example, 40 coins against a
        // price of 50 only plays the error sound.
        if (p.save.coinsSaved < currentSkin.Price)
        {
            GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Error();
            return;
        }
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Shop_Buy();
        // Coins are deducted and the index recorded before SelectSkin runs, so its bought check
        // passes.
        p.save.coinsSaved -= currentSkin.Price;
        save.BoughtSkins.Add(currentSkinIndex);
        SelectSkin();
    }
    public void SelectSkin()
    {
        // Only a free or bought skin can be chosen; the choice is saved with the player.
        if (currentSkin.Price > 0 && !save.BoughtSkins.Contains(currentSkinIndex))
        {
            GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Error();
            return;
        }
        // A Price of 0 or less needs no purchase; after storing the index, Player.Save is called.
        save.Skin = currentSkinIndex;
        FindObjectOfType<Player>().Save();
    }
}
