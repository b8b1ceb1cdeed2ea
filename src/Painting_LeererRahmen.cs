/*
 * Lets the player paint an empty frame pixel by pixel. Entering the trigger shows a prompt, and
 * interact opens DrawUI with the cursor shown and movement blocked. UI image colours are copied
 * onto the world sprites and stored as strings in the save, which are converted back on load.
 * endDrawing brings the prompt back.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class LeeresGemäldeData
{
    public bool painted;
    /// <summary>
    /// Holds 294 colour names; indexing needs it and pixelImagesOnUI to be at least as long as
    /// pixelSprites.
    /// </summary>
    public string[] colors = new string[294];
}

public class LeeresGemälde : SaveableMonoBehaviour<LeeresGemäldeData>
{
    public SpriteRenderer[] pixelSprites;
    public Image[] pixelImagesOnUI;
    public Player p;
    bool inRange;
    public GameObject DrawUI;
    public Animator InteractionPrompt;
    public DrawingMechanic manager;

    protected override void StartPostSaveLoad()
    {
        LoadColorsFromSave();
    }

    public void LoadColorsFromSave()
    {
        // A new save holds no colour names yet, and a missing name loads as grey.
        for(int i = 0; i < pixelSprites.Length; i++)
        {
            pixelSprites[i].color = manager.convertColorFromString(save.colors[i]);
            pixelImagesOnUI[i].color = manager.convertColorFromString(save.colors[i]);

        }


    }

    /// <summary>
    /// Copies each UI pixel onto its world sprite first, then stores each sprite colour as a
    /// string, so the save matches what is shown.
    /// </summary>
    public void SetColorsOfPaintingInLibrary()
    {
        for (int i = 0; i < pixelSprites.Length; i++)
        {
            pixelSprites[i].color = pixelImagesOnUI[i].color;
        }

        for (int i = 0; i < pixelSprites.Length; i++)
        {
            save.colors[i] = manager.convertStringFromColor(pixelSprites[i].color);
        }
    }

    /// <summary>
    /// Mirrors OnTriggerEnter2D: cancels a pending closePrompt, restarts the prompt by toggling it
    /// and sets inRange so interact works again.
    /// </summary>
    public void endDrawing()
    {
        CancelInvoke("closePrompt");
        InteractionPrompt.gameObject.SetActive(false);
        InteractionPrompt.gameObject.SetActive(true);
        Cursor.visible = false;
        inRange = true;
        GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().interactMat;
    }

    void Update()
    {
        if(inRange && (Input.GetKeyDown(p.save.InteractKey) || Input.GetButtonDown("ControllerInteract")))
        {
            StartDrawing();
        }
    }


    public void StartDrawing()
    {
        InteractionPrompt.SetTrigger("Close");
        Invoke("closePrompt", 0.1f);
        Cursor.visible = true;
        DrawUI.SetActive(true);
        GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;
        // Clearing inRange stops Update from calling StartDrawing again until endDrawing or a new
        // trigger entry sets it.
        inRange = false;
        p.canMove = false;
        p.GetComponent<Rigidbody2D>().velocity = Vector3.zero;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            CancelInvoke("closePrompt");
            InteractionPrompt.gameObject.SetActive(false);
            InteractionPrompt.gameObject.SetActive(true);
            inRange = true;
            GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().interactMat;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            InteractionPrompt.SetTrigger("Close");
            Invoke("closePrompt", 0.1f);
            inRange = false;
            GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;
        }
    }

    public void closePrompt()
    {
        InteractionPrompt.gameObject.SetActive(false);
    }
}
