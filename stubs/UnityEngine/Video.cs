// Stand-in for UnityEngine.Video: a VideoPlayer keeping clip and playing state; the host's part ends a clip
// (Host.EndClip), which raises loopPointReached. Also the post-processing Volume (UnityEngine.Rendering), and
// the namespaces the scripts name in their usings (Playables, Rendering.Universal, Rendering.VirtualTexturing).
namespace UnityEngine.Video
{
    public class VideoClip : Object { }

    public class VideoPlayer : Behaviour
    {
        public delegate void EventHandler(VideoPlayer source);
        public event EventHandler loopPointReached;
        internal void End() { isPlaying = false; loopPointReached?.Invoke(this); }
        public VideoClip clip { get; set; }
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Pause() => isPlaying = false;
        public void Stop() { isPlaying = false; }
    }
}

namespace UnityEngine.Playables { internal static class Marker { } }

namespace UnityEngine.Rendering
{
    public class Volume : Behaviour { }
}

namespace UnityEngine.Rendering.Universal { internal static class Marker { } }

namespace UnityEngine.Rendering.VirtualTexturing { internal static class Marker { } }
