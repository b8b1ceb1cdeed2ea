/*
 * Lets the player pick up a key hidden in a bush, once, while the Ludolf quest value on the player
 * save equals 1. Entering the trigger shows the interaction prompt and swaps in a highlight
 * material, and leaving closes both. While in range and not yet found, the interact key or
 * controller button opens a found-item popup, marks the key found, sets the quest to 2, adds the
 * item and saves. The popup's OK button then sets time scale to 1, plays the panel's close
 * animation and, half a second later, hides the panel and lets the player move.
 */
using System;
using UnityEngine;

[Serializable]
public class LudolfSchlüsselSaveData
{
    public bool found;
}

public class SchlüsselImBusch : SaveableMonoBehaviour<LudolfSchlüsselSaveData>
{
    public UIManager ui;
    public Player p;
    public bool inRange;

    public Material normalMat;

    public Animator InteractionPrompt;

    protected override void StartPostSaveLoad()
    {
        // Caches the starting material so exit can restore it after the highlight swap.
        normalMat = GetComponent<SpriteRenderer>().material;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (p.save.AusgesperrtQuestLudolf == 1)
        {
            // Cancels a pending hide from a recent exit so it cannot switch off the prompt just
            // shown.
            CancelInvoke("closePrompt");
            // Toggling off then on restarts the prompt's Animator from its entry state, even
            // mid-close.
            InteractionPrompt.gameObject.SetActive(false);
            InteractionPrompt.gameObject.SetActive(true);
            inRange = true;
            GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().interactMat;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        InteractionPrompt.SetTrigger("Close");
        // The 0.1 s delay lets the Close animation begin before the object is disabled.
        this.Invoke("closePrompt", 0.1f);
        inRange = false;
        GetComponent<SpriteRenderer>().material = normalMat;
    }

    public void closePrompt()
    {
        InteractionPrompt.gameObject.SetActive(false);
    }

    private void Update()
    {
        // && binds tighter than ||, so both inputs require being in range with the key unfound.
        if (inRange && !save.found && Input.GetKeyDown(p.save.InteractKey) || inRange && !save.found && Input.GetButtonDown("ControllerInteract"))
        {
            InteractionPrompt.SetTrigger("Close");
            this.Invoke("closePrompt", 0.1f);
            ui.ShowLudolfSchlüsselItemPopUp();
            // Clears earlier listeners so OK runs only this object's close handler.
            ui.OKButton.onClick.RemoveAllListeners();
            ui.OKButton.onClick.AddListener(closeFoundItemUI);
            save.found = true;
            p.save.AusgesperrtQuestLudolf = 2;
            p.save.Items.Add("LudolfKey");
            p.Save();
        }
    }

    public void closeFoundItemUI()
    {
        Time.timeScale = 1f;
        ui.FoundItemPanelAnim.SetTrigger("Close");
        this.Invoke("closeUI", 0.5f);
    }

    public void closeUI()
    {
        ui.amountText.gameObject.SetActive(false);
        ui.FoundItemPanel.SetActive(false);
        p.GetComponent<Player>().canMove = true;
        Cursor.visible = false;
    }
}
