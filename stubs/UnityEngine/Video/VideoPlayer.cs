// Stand-in for UnityEngine.Video.VideoPlayer (Unity engine): a plain holder; no video is decoded, so the frame
// count and rate stay 0 and Play only marks it playing.
namespace UnityEngine.Video
{
    public class VideoPlayer : Behaviour
    {
        public string url { get; set; }
        public double time { get; set; }
        public ulong frameCount { get; private set; }
        public float frameRate { get; private set; }
        public bool isPlaying { get; private set; }
        public bool isPaused { get; private set; }

        public void Play() { isPlaying = true; isPaused = false; }
        public void Pause() { isPlaying = false; isPaused = true; }
        public void Stop() { isPlaying = false; isPaused = false; time = 0; }
    }
}
