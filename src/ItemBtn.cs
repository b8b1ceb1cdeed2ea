/*
 * Holds one inventory item's data, such as its icon, names and descriptions in two languages,
 * type, flags and stack count. It connects the slot button it sits under to the InventoryManager.
 * Start finds the Player and the InventoryManager, sets whether the amount label shows, and hooks
 * the parent slot's click to selection. Update keeps the label matched to amountOfItem.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemBtn : MonoBehaviour
{
    [HideInInspector]
    public Player p;
    [HideInInspector]
    public InventoryManager inv;

    public Sprite Icon;
    public string Name;
    public string Name_Englisch;
    public string Description;
    public string Description_Englisch;
    /// <summary>
    /// Item_PickUp declares a member list of the same names in the same order.
    /// </summary>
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

    public int SharkTeethNoumber;

    public bool BasisItem;
    public bool sharkTooth = false;

    public bool consumable = true;
    public bool canBeDeleted = true;

    public int InvSlot;

    public Text amountTxt;

    public int amountOfItem = 1;
    public bool stackable = true;

    private void Start()
    {
        p = FindObjectOfType<Player>();
        inv = FindObjectOfType<InventoryManager>();

        // Non-stackable items hide the count label, and Update then never writes it.
        if (stackable)
            amountTxt.enabled = true;
        else
            amountTxt.enabled = false;

        // Expects this object to be a direct child of a slot that has a Button; without one,
        // GetComponent returns null and AddListener throws.
        transform.parent.gameObject.GetComponent<Button>().onClick.AddListener(SelectBtn);
    }

    public void SelectBtn()
    {
        inv.SelectInvSlot(transform.parent.gameObject);
    }

    private void OnMouseEnter()
    {
        inv.HoverInvSlot(transform.parent.GetComponent<Button>());
    }

    void Update()
    {
        // Rewritten every frame, so code that changes amountOfItem needs no separate call to
        // refresh the label.
        if (stackable)
            amountTxt.text = amountOfItem.ToString();
    }
}
