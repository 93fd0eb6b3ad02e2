/*
 * Holds shared string and timing constants, including nested exception-prefix strings, plus a
 * static helper class. The helpers place content on the marker or in fullscreen, toggle mesh
 * renderers, copy response sizes into an AspectRatioController, add a scheme to URLs, and launch
 * Android activities through JNI. The placement helpers reparent the given transform and then
 * overwrite its local position, rotation and scale, so any earlier layout of that transform is
 * lost.
 */
using UnityEngine;
using UnityEngine.Networking;
using System;
using UnityEngine.UI;


public class Constants : MonoBehaviour
{
    public static string StopScanning = "DisableTracking";
    public static string Is_Recording_Controls_Enabled="IsRecordingControlsEnabled";
    public static float scanTime = 3f;

    public class Exceptions
    {
        public static string ReferenceException = "UnassignedReferenceException: ";
        public static string ComponentException = "NullComponentException: ";
        public static string NullException = "NullReferenceException: ";
    }
}

public partial class Utility : MonoBehaviour
{
    private float markerWidth;
    private float markerHeight;
    private float contentWidth;
    private float contentHeight;
    /// <summary>
    /// Parents the transform to the default trackable handler and puts it at the handler's origin,
    /// turned 180 degrees about y, at scale 0.05. With isControl, both buttons are raised to local
    /// y 0.1 while keeping their x and z.
    /// </summary>
    public static void OnMarkerState(Transform transform, bool isControl, GameObject PlayPause, GameObject MuteUnmute)
    {

        transform.SetParent(GenericSingletonClass<ApplicationManager>.Instance.DefaultEventTrackableHandler.transform);
        transform.localPosition = new Vector3(0, 0, 0);
        transform.localRotation = Quaternion.Euler(new Vector3(0, 180, 0));
        transform.localScale = new Vector3(0.05f, 0.05f, 0.05f);
        if (isControl)
        {
            PlayPause.transform.localPosition = new Vector3(PlayPause.transform.localPosition.x, 0.1f, PlayPause.transform.localPosition.z);
            MuteUnmute.transform.localPosition = new Vector3(MuteUnmute.transform.localPosition.x, 0.1f, MuteUnmute.transform.localPosition.z);
        }
        else {
        }
    }
    public static void OnFullScreenState(Transform transform, bool isControl, GameObject PlayPause, GameObject MuteUnmute)
    {
        // Does the same reparent and reset as OnMarkerState, but under the fullscreen placeholder
        // and turned 90 degrees about x.
        transform.SetParent(GenericSingletonClass<ApplicationManager>.Instance.FullscreenPlaceholder);
        transform.localPosition = new Vector3(0, 0, 0);
        transform.localRotation = Quaternion.Euler(new Vector3(90, 180, 0));
        // Portrait uses scale 80, and any other orientation, including PortraitUpsideDown, uses
        // 20. The exception is objects named Audio or Translation, which get 80 in every
        // orientation.
        if (Screen.orientation == ScreenOrientation.Portrait)
        {
            transform.localScale = new Vector3(80, 0.1f, 80);
        }
        else {
            transform.localScale = new Vector3(20, 0.1f, 20);
            if (transform.name == "Audio" || transform.name == "Translation")
            {
                transform.localScale = new Vector3(80, 0.1f, 80);
            }
        }
        if (isControl)
        {
            // In fullscreen the buttons move to local y 100, keeping their x and z.
            PlayPause.transform.localPosition = new Vector3(PlayPause.transform.localPosition.x, 100, PlayPause.transform.localPosition.z);
            MuteUnmute.transform.localPosition = new Vector3(MuteUnmute.transform.localPosition.x, 100, MuteUnmute.transform.localPosition.z);
        }
        else {
        }
    }

    /// <summary>
    /// Copies the content and marker sizes from the cloud response into the instance fields.
    /// </summary>
    private void ScaleAcoordingToAspectRatio()
    {
        contentWidth = SimpleCloudHandler.jsonResponse.location.cWidth;
        contentHeight = SimpleCloudHandler.jsonResponse.location.cheight;
        markerWidth = SimpleCloudHandler.jsonResponse.location.width;
        markerHeight = SimpleCloudHandler.jsonResponse.location.height;
    }

    /// <summary>
    /// The object must have a MeshRenderer; true turns it off and false turns it on.
    /// </summary>
    public static void DisableMeshRenderer(bool disable, GameObject gameObject)
    {
        if (disable)
        {
            gameObject.GetComponent<MeshRenderer>().enabled = false;
        }
        else
        {
            gameObject.GetComponent<MeshRenderer>().enabled = true;
        }
    }

    /// <summary>
    /// Writes the content size and a square trigger size whose two sides both equal the larger
    /// marker dimension. For example, 800x600 gives 800x800; equal sides take the height branch. A
    /// null response sets all four values to 0. The object must have an AspectRatioController.
    /// </summary>
    public static void setScaleAndPositionValues(JsonResponse response, GameObject gameObject)
    {
        if (response != null)
        {
            gameObject.GetComponent<AspectRatioController>().contentWidth = response.location.cWidth;
            gameObject.GetComponent<AspectRatioController>().contentHeight = response.location.cheight;
            if (response.location.width > response.location.height)
            {
                gameObject.GetComponent<AspectRatioController>().triggerWidth = response.location.width;
                gameObject.GetComponent<AspectRatioController>().triggerHeight = response.location.width;
            }
            else
            {
                gameObject.GetComponent<AspectRatioController>().triggerWidth = response.location.height;
                gameObject.GetComponent<AspectRatioController>().triggerHeight = response.location.height;
            }
        }
        else
        {
            gameObject.GetComponent<AspectRatioController>().contentWidth = 0;
            gameObject.GetComponent<AspectRatioController>().contentHeight = 0;
            gameObject.GetComponent<AspectRatioController>().triggerWidth = 0;
            gameObject.GetComponent<AspectRatioController>().triggerHeight = 0;
        }
    }
    //Using HTTP protocol for launching website if not exist
    public static string ValidateUrl(string url)
    {
        if (!url.StartsWith("http://") && !url.StartsWith("https://"))
        {
            url = "http://" + url;
            return url;
        }
        else
        {
            return url;
        }
    }

    /// <summary>
    /// Fetches the running Unity activity from UnityPlayer.currentActivity and calls a static Java
    /// method on the video player library's MainActivity, passing the activity, the video URL and
    /// the website. This works only where AndroidJavaClass is backed by JNI, that is, on Android.
    /// </summary>
    public static void LaunchVideo(string url, string website)
    {
        AndroidJavaClass activityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = activityClass.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaClass mainActivityClass = new AndroidJavaClass("com.strata.androidvideoplayerlibrary.MainActivity");
        mainActivityClass.CallStatic("launchVideoPlayerActivity", new object[] { currentActivity, url, website });
    }

    /// <summary>
    /// Uses the same activity lookup and calls openContactsActivity; the arguments are passed by
    /// position, so this order must match the Java signature.
    /// </summary>
    public static void LaunchContactsActivity(string phoneNumber, string email, string twitter, string linkedIn, string website, string fName, string lName, string company)
    {
        AndroidJavaClass activityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = activityClass.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaClass mainActivityClass = new AndroidJavaClass("com.strata.androidvideoplayerlibrary.MainActivity");
        mainActivityClass.CallStatic("openContactsActivity", new object[] { currentActivity, phoneNumber, email,twitter,linkedIn,website,fName,lName,company });
    }
}
