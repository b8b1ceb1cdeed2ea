// The host's part of the stand-in engine (used by the example and the tests only): what the engine and
// its scenes would do around the scripts: build scene content, step frames, press keys and buttons,
// deliver contacts and animation events, and give a component's unset engine references blank objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        public static readonly List<string> SceneNames = new List<string>();
        public static readonly Dictionary<int, Action> SceneBuilders = new Dictionary<int, Action>();
        public static float FrameTime = 1f / 60f;

        // A fresh engine whose saves and PlayerPrefs live in dataPath.
        public static void Reset(string dataPath)
        {
            foreach (GameObject go in Engine.GameObjects().ToList()) Engine.DestroyNow(go);
            Engine.Reset();
            Time.Reset();
            Input.Reset();
            SceneManager.Reset();
            SceneNames.Clear();
            SceneBuilders.Clear();
            Debug.Errors.Clear();
            Application.OpenedUrls.Clear();
            Application.quitRequested = false;
            Application.persistentDataPath = dataPath;
            Application.systemLanguage = SystemLanguage.English;
            SystemInfo.deviceType = DeviceType.Desktop;
            Directory.CreateDirectory(dataPath);
        }

        public static SystemLanguage Language { set => Application.systemLanguage = value; }
        public static DeviceType Device { set => SystemInfo.deviceType = value; }
        public static bool QuitRequested => Application.quitRequested;

        // Loads scene `index` as the engine does at start: its builder makes the content, then Awake/OnEnable run.
        public static void LoadScene(int index) => SceneManager.Load(index);
        // Objects made inside build get Awake/OnEnable once build has set them up, as scene content does.
        public static void Build(Action build) => Engine.Loading(build);

        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames && !Application.quitRequested; i++) Engine.Frame(FrameTime);
        }
        public static void Run(float seconds) => Step(Mathf.CeilToInt(seconds / FrameTime));
        // The program ends (end of input or Application.Quit): every live script gets OnApplicationQuit.
        public static void End()
        {
            foreach (GameObject go in Engine.GameObjects())
                foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>()) Engine.Call(mb, "OnApplicationQuit");
        }

        public static void Press(string keyOrButton) => Input.Press(keyOrButton);
        public static void Release(string keyOrButton) => Input.Release(keyOrButton);
        public static void Tap(string keyOrButton) { Input.Press(keyOrButton); Step(); Input.Release(keyOrButton); }
        public static void SetAxis(string axis, float value) => Input.SetAxis(axis, value);

        // Contacts: the message goes to both objects' scripts, each given the other side.
        public static void Trigger(string message, Collider2D a, Collider2D b) { Send(a, message, b); Send(b, message, a); }
        public static void Collide(string message, Collider2D a, Collider2D b)
        {
            Send(a, message, new Collision2D(b, a));
            Send(b, message, new Collision2D(a, b));
        }
        public static void Trigger(string message, Collider a, Collider b) { Send(a, message, b); Send(b, message, a); }
        public static void Collide(string message, Collider a, Collider b) { Send(a, message, new Collision(b)); Send(b, message, new Collision(a)); }

        // A clip on `player` comes to its end, as the engine's video decoder would report it.
        public static void EndClip(Video.VideoPlayer player) => player.End();

        static void Send(Component to, string message, object arg)
        {
            if (!to || !to.gameObject.activeInHierarchy) return;
            foreach (MonoBehaviour mb in to.gameObject.GetComponents<MonoBehaviour>()) Engine.Call(mb, message, arg);
        }

        // An animation event: the clip on `go` calls the named method of its scripts.
        public static void AnimationEvent(GameObject go, string method, object arg = null)
        {
            foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
                if (arg == null) Engine.Call(mb, method); else Engine.Call(mb, method, arg);
        }

        // Gives each unset serialized field of an engine type a blank object (a child of the component's
        // object named after the field), and arrays of engine types `arrayLength` blank ones.
        public static T Fill<T>(T component, int arrayLength = 0) where T : Component
        {
            for (Type t = component.GetType(); t != null && t.Namespace == null; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null || f.IsNotSerialized) continue;
                    object value = f.GetValue(component);
                    if (f.FieldType.IsArray)
                    {
                        Type e = f.FieldType.GetElementType();
                        if (!IsEngineType(e) || value is Array a && a.Length > 0) continue;
                        Array arr = Array.CreateInstance(e, arrayLength);
                        for (int i = 0; i < arrayLength; i++) arr.SetValue(Blank(e, f.Name + " " + i, component.transform), i);
                        f.SetValue(component, arr);
                    }
                    else if (IsEngineType(f.FieldType) && !(value is Object o && o))
                        f.SetValue(component, Blank(f.FieldType, f.Name, component.transform));
                }
            return component;
        }

        static bool IsEngineType(Type t) => typeof(Object).IsAssignableFrom(t) && t.Namespace != null && !t.IsAbstract;

        static object Blank(Type type, string name, Transform parent)
        {
            if (type == typeof(GameObject)) { var go = new GameObject(name); go.transform.SetParent(parent, false); return go; }
            if (typeof(Component).IsAssignableFrom(type))
            {
                var go = new GameObject(name);
                go.transform.SetParent(parent, false);
                return type == typeof(Transform) || type == typeof(RectTransform) ? go.transform : go.AddComponent(type);
            }
            var asset = (Object)Activator.CreateInstance(type, true);
            asset.name = name;
            return asset;
        }
    }
}
