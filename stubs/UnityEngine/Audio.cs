// Stand-in for UnityEngine's audio (AudioSource, AudioClip) and UnityEngine.Audio's
// AudioMixer: they keep clip, volume, playing state and mixer parameters; nothing is heard.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        bool playing;
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public float time { get; set; }
        public bool isPlaying => playing && enabled;
        public void Play() { playing = true; time = 0; }
        public void Stop() => playing = false;
        public void Pause() => playing = false;
    }

    public class AudioLowPassFilter : Behaviour { }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> parameters = new Dictionary<string, float>();
        public bool SetFloat(string name, float value) { parameters[name] = value; return true; }
        public bool GetFloat(string name, out float value) => parameters.TryGetValue(name, out value);
    }
}
