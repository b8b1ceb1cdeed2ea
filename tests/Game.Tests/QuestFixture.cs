using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Tests
{
    // The level with a quest giver as its scene holds it: sprite, trigger, animator and voice on its object,
    // the player and the UI manager set, its panels closed, its answer buttons at rest (y -806) with a label,
    // and each text of the inspector its own lines: "<field> 1" ... "<field> <lines>".
    public abstract class Quests : People
    {
        protected T Giver<T>(string name = null, int lines = 5) where T : MonoBehaviour => (T)Giver(typeof(T), name, lines);

        protected Component Giver(Type type, string name = null, int lines = 5)
        {
            GameObject go = Make(name ?? type.Name);
            go.AddComponent<SpriteRenderer>();
            go.AddComponent<BoxCollider2D>();
            go.AddComponent<Animator>();
            go.AddComponent<AudioSource>();
            Component npc = Host.Fill(go.AddComponent(type), 1);
            foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                object value = f.GetValue(npc);
                if (f.FieldType == typeof(Player)) f.SetValue(npc, Player);
                else if (f.FieldType == typeof(UIManager)) f.SetValue(npc, UI);
                else if (f.FieldType == typeof(string[])) f.SetValue(npc, Enumerable.Range(1, lines).Select(i => f.Name + " " + i).ToArray());
                else if (f.FieldType == typeof(string)) f.SetValue(npc, f.Name);
                else if (value is GameObject g && !g.GetComponent<Animator>()) g.AddComponent<Animator>();
                else if (value is Button b)
                {
                    b.gameObject.AddComponent<Image>();
                    b.transform.localPosition = new Vector3(0, -806);
                    Make("Text").AddComponent<TMPro.TextMeshProUGUI>().transform.SetParent(b.transform);
                }
            }
            foreach (string panel in new[] { "DialogueUI", "dialogueUI", "DialogueAnim", "CinematicUI", "CinematicAnim", "GetFähigkeitUI", "ItemGetUI" })
                switch (type.GetField(panel)?.GetValue(npc))
                {
                    case GameObject g: g.SetActive(false); break;
                    case Component c: c.gameObject.SetActive(false); break;
                }
            return npc;
        }

        // Walks up to `npc` and presses E.
        protected void Talk(Component npc)
        {
            Host.Trigger("OnTriggerEnter2D", npc.GetComponent<Collider2D>(), Player.GetComponent<Collider2D>());
            Host.Tap("E");
        }

        // Space through `lines` lines, then the panel's close.
        protected static void Next(int lines = 1)
        {
            for (int i = 0; i < lines; i++) Host.Tap("Space");
            Host.Run(0.5f);
        }

        // Clicks the answer button labelled `answer`.
        protected static void Answer(string answer, params Button[] buttons) =>
            buttons.Single(b => b.GetComponentInChildren<TMPro.TextMeshProUGUI>().text == answer).onClick.Invoke();

        protected static string[] Texts(Component npc) => npc.GetComponentsInChildren<TMPro.TextMeshProUGUI>(true).Select(t => t.text).ToArray();
    }
}
