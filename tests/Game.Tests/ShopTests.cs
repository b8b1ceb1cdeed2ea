/*
 * Tests the buying flows of the shop NPC, the boat shop and the dog house by building each scene
 * in code and driving it through its buttons and key taps. Cornelius and Kennel fill the shared
 * fields inside Start, so each test calls one of them first and then reads those fields. Each test
 * checks the player's save for coins, items and skins, and ends with NoErrors. xUnit makes a new
 * instance for each test, so the fields never carry over between tests.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class ShopTests : People
    {
        /// <summary>
        /// Set by Cornelius and read by the tests that follow it; the field is null until Cornelius
        /// has run.
        /// </summary>
        ShopLogic shop;
        ShopItem potion;

        /// <summary>
        /// Both panels start inactive so that the first test can see the shop panel switch on after
        /// the open button is clicked.
        /// </summary>
        void Cornelius() => Start(() =>
        {
            Host.Fill(Make("AntwortControllerManager").AddComponent<ControllerAntwortManager>());
            GameObject npc = Make("Cornelius");
            npc.AddComponent<SpriteRenderer>();
            npc.AddComponent<BoxCollider2D>();
            shop = Host.Fill(npc.AddComponent<ShopLogic>(), 1);
            shop.p = Player;
            shop.ui = UI;
            // Only the English lines are set; the first test expects them in this order, the first
            // after E and the second after Space.
            shop.Strang_OhneQuest_Englisch = new[] { "Hello!", "How can I help you?" };
            shop.Strang_NachEinkauf_Englisch = new[] { "Bye!" };
            shop.DialogueUI.gameObject.SetActive(false);
            shop.ShopUIAnim.gameObject.SetActive(false);
            // Each answer gets an Icon child and then a Text child; this order matters because the
            // first test reads the label through GetChild(1).
            foreach (Button answer in new[] { shop.OpenShopButton, shop.NoThanksButton })
            {
                answer.transform.localPosition = new Vector3(0, -806);
                Make("Icon").transform.SetParent(answer.transform);
                Make("Text").AddComponent<TMPro.TextMeshProUGUI>().transform.SetParent(answer.transform);
            }
            GameObject button = Make("Heal Potion Button");
            button.transform.SetParent(shop.shopButtonParents[0].transform);
            button.AddComponent<Button>();
            potion = Host.Fill(button.AddComponent<ShopItem>());
            potion.item = ShopItem.ItemType.HealPotion;
            // The price of 30 gives the worked numbers used below: 50 coins leave 20, and 29 coins
            // are refused.
            potion.price = 30;
        });

        // J14: E at Cornelius, Space through his lines, "I want to buy something!", then the potion's button.
        [Fact]
        public void BuyingAPotionAtCornelius()
        {
            Cornelius();
            Player.save.coinsSaved = 50;
            Host.Trigger("OnTriggerEnter2D", shop.GetComponent<Collider2D>(), Player.GetComponent<Collider2D>());
            Host.Tap("E");
            Assert.Equal("Hello!", shop.NachrichtTxt.text);
            Host.Tap("Space");
            Assert.Equal("How can I help you?", shop.NachrichtTxt.text);
            // Time is run forward before the answer label is read, and again before the shop panel
            // is checked.
            Host.Run(0.6f);
            Assert.Equal("I want to buy something!", shop.OpenShopButton.transform.GetChild(1).GetComponent<TMPro.TextMeshProUGUI>().text);
            shop.OpenShopButton.onClick.Invoke();
            Host.Run(0.8f);
            Assert.True(shop.ShopUIAnim.gameObject.activeSelf);
            potion.GetComponent<Button>().onClick.Invoke();
            Assert.Equal(20, Player.save.coinsSaved);
            Assert.Equal(new List<string> { "HealPotion" }, Player.save.Items);
            // After one purchase the owned count shows 1.
            Assert.Equal("1", shop.itemNoumberAlreadyOwnedText.text);
            NoErrors();
        }

        // Too few coins: the error sound, and neither coins nor items change.
        [Fact]
        public void TooFewCoinsBuyNothing()
        {
            Cornelius();
            // This is one coin below the potion's price of 30, so the purchase must fail.
            Player.save.coinsSaved = 29;
            potion.GetComponent<Button>().onClick.Invoke();
            Assert.Equal(29, Player.save.coinsSaved);
            Assert.Empty(Player.save.Items);
            NoErrors();
        }

        // The boat shop counts the bought potion under the name it stores it by.
        [Fact]
        public void BoatShopCountsWhatWasBought()
        {
            // These are assigned inside the Start callback, so they stay null until it has run.
            Shop_Boot boat = null;
            ShopItem item = null;
            Start(() =>
            {
                Host.Fill(Make("AntwortControllerManager").AddComponent<ControllerAntwortManager>());
                boat = Host.Fill(Make("Boot").AddComponent<Shop_Boot>(), 1);
                boat.p = Player;
                GameObject button = Make("Shield Potion Button");
                button.transform.SetParent(boat.shopButtonParents[0].transform);
                button.AddComponent<Button>();
                item = Host.Fill(button.AddComponent<ShopItem>());
                // No price is set here; the test checks only the stored item name and the count.
                item.item = ShopItem.ItemType.ShieldPotion;
            });
            item.GetComponent<Button>().onClick.Invoke();
            Assert.Equal(new List<string> { "ShieldPotion" }, Player.save.Items);
            Assert.Equal("1", boat.itemNoumberAlreadyOwnedText.text);
            NoErrors();
        }
    
        Hundehütte kennel;
        Button buy, select;

        void Kennel() => Start(() =>
        {
            GameObject house = Make("Hundehütte");
            house.AddComponent<SpriteRenderer>();
            house.AddComponent<BoxCollider2D>();
            kennel = Host.Fill(house.AddComponent<Hundehütte>());
            kennel.DogSkinUI.SetActive(false);
            // There are two skins: Brown at index 0 with no price set, and Golden at index 1 for
            // 40, so 50 coins leave 10.
            kennel.skins = new[] { new DogSkin { name_Englisch = "Brown" }, new DogSkin { name_Englisch = "Golden", Price = 40 } };
            // Buy and select are plain buttons that are wired by hand to the kennel's methods.
            buy = Make("Buy Skin").AddComponent<Button>();
            buy.onClick.AddListener(kennel.BuySkin);
            select = Make("Select Skin").AddComponent<Button>();
            select.onClick.AddListener(kennel.SelectSkin);
        });

        // J14: at the dog house, E opens the skins, the next one is bought and chosen, and the next start keeps it.
        [Fact]
        public void BoughtDogSkinIsKeptAfterARestart()
        {
            Kennel();
            Player.save.coinsSaved = 50;
            Host.Trigger("OnTriggerEnter2D", kennel.GetComponent<Collider2D>(), Player.GetComponent<Collider2D>());
            Host.Tap("E");
            Assert.Equal("Brown", kennel.SkinNameTxt.text);
            kennel.nextSkinBtn.onClick.Invoke();
            Assert.Equal("Price = 40", kennel.SkinPriceTxt.text);
            buy.onClick.Invoke();
            Assert.Equal(10, Player.save.coinsSaved);

            // Restart keeps the same save folder, so the rebuilt kennel must still have skin 1 and
            // the player must still have 10 coins.
            Restart();
            Kennel();
            Assert.Equal(1, kennel.save.Skin);
            Assert.Equal(10, Player.save.coinsSaved);
            NoErrors();
        }

        // With too few coins the skin is neither bought nor can it be chosen.
        [Fact]
        public void DogSkinNeedsItsPrice()
        {
            Kennel();
            // This is one coin below Golden's price of 40. Selecting after the failed buy must
            // leave Skin at 0 and BoughtSkins empty.
            Player.save.coinsSaved = 39;
            // The skin panel is opened directly here, without the trigger and E tap.
            kennel.OpenSkinUI();
            kennel.nextSkinBtn.onClick.Invoke();
            buy.onClick.Invoke();
            select.onClick.Invoke();
            Assert.Equal(39, Player.save.coinsSaved);
            Assert.Equal(0, kennel.save.Skin);
            Assert.Empty(kennel.save.BoughtSkins);
            NoErrors();
        }
    }
}
