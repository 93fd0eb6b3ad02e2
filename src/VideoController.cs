/*
 * Plays the clip at ClipURL on the attached VideoPlayer each time the component is enabled, then
 * turns on what its flags ask for: the website button, the movie listing panel or the business
 * buttons. TrackablesController, reached through the ApplicationManager singleton, owns those
 * panels and the expand action. Disabling stops the player and clears VideoLoaded, so the next
 * enable loads the clip again from the start.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Video;

namespace Strata
{
    /// <summary>
    /// The video on the image. Each enable loads ClipURL into the attached player and plays it once
    /// prepared; the types that open straight in full screen then expand.
    /// </summary>
    public class VideoController : MonoBehaviour
    {
        public VideoPlayer attachedPlayer;
        public string ClipURL;
        public GameObject video;
        public GameObject FullScreenVideo;
        public GameObject WebsiteButton;
        public GameObject PlayPause, MuteUnmute, Expand;
        public bool VideoLoaded;
        public bool ShowControls;
        public bool isWebsite, isMovieListing, isBusinessListing, isAttachedVideo;

        void OnEnable()
        {
            StartCoroutine(LoadVideo());
        }

        IEnumerator LoadVideo()
        {
            attachedPlayer.url = ClipURL;
            attachedPlayer.Prepare();
            // Polls once per frame; if preparation never finishes, nothing below runs and
            // VideoLoaded stays false.
            while (!attachedPlayer.isPrepared)
            {
                yield return null;
            }
            attachedPlayer.Play();
            VideoLoaded = true;
            TrackablesController tc = GenericSingletonClass<ApplicationManager>.Instance.TrackablesEventController;
            if (isWebsite)
            {
                WebsiteButton.SetActive(true);
            }
            if (isMovieListing)
            {
                tc.movieListingController.gameObject.SetActive(true);
            }
            if (isBusinessListing)
            {
                EnableBusinessListing();
            }
            // SimpleCloudHandler.jsonResponse must already hold a recognition result here; while
            // it is still null, this line throws.
            string type = SimpleCloudHandler.jsonResponse.type;
            if (type == "video_full_screen" || type == "image_gif_fullscreen" || type == "local")
            {
                tc.videoButtonsController.ExpandVideo();
            }
        }

        void OnDisable()
        {
            attachedPlayer.Stop();
            VideoLoaded = false;
        }

        public void EnableBusinessListing()
        {
            BusinessButtons().SetActive(true);
        }

        public void DisableBusinessListing()
        {
            BusinessButtons().SetActive(false);
        }

        GameObject BusinessButtons()
        {
            TrackablesController tc = GenericSingletonClass<ApplicationManager>.Instance.TrackablesEventController;
            // EnableBusinessListing and DisableBusinessListing reach the same object only if
            // IsObserverInteractive does not change between the two calls.
            return tc.IsObserverInteractive ? tc.BusinessListing3DButtonsObserver : tc.BusinessListing3DButtons;
        }
    }
}
