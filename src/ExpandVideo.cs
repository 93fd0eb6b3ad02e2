/*
 * Moves its own object to an anchor when enabled. On a mouse-down it reports tracking loss, starts
 * the regular or the YouTube fullscreen expansion depending on the content type, and hides the
 * shape buttons.
 */
using UnityEngine;

public class ExpandVideo : MonoBehaviour
{
    public VideoButtonsController videoButtonsController;
    public Transform Anchor;
    public GameObject youtubeCustomButton;
    void OnEnable()
    {
        this.gameObject.transform.position = Anchor.position;
    }

    public void OnMouseDown()
    {
        // Tracking loss is reported with the current cloud response before either expansion
        // switches players.
        GenericSingletonClass<ApplicationManager>.Instance.TrackablesEventController.OnTrackingLost(SimpleCloudHandler.jsonResponse);
        // Every type other than exactly youtube_video, including youtube_video_full_screen, takes
        // the regular video path.
        if (SimpleCloudHandler.jsonResponse.type != "youtube_video")
        {

            videoButtonsController.ExpandVideo();
        }
        else {
            videoButtonsController.ExpandYouTubeVideo();
            youtubeCustomButton.SetActive(false);
        }
        GenericSingletonClass<ApplicationManager>.Instance.TrackablesEventController.customButtonsController.SetShapeButtonsVisibility(false);
    }
}
