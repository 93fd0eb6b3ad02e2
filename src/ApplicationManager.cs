using UnityEngine;

public class ApplicationManager : GenericSingletonClass<ApplicationManager>
{
    public TrackablesController TrackablesEventController;
    public GameObject BackButton;
    public DefaultTrackableEventHandler DefaultEventTrackableHandler;
    public Transform FullscreenPlaceholder;
    public SimpleCloudHandler SimpleCloudHandlerScript;

    /// <summary>
    /// Returns to scanning, also from the back button: the type's own teardown runs first, then what
    /// stays on screen after a loss is hidden and cloud scanning is switched on again.
    /// </summary>
    public void ResetContent()
    {
        TrackablesController tc = TrackablesEventController;
        tc.OnTrackingLost(SimpleCloudHandler.jsonResponse);
        Utility.SetActive(false, tc.FullscreenVideo, tc.videoController.gameObject, tc.videoController.video,
            tc.youtubePlayer.gameObject, tc.youtubePlayer.Video2D, tc.youtubePlayer.Youtube2DControls,
            tc.audioController.gameObject, tc.translationController.gameObject, tc.imageController.gameObject,
            tc.imageController.Image.gameObject, tc.fullScreenImageController.gameObject, tc.ImageLibrary,
            tc.businessListingController.gameObject, tc.businessListingControllerObserver.gameObject,
            tc.movieListingController.gameObject, tc.actionBtnController.gameObject);
        tc.customButtonsController.SetShapeButtonsVisibility(false);
        BackButton.SetActive(false);
        tc.DisableRecordingControls();
        SimpleCloudHandlerScript.DisableOnlyTracking();
    }
}
