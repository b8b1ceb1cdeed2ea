// Stand-in for UnityEngine.SceneManagement and UnityEngine.Events: the active scene, LoadScene at the end
// of the frame (its content is what the host's part builds), sceneLoaded/sceneUnloaded, UnityEvent.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Only Single is defined here, and the mode passed to LoadScene is dropped; Unity's
    /// LoadSceneMode also has Additive.
    /// </summary>
    public enum LoadSceneMode { Single }

    public struct Scene
    {
        public int buildIndex { get; internal set; }
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        /// <summary>
        /// The first active scene is always build index 0 named Scene0, while in Unity it is the
        /// scene the game starts in, under that scene's own name.
        /// </summary>
        static Scene active = new Scene { buildIndex = 0, name = "Scene0" };
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static event UnityAction<Scene> sceneUnloaded;

        public static Scene GetActiveScene() => active;
        public static void LoadScene(int sceneBuildIndex) => Engine.pendingScene = sceneBuildIndex;
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode) => LoadScene(sceneBuildIndex);

        static bool anyLoaded;
        // A handler that throws is logged, as the engine does, and the others still run.
        static void Raise(Delegate handlers, params object[] args)
        {
            if (handlers == null) return;
            foreach (Delegate d in handlers.GetInvocationList())
                try { d.DynamicInvoke(args); }
                catch (System.Reflection.TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }
        internal static void Reset() { sceneLoaded = null; sceneUnloaded = null; anyLoaded = false; active = new Scene { buildIndex = 0, name = "Scene0" }; }

        internal static void Load(int index)
        {
            // The new scene loads and becomes active, then the old one is unloaded and its sceneUnloaded raised.
            Scene old = active;
            var oldObjects = Engine.LeaveScene();
            active = new Scene { buildIndex = index, name = index >= 0 && index < Host.SceneNames.Count ? Host.SceneNames[index] : "Scene" + index };
            Host.SceneBuilders.TryGetValue(index, out Action build);
            Engine.Loading(() => build?.Invoke());
            Engine.UnloadScene(oldObjects);
            if (anyLoaded) Raise(sceneUnloaded, old);
            anyLoaded = true;
            Time.LevelLoaded();
            Raise(sceneLoaded, active, LoadSceneMode.Single);
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void RemoveAllListeners() => listeners.Clear();
        public void Invoke() { foreach (UnityAction a in listeners.ToArray()) a(); }
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => listeners.Add(call);
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> a in listeners.ToArray()) a(arg0); }
    }
}
