using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Tests
{
    // The level with what the inventory, pop-ups and people of J13–J19 need from their scene:
    // closed panels, buttons with their highlight child, an EventSystem and the on-screen stick.
    public abstract class People : Level
    {
        protected void Start(Action extra = null)
        {
            Load(1, () => Scene(extra));
            Debug.Errors.RemoveAll(e => e.Contains("empty stream")); // the new slot's empty file
            Host.Run(6.5f); // a new game's Maki wakes up and can move
        }

        void Scene(Action extra)
        {
            Make("EventSystem").AddComponent<UnityEngine.EventSystems.EventSystem>();
            Saver.gameObject.AddComponent<HighlightBtn>();
            foreach (GameObject panel in new[] { Inventory.InventoryParentUI, Inventory.PauseAndSettingsParent, Inventory.SettingsUI,
                Inventory.GameOverPanel, Inventory.ItemEditPopUp, Inventory.SceneTransitionUI, Inventory.MinigameBeendenAnweisung,
                Inventory.mobileUI, UI.FoundItemPanel, UI.MapUpgradeUI.gameObject, UI.TutorialAnim.gameObject, UI.LebenBekommenUI })
                panel.SetActive(false);
            Inventory.PauseAndSettingsParent.AddComponent<Animator>();
            foreach (Button b in Inventory.PauseBtns) Make("Highlight").AddComponent<Image>().transform.SetParent(b.transform);
            Inventory.InventorySlots = Inventory.InventoryBtns.Select(b => b.gameObject).ToArray();
            foreach (GameObject s in Inventory.BasisItemSlots.Concat(Inventory.SharkTeethSlots)) s.AddComponent<Button>();
            extra?.Invoke();
        }

        // An inventory button prefab for item `name`, as the inventory manager lists them.
        protected GameObject ItemButton(string name, bool stackable = false)
        {
            GameObject prefab = Prefab(Make(name));
            ItemBtn btn = Host.Fill(prefab.AddComponent<ItemBtn>());
            btn.item = (ItemBtn.itemType)Enum.Parse(typeof(ItemBtn.itemType), name);
            btn.Name_Englisch = name + " (EN)";
            btn.Name = name + " (DE)";
            btn.stackable = stackable;
            btn.consumable = stackable;
            return prefab;
        }

        // Keeps `go` out of the running scene, as a prefab asset is; its clones are active.
        protected static GameObject Prefab(GameObject go)
        {
            GameObject assets = GameObject.Find("Prefabs") ?? Make("Prefabs");
            assets.SetActive(false);
            go.transform.SetParent(assets.transform);
            return go;
        }
    }
}
