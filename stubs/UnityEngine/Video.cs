// Stand-in for UnityEngine.Video: a VideoPlayer keeping clip and playing state; the host's part ends a clip
// by calling Finish(), which raises loopPointReached as the engine does at a clip's end.
namespace UnityEngine.Video
{
    public class VideoClip : Object { public double length { get; set; } = 1; }
    public enum VideoRenderMode { CameraFarPlane, CameraNearPlane, RenderTexture, MaterialOverride, APIOnly }

    public class VideoPlayer : Behaviour
    {
        public delegate void EventHandler(VideoPlayer source);
        public event EventHandler loopPointReached;
        public event EventHandler prepareCompleted;
        public VideoClip clip { get; set; }
        public string url { get; set; }
        public bool isLooping { get; set; }
        public bool playOnAwake { get; set; } = true;
        public bool isPlaying { get; private set; }
        public bool isPrepared { get; private set; }
        public double time { get; set; }
        public float playbackSpeed { get; set; } = 1f;
        public RenderTexture targetTexture { get; set; }
        public VideoRenderMode renderMode { get; set; }
        public void Play() { isPlaying = true; isPrepared = true; }
        public void Pause() => isPlaying = false;
        public void Stop() { isPlaying = false; time = 0; }
        public void Prepare() { isPrepared = true; prepareCompleted?.Invoke(this); }
        public void Finish() { if (!isLooping) isPlaying = false; loopPointReached?.Invoke(this); }
    }
}

namespace UnityEngine.Playables
{
    public enum PlayState { Paused, Playing }
    public class PlayableDirector : Behaviour
    {
        public PlayState state { get; private set; }
        public double time { get; set; }
        public double duration { get; set; } = 1;
        public void Play() => state = PlayState.Playing;
        public void Stop() { state = PlayState.Paused; time = 0; }
        public void Pause() => state = PlayState.Paused;
    }
}

namespace UnityEngine.Rendering
{
    public class VolumeProfile : Object { }
    public class Volume : Behaviour { public float weight { get; set; } = 1f; public VolumeProfile profile { get; set; } }
}

namespace UnityEngine.Rendering.VirtualTexturing { }

namespace UnityEngine.Rendering.Universal
{
    public class Light2D : Behaviour
    {
        public float intensity { get; set; } = 1f;
        public Color color { get; set; } = Color.white;
        public float pointLightOuterRadius { get; set; } = 1f;
        public float pointLightInnerRadius { get; set; }
    }
}
namespace UnityEngine.Rendering.VirtualTexturing { internal static class Marker { } }
