// Stand-in for UnityEngine's audio (AudioSource, AudioClip, AudioListener) and UnityEngine.Audio's
// AudioMixer: they keep clip, volume, playing state and mixer parameters; nothing is heard.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object { public float length { get; set; } = 1f; }

    public class AudioSource : Behaviour
    {
        bool playing;
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float time { get; set; }
        public float spatialBlend { get; set; }
        public Audio.AudioMixerGroup outputAudioMixerGroup { get; set; }
        public bool isPlaying => playing && enabled;
        public List<AudioClip> OneShots { get; } = new List<AudioClip>();
        public void Play() { playing = true; time = 0; }
        public void PlayDelayed(float delay) => Play();
        public void Stop() => playing = false;
        public void Pause() => playing = false;
        public void UnPause() => playing = true;
        public void PlayOneShot(AudioClip c) => OneShots.Add(c);
        public void PlayOneShot(AudioClip c, float volumeScale) => OneShots.Add(c);
        public static void PlayClipAtPoint(AudioClip c, Vector3 position) { }
    }

    public class AudioLowPassFilter : Behaviour { public float cutoffFrequency { get; set; } = 5000f; }
    public class AudioListener : Behaviour { public static float volume { get; set; } = 1f; public static bool pause { get; set; } }
}

namespace UnityEngine.Audio
{
    public class AudioMixerGroup : Object { public AudioMixer audioMixer { get; set; } }

    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> parameters = new Dictionary<string, float>();
        public bool SetFloat(string name, float value) { parameters[name] = value; return true; }
        public bool GetFloat(string name, out float value) => parameters.TryGetValue(name, out value);
        public bool ClearFloat(string name) => parameters.Remove(name);
    }
}
