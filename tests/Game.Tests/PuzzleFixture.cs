using System;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Tests
{
    // The level of Level.cs with what the puzzles of J32-J37 need around them: sound objects that
    // can play, a shark hitbox for the player's ability hits, and the pieces the tests add.
    public abstract class Puzzles : Level
    {
        protected Collider2D PlayerBody => Player.GetComponent<Collider2D>();

        protected void LoadPuzzle(Action extra = null, int index = 1)
        {
            Load(index, () =>
            {
                Saver.currentMetaData().empty = false;   // a slot played before: no wake-up scene
                extra?.Invoke();
            });
        }

        // Lets `seconds` pass at ten frames a second, for the long waits of cutscenes and countdowns.
        protected static void Wait(float seconds)
        {
            float frame = Host.FrameTime;
            Host.FrameTime = 0.1f;
            try { Host.Run(seconds); } finally { Host.FrameTime = frame; }
        }

        // A scene object with a 2D trigger collider and a script, its engine references blank.
        protected static T Thing<T>(string name, int arrayLength = 0, string tag = null) where T : MonoBehaviour
        {
            GameObject go = Make(name, tag);
            go.AddComponent<BoxCollider2D>();
            go.AddComponent<SpriteRenderer>();
            go.AddComponent<Animator>();
            return Host.Fill(go.AddComponent<T>(), arrayLength);
        }

        protected void Touch(Component thing) => Host.Trigger("OnTriggerEnter2D", PlayerBody, thing.GetComponent<Collider2D>());
        protected void Leave(Component thing) => Host.Trigger("OnTriggerExit2D", PlayerBody, thing.GetComponent<Collider2D>());

        // The hammerhead's ability hitbox striking a collider, as the engine sends it.
        protected void Strike(Component thing, Player.Haie shark = Player.Haie.Hammerhai)
        {
            Player.currentHai = shark;
            var hitbox = Make("AbilityHitbox").AddComponent<Maki2D_AbilityHitbox>();
            hitbox.gameObject.AddComponent<BoxCollider2D>();
            Host.Fill(hitbox).p = Player;
            Host.Trigger("OnTriggerEnter2D", hitbox.GetComponent<Collider2D>(), thing.GetComponent<Collider2D>());
            UnityEngine.Object.Destroy(hitbox.gameObject);
        }

        // The controller's button chooser, its game-over screen closed.
        protected static ControllerAntwortManager AnswerManager()
        {
            var m = Host.Fill(Make("AntwortControllerManager").AddComponent<ControllerAntwortManager>());
            GameObject gameOver = Make("GameOver UI");
            gameOver.SetActive(false);
            m.ReviveBtn.transform.SetParent(gameOver.transform);
            return m;
        }

        protected static Button[] Buttons(string name, int n)
        {
            var list = new Button[n];
            for (int i = 0; i < n; i++) list[i] = Make(name + " " + i).AddComponent<Button>();
            return list;
        }
    }
}
