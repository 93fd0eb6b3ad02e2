using UnityEngine;
using UnityEngine.Video;

namespace Strata
{
    /// <summary>
    /// Sits on the YouTube player's object; the YoutubePlayer there loads the clip.
    /// </summary>
    public class YoutubeVideoController : MonoBehaviour
    {
        public VideoPlayer attachedPlayer;
        public GameObject video;
        public GameObject FullScreenVideo;
        public GameObject WebsiteButton;
        public GameObject PlayPause, MuteUnmute, Expand;
        public bool ShowControls;
        public bool isWebsite;

        public bool VideoLoaded
        {
            get { return GetComponent<YoutubePlayer>().isVideoLoaded; }
        }
    }
}
