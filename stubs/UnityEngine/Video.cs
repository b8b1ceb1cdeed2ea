// Stand-in for UnityEngine.Video: a VideoPlayer keeping clip and playing state.
namespace UnityEngine.Video
{
    public class VideoClip : Object { }

    public class VideoPlayer : Behaviour
    {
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
