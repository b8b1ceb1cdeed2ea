// Stand-in for the engine's player loop: the live objects, the messages called by name in the engine's
// order (Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate, OnDisable, OnDestroy), Invoke timers,
// coroutines, end-of-frame destruction and scene loading. Host (Host.cs) drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    internal static class Engine
    {
        class Invocation { public MonoBehaviour owner; public string method; public float due, repeat; }

        static List<GameObject> objects = new List<GameObject>();
        static List<(Object obj, float due)> toDestroy = new List<(Object, float)>();
        static List<Invocation> invokes = new List<Invocation>();
        static List<MonoBehaviour> pendingAwake;
        static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();
        internal static int? pendingScene;
        static float fixedAccumulator;

        internal static void Reset()
        {
            objects = new List<GameObject>();
            toDestroy = new List<(Object, float)>();
            invokes = new List<Invocation>();
            pendingAwake = null;
            pendingScene = null;
            fixedAccumulator = 0;
        }

        internal static void Register(GameObject go) => objects.Add(go);
        internal static IEnumerable<GameObject> GameObjects() => objects.Where(g => !g.destroyed).ToList();

        internal static IEnumerable<Object> Find(Type type, bool includeInactive)
        {
            foreach (GameObject go in GameObjects())
            {
                if (!includeInactive && !go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) yield return go;
                foreach (Component c in go.components.ToList())
                    if (!c.destroyed && type.IsInstanceOfType(c)) yield return c;
            }
        }

        internal static List<MonoBehaviour> Behaviours(GameObject root)
        {
            var list = new List<MonoBehaviour>();
            void Walk(GameObject g)
            {
                list.AddRange(g.components.OfType<MonoBehaviour>().Where(m => !m.destroyed));
                foreach (Transform c in g.transform.children.ToList()) Walk(c.gameObject);
            }
            Walk(root);
            return list;
        }

        static List<MonoBehaviour> AllBehaviours() =>
            GameObjects().SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(m => !m.destroyed).ToList();

        // --- messages ---
        static MethodInfo[] Lookup(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo[] found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name).ToArray();
                if (found.Length > 0) break;
            }
            return methods[(type, name)] = found ?? new MethodInfo[0];
        }

        internal static bool Has(MonoBehaviour mb, string name) => Lookup(mb.GetType(), name).Length > 0;

        internal static object Call(MonoBehaviour mb, string name, params object[] args)
        {
            if (mb == null || mb.destroyed) return null;
            args = args ?? new object[] { null };
            MethodInfo[] found = Lookup(mb.GetType(), name);
            MethodInfo m = found.FirstOrDefault(x => x.GetParameters().Length == args.Length && (args.Length == 0 || args[0] == null || x.GetParameters()[0].ParameterType.IsInstanceOfType(args[0])))
                ?? found.FirstOrDefault(x => x.GetParameters().Length == 0);
            if (m == null) return null;
            object result;
            try { result = m.Invoke(mb, m.GetParameters().Length == 0 ? null : args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
            if (result is IEnumerator routine && name != "StartCoroutine" && m.ReturnType == typeof(IEnumerator) && IsMessage(name))
                return mb.StartCoroutine(routine);
            return result;
        }

        static readonly HashSet<string> coroutineMessages = new HashSet<string> { "Start", "OnTriggerEnter2D", "OnTriggerExit2D", "OnCollisionEnter2D", "OnTriggerEnter", "OnCollisionEnter" };
        static bool IsMessage(string name) => coroutineMessages.Contains(name);

        // --- lifecycle ---
        // As the engine's serializer does for a component from a scene: serialized strings, arrays, lists and
        // [Serializable] classes are never null.
        internal static void InitSerialized(object target, int depth = 0)
        {
            if (depth > 7) return;
            // Only types in the global namespace, with their global-namespace base classes, get
            // filled; Unity's serializer fills the serialized fields of script types in any
            // namespace.
            for (Type t = target.GetType(); t != null && t.Namespace == null; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null || f.IsNotSerialized || f.IsInitOnly || f.GetValue(target) != null) continue;
                    Type ft = f.FieldType;
                    if (ft == typeof(string)) f.SetValue(target, "");
                    else if (ft.IsArray && ft.GetArrayRank() == 1) f.SetValue(target, Array.CreateInstance(ft.GetElementType(), 0));
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(target, Activator.CreateInstance(ft));
                    else if (ft.IsClass && !ft.IsAbstract && ft.IsSerializable && !typeof(Object).IsAssignableFrom(ft) && !typeof(Delegate).IsAssignableFrom(ft)
                        && ft.GetConstructor(Type.EmptyTypes) != null && !ft.IsGenericType)
                    {
                        object value = Activator.CreateInstance(ft);
                        f.SetValue(target, value);
                        InitSerialized(value, depth + 1);
                    }
                }
        }

        internal static void ComponentAdded(Component c)
        {
            if (c is MonoBehaviour) InitSerialized(c);
            if (c is MonoBehaviour mb && c.gameObject.activeInHierarchy) Wake(mb);
        }

        static void Wake(MonoBehaviour mb)
        {
            if (pendingAwake != null) { if (!pendingAwake.Contains(mb)) pendingAwake.Add(mb); return; }
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake");
            }
            if (mb.isActiveAndEnabled) Call(mb, "OnEnable");
        }

        internal static void Activated(GameObject go)
        {
            foreach (MonoBehaviour mb in Behaviours(go))
                if (mb.gameObject.activeInHierarchy && !mb.destroyed) Wake(mb);
        }

        internal static void Enabled(MonoBehaviour mb)
        {
            if (!mb.awoken) Wake(mb);
            else Call(mb, "OnEnable");
        }

        internal static void Deactivated(List<Behaviour> wereRunning)
        {
            foreach (MonoBehaviour mb in wereRunning.OfType<MonoBehaviour>())
            {
                if (mb.isActiveAndEnabled) continue;
                mb.StopAllCoroutines();
                Call(mb, "OnDisable");
            }
        }

        // Scene content made inside Loading(...) gets its Awake and OnEnable only once all of it exists
        // and its references are set, as objects loaded with a scene do.
        internal static void Loading(Action build)
        {
            var outer = pendingAwake;
            pendingAwake = new List<MonoBehaviour>();
            try { build(); }
            finally
            {
                var woken = pendingAwake;
                pendingAwake = outer;
                foreach (MonoBehaviour mb in woken) if (!mb.destroyed && mb.gameObject.activeInHierarchy) Wake(mb);
            }
        }

        // --- destruction ---
        internal static void ScheduleDestroy(Object obj, float delay) => toDestroy.Add((obj, Time.time + delay));

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
                foreach (Component c in go.components.ToList()) DestroyComponent(c);
                go.transform.parent?.children.Remove(go.transform);
                go.destroyed = true;
                objects.Remove(go);
            }
            else if (obj is Transform t) DestroyNow(t.gameObject);
            else if (obj is Component c)
            {
                DestroyComponent(c);
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                if (mb.isActiveAndEnabled) Call(mb, "OnDisable");
                if (mb.awoken) Call(mb, "OnDestroy");
                mb.StopAllCoroutines();
                invokes.RemoveAll(i => i.owner == mb);
            }
            c.destroyed = true;
        }

        // --- Invoke ---
        internal static void AddInvoke(MonoBehaviour mb, string method, float time, float repeat)
        {
            if (!Has(mb, method))
            {
                Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + method + " couldn't be called.");
                return;
            }
            invokes.Add(new Invocation { owner = mb, method = method, due = Time.time + time, repeat = repeat });
        }
        internal static void CancelInvoke(MonoBehaviour mb, string method) => invokes.RemoveAll(i => i.owner == mb && (method == null || i.method == method));
        internal static bool IsInvoking(MonoBehaviour mb, string method) => invokes.Any(i => i.owner == mb && (method == null || i.method == method));

        // --- cloning ---
        internal static Object Clone(Object original, Transform parent, Vector3? position, Quaternion? rotation, bool worldPositionStays = false)
        {
            // This returns the first component of the original's type on the clone, so with two
            // components of that type it can hand back the wrong copy; Unity returns the copy of
            // the very component passed in.
            if (original is Component comp)
                return Clone(comp.gameObject, parent, position, rotation, worldPositionStays) is GameObject g
                    ? g.GetComponent(comp.GetType()) : null;
            if (!(original is GameObject source))
            {
                var copy = (Object)Activator.CreateInstance(original.GetType(), true);
                CopyFields(original, copy, new Dictionary<Object, Object>());
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>();
            GameObject clone = null;
            Loading(() =>
            {
                clone = CloneTree(source, map);
                clone.name = source.name + "(Clone)";
                foreach (var pair in map.ToList())
                    if (pair.Key is Component c && !(c is Transform)) CopyFields(c, pair.Value, map);
                Transform t = clone.transform;
                if (parent != null) t.SetParent(parent, worldPositionStays);
                if (position.HasValue) t.position = position.Value;
                if (rotation.HasValue) t.rotation = rotation.Value;
            });
            return clone;
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name) { tag = source.tag, layer = source.layer };
            map[source] = go;
            map[source.transform] = go.transform;
            Transform s = source.transform;
            go.transform.localPosition = s.localPosition;
            go.transform.localRotation = s.localRotation;
            go.transform.localScale = s.localScale;
            if (s is RectTransform rs && go.transform is RectTransform rt) { rt.sizeDelta = rs.sizeDelta; rt.anchorMin = rs.anchorMin; rt.anchorMax = rs.anchorMax; rt.pivot = rs.pivot; }
            if (!source.activeSelf) go.SetActive(false);
            foreach (Component c in source.components.Skip(1).Where(c => !c.destroyed))
            {
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.gameObject = go;
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in s.children.ToList())
            {
                GameObject cc = CloneTree(child.gameObject, map);
                cc.transform.SetParent(go.transform, false);
            }
            foreach (Component c in go.components.Skip(1)) ComponentAdded(c);
            return go;
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != null && t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool engineState = t.Namespace != null && (t.Namespace.StartsWith("UnityEngine") || t.Namespace.StartsWith("TMPro"));
                    if (!engineState && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    if (f.IsNotSerialized || f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    if (engineState && (f.Name == "id" || f.Name == "destroyed" || f.FieldType == typeof(GameObject) && f.Name == "owner" || f.Name == "coroutines" || f.Name == "awoken" || f.Name == "started")) continue;
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
            }
        }

        /// <summary>
        /// Arrays and lists whose elements are not engine objects, and instances of [Serializable]
        /// classes, come back as the same reference, so clone and original share them; Unity's
        /// Instantiate gives the clone its own copies, with object references inside them remapped
        /// too.
        /// </summary>
        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object m) ? m : o;
            if (value is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
            {
                var copy = (Array)a.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType && typeof(Object).IsAssignableFrom(value.GetType().GetGenericArguments()[0]))
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(Remap(item, map));
                return copy;
            }
            return value;
        }

        // --- the frame ---
        internal static void Frame(float dt)
        {
            Time.Advance(dt);
            Input.BeginFrame();
            RunStarts();
            List<MonoBehaviour> all = AllBehaviours();
            fixedAccumulator += Time.deltaTime;
            while (fixedAccumulator >= Time.fixedDeltaTime && Time.fixedDeltaTime > 0)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                Time.inFixedStep = true;
                foreach (MonoBehaviour mb in all) if (mb.started && mb.isActiveAndEnabled) Call(mb, "FixedUpdate");
                Time.inFixedStep = false;
                Resume(all, Coroutine.Phase.Fixed);
            }
            foreach (MonoBehaviour mb in all) if (mb.started && mb.isActiveAndEnabled) Call(mb, "Update");
            RunInvokes();
            all = AllBehaviours();
            Resume(all, Coroutine.Phase.Update);
            foreach (MonoBehaviour mb in all) if (mb.started && mb.isActiveAndEnabled) Call(mb, "LateUpdate");
            Resume(all, Coroutine.Phase.EndOfFrame);
            EndOfFrame();
            Input.EndFrame();
        }

        static void RunStarts()
        {
            for (int round = 0; round < 10; round++)
            {
                var pending = AllBehaviours().Where(m => !m.started && m.isActiveAndEnabled).ToList();
                if (pending.Count == 0) return;
                foreach (MonoBehaviour mb in pending)
                {
                    if (mb.started || !mb.isActiveAndEnabled) continue;
                    mb.started = true;
                    Call(mb, "Start");
                }
            }
        }

        static void RunInvokes()
        {
            foreach (Invocation i in invokes.ToList())
            {
                if (!invokes.Contains(i) || Time.time < i.due) continue;
                if (i.owner.destroyed) { invokes.Remove(i); continue; }
                if (i.repeat > 0) i.due += i.repeat; else invokes.Remove(i);
                Call(i.owner, i.method);
            }
        }

        static void Resume(List<MonoBehaviour> all, Coroutine.Phase phase)
        {
            foreach (MonoBehaviour mb in all)
                foreach (Coroutine c in mb.coroutines.ToList())
                    if (mb.coroutines.Contains(c) && c.Ready(phase)) c.Advance();
        }

        internal static void EndOfFrame()
        {
            foreach (var d in toDestroy.ToList())
            {
                if (Time.time < d.due) continue;
                toDestroy.Remove(d);
                DestroyNow(d.obj);
            }
            if (pendingScene.HasValue)
            {
                int index = pendingScene.Value;
                pendingScene = null;
                SceneManager.Load(index);
            }
        }

        // The old scene's objects leave the lookups while the new scene loads, and are destroyed after it.
        internal static List<GameObject> LeaveScene()
        {
            List<GameObject> old = GameObjects().Where(g => !g.dontDestroy && !g.transform.root.gameObject.dontDestroy).ToList();
            objects.RemoveAll(old.Contains);
            return old;
        }

        internal static void UnloadScene(List<GameObject> old)
        {
            objects.AddRange(old);
            foreach (GameObject go in old.Where(g => g.transform.parent == null)) DestroyNow(go);
            toDestroy.RemoveAll(d => d.obj.destroyed);
        }
    }
}
