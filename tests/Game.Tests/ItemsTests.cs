/*
 * Item, chest, pause menu, map and fish book tests on the People level. Each test calls Start,
 * optionally with extra scene objects. It then drives the level with key taps, collider triggers
 * and direct onClick calls, and checks panels, texts, save data and Player.canMove. Each test ends
 * with NoErrors().
 */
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
            // Declared outside the builder so the trigger after Start can reach the object the
            // builder made.
            GameObject potion = null;
            Start(() =>
            {
                // The inventory's only item prefab is a stackable HealPotion.
                Inventory.ItemBtns = new[] { ItemButton("HealPotion", stackable: true) };
                potion = Make("Potion");
                potion.AddComponent<SpriteRenderer>();
                potion.AddComponent<BoxCollider2D>();
                // The pick-up's type matches the prefab's enum value, parsed from the same name.
                Host.Fill(potion.AddComponent<Item_PickUp>()).item = Item_PickUp.itemType.HealPotion;
            });
            // Simulates the player's collider entering the potion's trigger.
            Host.Trigger("OnTriggerEnter2D", potion.GetComponent<Collider2D>(), Player.GetComponent<Collider2D>());
            NoErrors();
            Assert.True(UI.FoundItemPanel.activeSelf);
            // Shows the Name_Englisch value that ItemButton set, so the English names are in use.
            Assert.Equal("HealPotion (EN)", UI.FoundItemNameText.text);
            UI.OKButton.onClick.Invoke();
            // Waits 0.6 seconds so the panel has closed before canMove is checked.
            Host.Run(0.6f);
            Assert.True(Player.canMove);

            Host.Tap("I");
            Assert.True(Inventory.InventoryParentUI.activeSelf);
            // The potion's ItemBtn ends up in the first inventory slot.
            Assert.Equal(ItemBtn.itemType.HealPotion, Inventory.InventorySlots[0].GetComponentInChildren<ItemBtn>().item);
            Assert.Equal("HealPotion (EN)", Inventory.currentItemName.text);
            Host.Tap("Escape");
            // Escape also needs the 0.6-second wait before the panel is inactive and the player
            // can move again.
            Host.Run(0.6f);
            Assert.False(Inventory.InventoryParentUI.activeSelf);
            Assert.True(Player.canMove);
            NoErrors();
        }
    
        // A chest: E opens it, its coins pop up and are saved; after a restart it stays open and E gives nothing.
        [Fact]
        public void AChestGivesItsCoinsOnce()
        {
            Truhe chest = null;
            // A local function, so the same chest is built on both loads. After the restart, its
            // state can only come from the save.
            void Room() => Start(() =>
            {
                GameObject go = Make("Truhe");
                go.AddComponent<BoxCollider2D>();
                chest = Host.Fill(go.AddComponent<Truhe>());
                // The sprite starts closed. An opened sprite after the restart must therefore have
                // been set from saved state.
                go.AddComponent<SpriteRenderer>().sprite = chest.closedSprite;
                chest.chestItem = Truhe.item.Coins;
                chest.coinAmount = 25;
            });
            Room();
            Host.Trigger("OnTriggerEnter2D", chest.GetComponent<Collider2D>(), Player.GetComponent<Collider2D>());
            Host.Tap("E");
            // The found-item panel is checked only after 0.4 seconds.
            Host.Run(0.4f);
            Assert.True(UI.FoundItemPanel.activeSelf);
            // coinAmount 25 is shown as "x25".
            Assert.Equal("x25", UI.amountText.text);
            UI.OKButton.onClick.Invoke();
            Host.Run(0.6f);
            Assert.False(UI.FoundItemPanel.activeSelf);
            Assert.True(Player.canMove);

            Restart();
            Room();
            // The 25 coins were saved and survive the restart.
            Assert.Equal(25, Player.save.coinsSaved);
            Assert.Same(chest.openedSprite, chest.GetComponent<SpriteRenderer>().sprite);
            Host.Trigger("OnTriggerEnter2D", chest.GetComponent<Collider2D>(), Player.GetComponent<Collider2D>());
            Host.Tap("E");
            Host.Run(0.4f);
            // After the restart, E shows no panel and the count stays 25 rather than reaching 50.
            Assert.False(UI.FoundItemPanel.activeSelf);
            Assert.Equal(25, Player.save.coinsSaved);
            NoErrors();
        }

        // The pause menu: Escape pauses; in its settings the music slider sets the mixer and is kept; back,
        // then "leave" fades out and loads the home menu.
        [Fact]
        public void PauseMenuSettingsAndBackToTheMenu()
        {
            Start(() =>
            {
                // The leave button's fade below uses this transition object and its Animator.
                Make("Scene Transition").AddComponent<SceneTrans>().gameObject.AddComponent<Animator>();
                // Each settings row gets a "Highlight" child, as the fixture gives the pause
                // buttons.
                foreach (GameObject row in Inventory.SettingsUIObjects) Make("Highlight").AddComponent<Image>().transform.SetParent(row.transform);
            });
            Host.Tap("Escape");
            Assert.True(Inventory.PauseAndSettingsParent.activeSelf);
            // Pausing stops time at timeScale 0 and takes movement away.
            Assert.Equal(0f, Time.timeScale);
            Assert.False(Player.canMove);
            Inventory.SettingsBtn.onClick.Invoke();
            Assert.True(Inventory.SettingsUI.activeSelf);
            // Setting the slider to 1 must put the mixer's "volume" at 6 dB and store 1 under
            // "Music".
            Inventory.MusicSlider.value = 1f;
            Inventory.musicAudioMixer.GetFloat("volume", out float db);
            Assert.Equal(6f, db);
            Assert.Equal(1f, PlayerPrefs.GetFloat("Music"));
            Inventory.BackBtnSettings.onClick.Invoke();
            Assert.True(Inventory.PauseUI.activeSelf);
            Assert.False(Inventory.SettingsUI.activeSelf);

            Inventory.LeaveGameBtn.onClick.Invoke();
            // Leaving restores timeScale 1 at once. After 2.1 seconds, scene 0 is the active
            // scene.
            Assert.Equal(1f, Time.timeScale);
            Host.Run(2.1f);
            Assert.Equal(0, UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
            NoErrors();
        }

        // With Quentin's map, the map tab of the inventory uncovers the rooms Maki has been in and puts his
        // head on the room he is in.
        [Fact]
        public void TheMapShowsTheRevealedRooms()
        {
            Start();
            // The save is changed directly after Start: the map is owned, room 2 is revealed and
            // Maki is saved in room 2.
            Player.save.gotDungeon1Map = true;
            Player.save.RäumeAufgedeckt_Nekrosi.Add(2);
            Player.save.currentSavedRoom = 2;
            // Room 2's marker is moved to (7, 3), so the head's position can be matched exactly.
            Inventory.RoomPositions[2].transform.position = new Vector3(7, 3);
            Host.Tap("I");
            Inventory.MapBtn.onClick.Invoke();
            Assert.True(Inventory.MapUI.activeSelf);
            Assert.True(Inventory.MapDungeon1.activeSelf);
            Assert.False(Inventory.textWhenDontHaveMap.gameObject.activeSelf);
            // Six covers: those at index 0 and 2 are off and the rest stay on; index 2 is the room
            // revealed here.
            Assert.Equal(new[] { false, true, false, true, true, true }, System.Array.ConvertAll(Inventory.NekrosiAbdeckungen, i => i.enabled));
            Assert.Equal(new Vector3(7, 3), Inventory.MakiHead.transform.position);
            NoErrors();
        }

        // The fish book shows a caught fish's page in the chosen language and a fish not yet caught as "----".
        [Fact]
        public void TheFishBookShowsTheCaughtFish()
        {
            Start(() =>
            {
                // Two fish entries back the first two pages of the book.
                Inventory.Fische = new[]
                {
                    new Fisch { name_Englisch = "Blue perch", name_Deutsch = "Blaubarsch", description_Englisch = "Blue", description_Deutsch = "Blau", Fundort_Englisch = "Sea", Fundort_Deutsch = "Meer", Seltenheit = 2 },
                    new Fisch { name_Englisch = "Emerald perch", name_Deutsch = "Smaragdbarsch", description_Englisch = "Green", description_Deutsch = "Grün", Fundort_Englisch = "Sea", Fundort_Deutsch = "Meer", Seltenheit = 3 },
                };
                // Each fish object gets an Image, so the book can show or hide it.
                foreach (GameObject fish in new[] { Inventory.Blaubarsch, Inventory.Smaragdbarsch, Inventory.Goldbarsch,
                    Inventory.Kettenbarsch, Inventory.Feuerfisch, Inventory.Lianenfisch }) fish.AddComponent<Image>();
            });
            // Sprache 1 gives the German texts. The name "Blaubarsch" is shown upper-cased, and
            // Seltenheit 2 shows as "SELTEN".
            PlayerPrefs.SetInt("Sprache", 1);
            Player.save.Items.Add("FishBook");
            Player.save.BlaubarschGefunden = true;
            Host.Tap("I");
            Inventory.FischBuchBtn.onClick.Invoke();
            Assert.True(Inventory.FischBuchUI.activeSelf);
            Assert.Equal("SEITE: 1", Inventory.fischBuchSeiteText.text);
            Assert.Equal("BLAUBARSCH", Inventory.fischNameText.text);
            Assert.Equal("SELTEN", Inventory.fischSeltenheitText.text);
            Assert.True(Inventory.Blaubarsch.activeSelf);
            // Page 2's fish isn't caught: its name is "----" and its object stays inactive.
            Inventory.nextFishBtn.onClick.Invoke();
            Assert.Equal("SEITE: 2", Inventory.fischBuchSeiteText.text);
            Assert.Equal("----", Inventory.fischNameText.text);
            Assert.False(Inventory.Smaragdbarsch.activeSelf);
            NoErrors();
        }
}
}
