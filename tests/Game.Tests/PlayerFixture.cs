using System;
using UnityEngine;

namespace Game.Tests
{
    // The level of Level.cs with what the player's jobs touch besides: the EventSystem, the panels closed
    // as a level starts, the on-screen joysticks at rest, the ground under the saved start position, the
    // player's Betterjump and animation-event script and the level's AchievementManager.
    public abstract class PlayerLevel : Level
    {
        protected static readonly Vector3 Start = new Vector3(-98.424f, -9.586f, 0);
        protected Rigidbody2D Body => Player.GetComponent<Rigidbody2D>();

        // Loads slot 1 in scene 1; `awake` waits out a new game's wake-up (4 s asleep, 2 s standing up).
        protected void Begin(Action extra = null, bool awake = true, int scene = 1)
        {
            Load(scene, () =>
            {
                Make("EventSystem").AddComponent<UnityEngine.EventSystems.EventSystem>();
                // The level's panels that are closed until something opens them.
                foreach (GameObject panel in new[] { Inventory.InventoryParentUI, Inventory.InventoryUI, Inventory.GameOverPanel,
                    Inventory.PauseUI, Inventory.SettingsUI, Inventory.QuestUI, Inventory.FischBuchUI,
                    UI.HurtUI, UI.SpeedIndicator, UI.ShieldIndicator, UI.StrengthIndicator, UI.FoundItemPanel,
                    UI.MakiCoinUI, UI.TutorialAnim.gameObject, UI.MapUpgradeUI.gameObject, UI.LebenBekommenUI, UI.ScytheStrikeCooldownBar })
                    panel.SetActive(false);
                foreach (GameObject indicator in new[] { UI.SpeedIndicator, UI.ShieldIndicator, UI.StrengthIndicator })
                    Make("Time").AddComponent<TMPro.TextMeshProUGUI>().transform.SetParent(indicator.transform);
                Make("Panel").AddComponent<Animator>().transform.SetParent(UI.SharkSwitchUI.transform);
                foreach (UnityEngine.UI.Button shark in new[] { UI.RiffhaiBtn, UI.HammerhaiBtn, UI.MakoHaiBtn }) shark.gameObject.AddComponent<UnityEngine.UI.Image>();
                Player.gameObject.AddComponent<Betterjump>();
                Host.Fill(Player.transform.GetChild(0).gameObject.AddComponent<FootStepSFXScript>());
                Movement.ground = LayerMask.GetMask("Ground");
                Movement.wall = LayerMask.GetMask("Wall");
                Solid("Ground", Start + new Vector3(0, -0.6f), new Vector2(40, 1));
                extra?.Invoke();
            });
            if (awake) Host.Run(6.1f);
        }

        protected static BoxCollider2D Solid(string layer, Vector3 position, Vector2 size)
        {
            var go = Make(layer);
            go.layer = LayerMask.NameToLayer(layer);
            go.transform.position = position;
            var box = go.AddComponent<BoxCollider2D>();
            box.size = size;
            return box;
        }

        protected static T Thing<T>(string name, string tag, Vector3 position) where T : Component
        {
            var go = Make(name, tag);
            go.transform.position = position;
            go.AddComponent<BoxCollider2D>().isTrigger = true;
            return go.GetComponent<T>() ?? go.AddComponent<T>();
        }

        protected void Touch(Component other, string message = "OnTriggerEnter2D") =>
            Host.Trigger(message, Player.GetComponent<CapsuleCollider2D>(), other.GetComponent<Collider2D>());
    }
}
