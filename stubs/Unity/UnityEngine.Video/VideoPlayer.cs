// Stand-in of the Unity engine's VideoPlayer (UnityEngine.Video): it keeps its clip or url, its time and
// whether it plays, and raises loopPointReached when the test says the clip ended; nothing is shown.
namespace UnityEngine.Video
{
    public class VideoClip : Object { public double length = 1d; }

    public class VideoPlayer : Behaviour
    {
        public delegate void EventHandler(VideoPlayer source);
        public event EventHandler loopPointReached;

        public VideoClip clip;
        public string url = "";
        public bool isLooping;
        public bool playOnAwake = true;
        public double time;
        public bool isPlaying { get; private set; }
        public bool isPaused { get; private set; }

        public void Play() { isPlaying = true; isPaused = false; }
        public void Pause() { isPlaying = false; isPaused = true; }
        public void Stop() { isPlaying = false; isPaused = false; time = 0d; }

        /// <summary>The clip reached its end (called by the test, as the playing clip would).</summary>
        public void ReachLoopPoint()
        {
            if (!isLooping) isPlaying = false;
            loopPointReached?.Invoke(this);
        }
    }
}
