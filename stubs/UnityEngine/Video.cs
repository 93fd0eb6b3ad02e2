// Stand-in for the Unity engine's video player. The decoder is the engine's: the host gives each
// player its clip's size, frame count and frame rate (SetClipInfo, stand-in only); Prepare is done on
// the next frame once a url or clip is set, and the frame advances by frameRate x deltaTime while
// playing, up to the frame count.
namespace UnityEngine.Video
{
    public class VideoClip : Object { }

    public class VideoPlayer : Behaviour
    {
        int clipWidth = 1280, clipHeight = 720;
        bool preparing;
        double position;

        public string url { get; set; }
        public VideoClip clip { get; set; }
        public bool isPrepared { get; private set; }
        public bool isPlaying { get; private set; }
        public ulong frameCount { get; private set; }
        public float frameRate { get; private set; }
        public Texture texture { get; private set; }

        public void SetClipInfo(int width, int height, ulong frameCount, float frameRate)
        {
            clipWidth = width;
            clipHeight = height;
            this.frameCount = frameCount;
            this.frameRate = frameRate;
        }

        public long frame
        {
            get { return (long)position; }
            set { position = value; }
        }

        public double time
        {
            get { return frameRate == 0 ? 0 : position / frameRate; }
            set { position = value * frameRate; }
        }

        public void Prepare() { preparing = true; }
        public void Play() { preparing = isPlaying = true; }
        public void Pause() { isPlaying = false; }

        public void Stop()
        {
            isPlaying = preparing = isPrepared = false;
            texture = null;
            position = 0;
        }

        internal void Advance(float deltaTime)
        {
            if (isPrepared && isPlaying) position = System.Math.Min(position + frameRate * deltaTime, frameCount);
            if (preparing && !isPrepared && (url != null || clip != null))
            {
                isPrepared = true;
                texture = new Texture2D(clipWidth, clipHeight);
            }
        }
    }
}
