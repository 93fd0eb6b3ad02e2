using System.Collections;
using UnityEngine;
using UnityEngine.Video;

/// <summary>
/// Plays youtubeUrl on its VideoPlayer each time it is enabled. Resolving a YouTube page to a stream
/// needs YouTube's servers, so the URL is handed on to the player as it is.
/// </summary>
public class YoutubePlayer : MonoBehaviour
{
    public string youtubeUrl;
    public VideoPlayer videoPlayer;
    public VideoButtonsController videoButtonsController;
    public bool isFullScreen, is2DPlane, showPlayerControls;
    public bool isVideoLoaded;
    public GameObject Video2D;
    public GameObject Youtube2DControls, Youtube3DControls;

    void OnEnable()
    {
        StartCoroutine(PlayVideo());
    }

    IEnumerator PlayVideo()
    {
        videoPlayer.url = youtubeUrl;
        videoPlayer.Prepare();
        while (!videoPlayer.isPrepared)
        {
            yield return null;
        }
        videoPlayer.Play();
        isVideoLoaded = true;
        // The plane on the image shows once the clip plays; full screen keeps it hidden.
        if (is2DPlane)
        {
            Utility.DisableMeshRenderer(false, gameObject);
        }
        Strata.YoutubeVideoController controller = GetComponent<Strata.YoutubeVideoController>();
        if (controller.isWebsite)
        {
            controller.WebsiteButton.SetActive(true);
        }
        if (showPlayerControls)
        {
            Youtube3DControls.SetActive(true);
        }
        if (isFullScreen)
        {
            videoButtonsController.ExpandYouTubeVideo();
        }
    }

    void OnDisable()
    {
        videoPlayer.Stop();
        isVideoLoaded = false;
    }
}
