// Stand-in for UnityEngine.Animator: keeps its parameters and the last state played; no playback.
// Animation events are sent by the host's part (Host.AnimationEvent).
using System.Collections.Generic;

namespace UnityEngine
{
    public class AnimationClip : Object { }

    public struct AnimatorStateInfo
    {
        internal string state;
        public bool IsName(string name) => state == name || state != null && state.EndsWith("." + name);
    }
    public struct AnimatorClipInfo { public AnimationClip clip { get; internal set; } }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        string state;
        public float speed { get; set; } = 1f;
        public List<string> Triggered { get; } = new List<string>();

        public void SetTrigger(string name) { parameters[name] = true; Triggered.Add(name); }
        public void SetBool(string name, bool value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out object v) && v is bool b && b;
        /// <summary>
        /// This only records the name. Unlike Unity's Animator, nothing plays, no transition runs,
        /// and triggers are never consumed.
        /// </summary>
        public void Play(string stateName) => state = stateName;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) => new AnimatorStateInfo { state = state };
        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layer) =>
            new[] { new AnimatorClipInfo { clip = new AnimationClip { name = state ?? "" } } };
    }
}
