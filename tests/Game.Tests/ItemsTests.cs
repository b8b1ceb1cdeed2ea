using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class ItemsTests : People
    {
        // J13: a picked-up potion shows its pop-up, then lies in the inventory that I opens and Escape closes.
        [Fact]
        public void PickedUpItemShowsInTheInventory()
        {
            GameObject potion = null;
            Start(() =>
            {
                Inventory.ItemBtns = new[] { ItemButton("HealPotion", stackable: true) };
                potion = Make("Potion");
                potion.AddComponent<SpriteRenderer>();
                potion.AddComponent<BoxCollider2D>();
                Host.Fill(potion.AddComponent<Item_PickUp>()).item = Item_PickUp.itemType.HealPotion;
            });
            Host.Trigger("OnTriggerEnter2D", potion.GetComponent<Collider2D>(), Player.GetComponent<Collider2D>());
            NoErrors();
            Assert.True(UI.FoundItemPanel.activeSelf);
            Assert.Equal("HealPotion (EN)", UI.FoundItemNameText.text);
            UI.OKButton.onClick.Invoke();
            Host.Run(0.6f);
            Assert.True(Player.canMove);

            Host.Tap("I");
            Assert.True(Inventory.InventoryParentUI.activeSelf);
            Assert.Equal(ItemBtn.itemType.HealPotion, Inventory.InventorySlots[0].GetComponentInChildren<ItemBtn>().item);
            Assert.Equal("HealPotion (EN)", Inventory.currentItemName.text);
            Host.Tap("Escape");
            Host.Run(0.6f);
            Assert.False(Inventory.InventoryParentUI.activeSelf);
            Assert.True(Player.canMove);
            NoErrors();
        }
    }
}
