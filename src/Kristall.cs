/*
 * Breaks a crystal in three hits, each swapping its sprite and enabling the matching polygon
 * collider, then hides it and grants a "Kristall" item with a pop-up. The current sprite is the
 * only damage state. One saved flag per crystal hides an already collected crystal after loading,
 * and the pop-up closes through two chained steps on the OK button.
 */
using UnityEngine;

[System.Serializable]
public class KristallSaveData
{
    public bool destroyed;
}

public class Kristall : SaveableMonoBehaviour<KristallSaveData>
{
    public Sprite normalSprite;
    public Sprite slightlyDamaged;
    public Sprite veryDamaged;

    public PolygonCollider2D normalColl;
    public PolygonCollider2D slightlyDamagedColl;
    public PolygonCollider2D veryDamagedColl;

    public GameObject CrystalHitVFX;

    /// <summary>
    /// Runs after the save data is loaded, deactivating a crystal that was already collected.
    /// </summary>
    protected override void StartPostSaveLoad()
    {
        if (save.destroyed) 
        {
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Each call moves one stage, from normal to slightly damaged to very damaged to gone, with
    /// only the current stage's collider left on. A sprite outside these three changes nothing
    /// apart from the hit effect.
    /// </summary>
    public void Crack()
    {
        Instantiate(CrystalHitVFX, transform.position, Quaternion.Euler(-90f, 0f, 0f));

        if(GetComponent<SpriteRenderer>().sprite == normalSprite)
        {
            GetComponent<SpriteRenderer>().sprite = slightlyDamaged;

            slightlyDamagedColl.enabled = true;
            normalColl.enabled = false;
            veryDamagedColl.enabled = false;
        }
        else if (GetComponent<SpriteRenderer>().sprite == slightlyDamaged)
        {
            GetComponent<SpriteRenderer>().sprite = veryDamaged;
            slightlyDamagedColl.enabled = false;
            normalColl.enabled = false;
            veryDamagedColl.enabled = true;
        }
        else if (GetComponent<SpriteRenderer>().sprite == veryDamaged)
        {
            GetComponent<SpriteRenderer>().enabled = false;
            normalColl.enabled = false;
            slightlyDamagedColl.enabled = false;
            veryDamagedColl.enabled = false;
            Invoke("getCrystal", 0.5f);
        }
    }

    /// <summary>
    /// Sets the save flag first, then adds the item and points the pop-up's OK button at
    /// closeFoundItemUI alone.
    /// </summary>
    public void getCrystal()
    {
        save.destroyed = true;

        FindObjectOfType<Player>().save.Items.Add("Kristall");

        FindObjectOfType<UIManager>().ShowGeneralItemPopUp("Kristall");

        FindObjectOfType<UIManager>().OKButton.onClick.RemoveAllListeners();
        FindObjectOfType<UIManager>().OKButton.onClick.AddListener(closeFoundItemUI);
    }

    /// <summary>
    /// Invoke runs on scaled time, so timeScale goes back to 1 before closeUI is scheduled; the 0.5
    /// s gap leaves room for the close animation.
    /// </summary>
    public void closeFoundItemUI()
    {
        Time.timeScale = 1f;
        GameObject.Find("UI Manager").GetComponent<UIManager>().FoundItemPanelAnim.SetTrigger("Close");
        Invoke("closeUI", 0.5f);
    }

    /// <summary>
    /// Final step: clears the OK listener, hides the panel and amount text, frees the player and
    /// deactivates the crystal itself.
    /// </summary>
    public void closeUI()
    {
        GameObject.Find("UI Manager").GetComponent<UIManager>().OKButton.onClick.RemoveAllListeners();
        GameObject.Find("UI Manager").GetComponent<UIManager>().amountText.gameObject.SetActive(false);
        GameObject.Find("UI Manager").GetComponent<UIManager>().FoundItemPanel.SetActive(false);
        GameObject.FindWithTag("Player").GetComponent<Player>().canMove = true;
        Cursor.visible = false;
        gameObject.SetActive(false);
    }
}
