// Engine stand-in (not the engine itself): a video player that plays a blank clip for its length
// of game time. UnityEngine.U2D only has to exist for the scripts that name it.
namespace UnityEngine.Video
{
    // A blank placeholder clip: only its length.
    public class VideoClip : Object
    {
        public VideoClip(double length) => this.length = length;

        public double length { get; }
    }

    public class VideoPlayer : Behaviour
    {
        public delegate void EventHandler(VideoPlayer source);

        double played;

        public event EventHandler loopPointReached;

        public VideoClip clip { get; set; }
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            played = 0;
        }

        internal void Advance(float dt)
        {
            if (!isPlaying || clip == null) return;
            played += dt;
            if (played < clip.length) return;
            isPlaying = false;
            loopPointReached?.Invoke(this);
        }
    }
}

namespace UnityEngine.U2D
{
    internal static class Placeholder { }
}
