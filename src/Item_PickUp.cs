/*
 * Gives an item to the player on touch and shows the found-item popup. The pickup is marked as
 * taken by hiding its sprite and turning off Lights rather than destroying it. The popup's OK
 * button is wired to closeFoundItemUI. That method restores time, plays the close animation and,
 * after half a second, closeUI hides the panel and gives control back to the Player.
 */
using UnityEngine;

public class Item_PickUp : MonoBehaviour
{

    public enum itemType
    {
        HealPotion,
        SpeedPotion,
        ShieldPotion,
        StrengthPotion,
        Scythe,
        Karte,
        FishingRod,
        LudolfKey,
        Goldbarsch,
        Smaragdhecht,
        SupplyDrop,
        ElevatorKey1,
        ElevatorKey2,
        ElevatorKey3,
        ElevatorKey4,
        CellKey,
        WakeupPotion,
        ReefSharkTeeth,
        Blueperch,
        Emeraldperch,
        HammerheadSharkTeeth,
        MakoSharkTeeth,
        FullBerryBasket,
        Tagebuch,
        Laubfisch,
        Boots, 
        Magnet,
        Kristall,
        FishBook,
        Flammenbarsch,
        Kettenfisch,
        Perlenkette,
        Milk,
        WaterPotion,
        Brief



    };

    public itemType item;

    public GameObject Lights;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Lights doubles as the "not yet taken" flag: after the first pickup it is switched off,
        // so later touches fail this test.
        if (collision.CompareTag("Player") && Lights.activeInHierarchy == true)
        {
            // Stores the enum member's name as text, for example "CellKey". Picking up a CellKey
            // also sets TemuZellenKeyFound.
            FindObjectOfType<Player>().save.Items.Add(item.ToString());
            if (item == itemType.CellKey) FindObjectOfType<Player>().save.TemuZellenKeyFound = true;

            GetComponent<SpriteRenderer>().enabled = false;
            Lights.SetActive(false);

            FindObjectOfType<UIManager>().ShowGeneralItemPopUp(item.ToString());

            // Clears earlier listeners so the OK button runs only this pickup's close handler.
            FindObjectOfType<UIManager>().OKButton.onClick.RemoveAllListeners();
            FindObjectOfType<UIManager>().OKButton.onClick.AddListener(closeFoundItemUI);
          
        }
       
    }

    public void closeFoundItemUI()
    {
        // Restores normal time scale before the close animation is triggered.
        Time.timeScale = 1f;
        GameObject.Find("UI Manager").GetComponent<UIManager>().FoundItemPanelAnim.SetTrigger("Close");
        // Waits half a second for the Close animation, then closeUI hides the panel. closeUI is
        // found by its string name.
        Invoke("closeUI", 0.5f);
    }
    public void closeUI()
    {
        // Clears the OK button again so no handler is left on it, and hides the amount text and
        // the panel. Player movement is re-enabled and the cursor is hidden.
        GameObject.Find("UI Manager").GetComponent<UIManager>().OKButton.onClick.RemoveAllListeners();
        GameObject.Find("UI Manager").GetComponent<UIManager>().amountText.gameObject.SetActive(false);
        GameObject.Find("UI Manager").GetComponent<UIManager>().FoundItemPanel.SetActive(false);
        GameObject.FindWithTag("Player").GetComponent<Player>().canMove = true;
        Cursor.visible = false;
    }
}
