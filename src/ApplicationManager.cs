using UnityEngine;

public class ApplicationManager : GenericSingletonClass<ApplicationManager>
{
    public TrackablesController TrackablesEventController;
    public GameObject BackButton;
    public DefaultTrackableEventHandler DefaultEventTrackableHandler;
    public Transform FullscreenPlaceholder;
    public SimpleCloudHandler SimpleCloudHandlerScript;

    /// <summary>
    /// Returns to scanning, also from the back button: the type's own teardown runs first, with the back
    /// button already gone; then what stays on screen after a loss is hidden, with the flags that keep
    /// it, and the answer is dropped so that a later loss of the image shows nothing.
    /// </summary>
    public void ResetContent()
    {
        TrackablesController tc = TrackablesEventController;
        BackButton.SetActive(false);
        tc.OnTrackingLost(SimpleCloudHandler.jsonResponse);
        SimpleCloudHandler.jsonResponse = null;
        tc.videoController.isWebsite = tc.videoController.isMovieListing = tc.videoController.isBusinessListing = false;
        tc.YouTubevideoController.isWebsite = tc.audioController.isWebsite = tc.translationController.isWebsite = false;
        tc.imageController.isWebsite = false;
        Utility.SetActive(false, tc.FullscreenVideo, tc.videoController.gameObject, tc.videoController.video,
            tc.youtubePlayer.gameObject, tc.youtubePlayer.Video2D, tc.youtubePlayer.Youtube2DControls,
            tc.audioController.gameObject, tc.translationController.gameObject, tc.imageController.gameObject,
            tc.imageController.Image.gameObject, tc.fullScreenImageController.gameObject, tc.ImageLibrary,
            tc.businessListingController.gameObject, tc.businessListingControllerObserver.gameObject,
            tc.movieListingController.gameObject, tc.actionBtnController.gameObject, tc.videoController.WebsiteButton,
            tc.YouTubevideoController.WebsiteButton, tc.audioController.WebsiteButton,
            tc.translationController.WebsiteButton, tc.imageController.WebsiteButton);
        tc.customButtonsController.SetShapeButtonsVisibility(false);
        tc.DisableRecordingControls();
        SimpleCloudHandlerScript.DisableOnlyTracking();
    }
}
