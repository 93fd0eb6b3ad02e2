using UnityEngine;
using Vuforia;

/// <summary>
/// Sits on the image target and hands found and lost on to the TrackablesController with the cloud's
/// last answer.
/// </summary>
public class DefaultTrackableEventHandler : MonoBehaviour, ITrackableEventHandler
{
    protected TrackableBehaviour mTrackableBehaviour;

    void Start()
    {
        mTrackableBehaviour = GetComponent<TrackableBehaviour>();
        mTrackableBehaviour.RegisterTrackableEventHandler(this);
    }

    public void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus)
    {
        if (newStatus == TrackableBehaviour.Status.TRACKED)
        {
            LightController._deviceTracked = true;
            ApplicationManager.Instance.TrackablesEventController.OnTrackingFound(SimpleCloudHandler.jsonResponse);
        }
        else if (previousStatus == TrackableBehaviour.Status.TRACKED)
        {
            LightController._deviceTracked = false;
            ApplicationManager.Instance.TrackablesEventController.OnTrackingLost(SimpleCloudHandler.jsonResponse);
        }
    }
}
