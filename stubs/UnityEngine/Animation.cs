// Stand-in for UnityEngine.Animator: keeps its parameters and the last state played; no playback.
// Animation events are sent by the host's part (Host.AnimationEvent).
using System.Collections.Generic;

namespace UnityEngine
{
    public class RuntimeAnimatorController : Object { public AnimationClip[] animationClips { get; set; } = new AnimationClip[0]; }
    public class AnimationClip : Object { public float length { get; set; } = 1f; }

    public struct AnimatorStateInfo
    {
        internal string state;
        public float normalizedTime { get; internal set; }
        public float length { get; internal set; }
        public float speed { get; internal set; }
        public bool IsName(string name) => state == name || state != null && state.EndsWith("." + name);
        public int shortNameHash => state?.GetHashCode() ?? 0;
    }
    public struct AnimatorClipInfo { public AnimationClip clip { get; internal set; } public float weight { get; internal set; } }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        string state;
        float stateStart;
        public float speed { get; set; } = 1f;
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public bool applyRootMotion { get; set; }
        public string CurrentState => state;
        public List<string> Triggered { get; } = new List<string>();

        public void SetTrigger(string name) { parameters[name] = true; Triggered.Add(name); }
        public void ResetTrigger(string name) => parameters[name] = false;
        public void SetBool(string name, bool value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out object v) && v is bool b && b;
        public void SetFloat(string name, float value) => parameters[name] = value;
        public float GetFloat(string name) => parameters.TryGetValue(name, out object v) && v is float f ? f : 0f;
        public void SetInteger(string name, int value) => parameters[name] = value;
        public int GetInteger(string name) => parameters.TryGetValue(name, out object v) && v is int i ? i : 0;
        public void Play(string stateName) { state = stateName; stateStart = Time.time; }
        public void Play(string stateName, int layer) => Play(stateName);
        public void Play(string stateName, int layer, float normalizedTime) => Play(stateName);
        public void Rebind() { parameters.Clear(); state = null; }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) =>
            new AnimatorStateInfo { state = state, length = 1f, speed = speed, normalizedTime = Time.time - stateStart };
        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layer) =>
            new[] { new AnimatorClipInfo { clip = new AnimationClip { name = state ?? "" }, weight = 1f } };
    }

    public class Animation : Behaviour
    {
        public bool isPlaying { get; private set; }
        public bool Play() => isPlaying = true;
        public bool Play(string name) => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
    }
    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }
    public class Canvas : Behaviour { public RenderMode renderMode { get; set; } public Camera worldCamera { get; set; } public int sortingOrder { get; set; } }
}
