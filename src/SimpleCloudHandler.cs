using UnityEngine;
using Vuforia;

/// <summary>
/// Sits beside the CloudRecoBehaviour. The metadata of the last recognised image is kept in the static
/// jsonResponse, which the content scripts read.
/// </summary>
public class SimpleCloudHandler : MonoBehaviour, IObjectRecoEventHandler
{
    public static JsonResponse jsonResponse;
    private CloudRecoBehaviour mCloudRecoBehaviour;

    void Start()
    {
        mCloudRecoBehaviour = GetComponent<CloudRecoBehaviour>();
        mCloudRecoBehaviour.RegisterEventHandler(this);
    }

    public void OnNewSearchResult(TargetFinder.TargetSearchResult targetSearchResult)
    {
        jsonResponse = JsonUtility.FromJson<JsonResponse>(targetSearchResult.MetaData);
        EnableOnlyTracking();
    }

    /// <summary>
    /// Cloud scanning stops while the found image stays tracked.
    /// </summary>
    public void EnableOnlyTracking()
    {
        mCloudRecoBehaviour.CloudRecoEnabled = false;
    }

    public void DisableOnlyTracking()
    {
        mCloudRecoBehaviour.CloudRecoEnabled = true;
    }
}
