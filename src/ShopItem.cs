/*
 * A shop entry that shows its price and passes clicks to whichever shop controller is present.
 * Start connects Buy to the Button and writes price into PreisText. ShowItemInfo and Buy hand this
 * item to ShopLogic and to Shop_Boot, each only when one is found, so either shop can use the same
 * item.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ShopItem : MonoBehaviour
{

    public TextMeshProUGUI PreisText;

    public enum ItemType
    {
        HealPotion,
        ShieldPotion,
        StrengthPotion,
        SpeedPotion,

    }

    public ItemType item;

    public Sprite ItemSprite;
    public string ItemName;
    public string ItemDescription;


    public string ItemName_Englisch;
    public string ItemDescription_Englisch;




    public int price;



    
    void Start()
    {
        GetComponent<Button>().onClick.AddListener(Buy);

        PreisText.text = price.ToString();
    }

    public void ShowItemInfo()
    {
        // Unity's object-to-bool conversion skips a missing controller; if both controllers exist,
        // both receive the item.
        if(FindObjectOfType<ShopLogic>() == true)
        {
            FindObjectOfType<ShopLogic>().ShowItemInfoUI(this);
        }

        if (FindObjectOfType<Shop_Boot>() == true)
        {
            FindObjectOfType<Shop_Boot>().ShowItemInfoUI(this);
        }
    }

    public void Buy()
    {
        if (FindObjectOfType<ShopLogic>() == true)
        {
            FindObjectOfType<ShopLogic>().BuyItem(this);
        }
        if (FindObjectOfType<Shop_Boot>() == true)
        {
            FindObjectOfType<Shop_Boot>().BuyItem(this);
        }
    }

}
