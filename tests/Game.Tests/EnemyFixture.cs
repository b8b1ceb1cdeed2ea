using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Tests
{
    // A level with an AchievementManager and a coin prefab, where enemies and bosses are put in and
    // hit by the player's sword as its hitbox does when a swing touches them.
    public abstract class EnemyFixture : Level
    {
        protected void LoadLevel(Action extra = null)
        {
            Load(1, () =>
            {
                GameObject coin = Make("Gold Coin", "PhysicCoin");
                coin.AddComponent<Rigidbody2D>();
                GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin = coin;
                Player.gameObject.AddComponent<Betterjump>();
                Host.Fill(Player.transform.GetChild(0).gameObject.AddComponent<FootStepSFXScript>());
                extra?.Invoke();
            });
            Host.Run(6.1f); // a new game's wake-up, after which Maki moves
        }

        // An enemy as a scene holds it: its parts, its script with blank references, health bar a Slider.
        internal T Enemy<T>(string name, Action<T> set = null, params Type[] parts) where T : MonoBehaviour
        {
            T ai = null;
            Host.Build(() =>
            {
                GameObject go = Make(name, "Enemy");
                go.transform.position = new Vector3(3, 0, 0);
                foreach (Type t in parts) go.AddComponent(t);
                ai = Host.Fill(go.AddComponent<T>(), 2);
                foreach (GameObject bar in new[] { "HealthBar", "healthBar" }.Select(n => typeof(T).GetField(n)?.GetValue(ai)).OfType<GameObject>())
                    bar.AddComponent<Slider>();
                set?.Invoke(ai);
            });
            return ai;
        }

        // One swing of the sword whose hitbox touches `target`.
        protected void Swing(Component target, Maki2D_MeleeHitBox.direction dir = Maki2D_MeleeHitBox.direction.seitlich)
        {
            GameObject box = Make("Maki Hitbox");
            var col = box.AddComponent<BoxCollider2D>();
            col.isTrigger = true;
            var hit = box.AddComponent<Maki2D_MeleeHitBox>();
            hit.p = Player;
            hit.dir = dir;
            Host.Trigger("OnTriggerEnter2D", col, target.GetComponent<Collider2D>());
            UnityEngine.Object.Destroy(box);
        }

        // One bite (or ram) of the shark form `hai` whose ability hitbox touches `target`.
        protected void Bite(Component target, Player.Haie hai)
        {
            Player.currentHai = hai;
            GameObject box = Make("Ability Hitbox");
            var col = box.AddComponent<BoxCollider2D>();
            col.isTrigger = true;
            Host.Fill(box.AddComponent<Maki2D_AbilityHitbox>()).p = Player;
            Host.Trigger("OnTriggerEnter2D", col, target.GetComponent<Collider2D>());
            UnityEngine.Object.Destroy(box);
        }

        protected static int Coins() => UnityEngine.Object.FindObjectsOfType<Transform>().Count(t => t.name == "Gold Coin(Clone)");
    }
}
