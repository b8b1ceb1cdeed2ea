using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Tests
{
    // A level with the minigames' tutorial and end screens (MinigameTutorialManager) and what the
    // minigames look up by name: the sound prefab with its AudioSource, a scene transition.
    public abstract class Minigames : Level
    {
        protected MinigameTutorialManager Tutor;

        protected void LoadWith(Action extra, int scene = 3) => Load(scene, () =>
        {
            Make("SceneTrans").AddComponent<SceneTrans>().gameObject.AddComponent<Animator>();
            Tutor = Host.Fill(Make("Minigame Tutorial Manager").AddComponent<MinigameTutorialManager>());
            Tutor.TutorialUI.SetActive(false);
            Tutor.MiniGameEndUI.SetActive(false);
            extra();
        });

        // An object with a trigger collider and the script T, its engine references blank objects.
        protected static T Thing<T>(string name, int arrays = 0, bool active = true) where T : MonoBehaviour
        {
            GameObject go = Make(name);
            go.AddComponent<BoxCollider2D>().isTrigger = true;
            go.AddComponent<SpriteRenderer>();
            if (!active) go.SetActive(false);
            return Host.Fill(go.AddComponent<T>(), arrays);
        }

        protected static void At(GameObject go, float x, float y) => go.transform.position = new Vector3(x, y, 0);

        // The player walks into the trigger of `thing` and presses the interact key.
        protected void Interact(Component thing)
        {
            Host.Trigger("OnTriggerEnter2D", Player.GetComponent<Collider2D>(), thing.GetComponent<Collider2D>());
            Host.Tap("E");
        }

        // The instructions' OK by key once they can be skipped, then the countdown.
        protected void ConfirmAndCount()
        {
            Host.Run(1.1f);
            Host.Tap("Space");
            Host.Run(5.5f);
        }

        // The end screen's OK by key once it can be skipped.
        protected void CloseEndScreen()
        {
            Host.Run(1.1f);
            Host.Tap("Space");
        }

        // Each dialogue line of an NPC's script is its field's name, so the NPC's last-line checks
        // and its "let's start" line can be told apart; its dialogue box starts closed and its buttons
        // have labels.
        protected static T Lines<T>(T npc) where T : Component
        {
            foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
            {
                if (f.FieldType == typeof(string)) f.SetValue(npc, f.Name);
                if (f.FieldType == typeof(string[])) f.SetValue(npc, new[] { f.Name });
                if (f.FieldType == typeof(Button)) Make("Label").AddComponent<TMPro.TextMeshProUGUI>().transform.SetParent(((Button)f.GetValue(npc)).transform);
                if (f.Name != "DialogueUI") continue;
                GameObject box = (f.GetValue(npc) as Component)?.gameObject ?? (GameObject)f.GetValue(npc);
                if (!box.GetComponent<Animator>()) box.AddComponent<Animator>();
                box.SetActive(false);
            }
            return npc;
        }

        // The NPC's question is on screen: the yes button is clicked, the answer line is tapped
        // away (the buttons back at their resting place) and the dialogue closes.
        protected static void Accept(Button yes)
        {
            yes.transform.localPosition = new Vector3(0, -806, 0);
            yes.onClick.Invoke();
            Host.Step();
            Host.Tap("Space");
            Host.Run(0.4f);
        }

        // Lets a long stretch of play time pass in coarse frames.
        protected static void Wait(float seconds)
        {
            float frame = Host.FrameTime;
            Host.FrameTime = Mathf.Max(0.25f, seconds / 240);
            try { Host.Run(seconds); } finally { Host.FrameTime = frame; }
        }

        // A prefab: a template object kept out of play under an inactive holder.
        protected static GameObject Prefab(string name, params Type[] components)
        {
            GameObject holder = Make("Prefabs of " + name);
            holder.SetActive(false);
            var go = new GameObject(name, components);
            go.transform.SetParent(holder.transform);
            return go;
        }
    }
}
