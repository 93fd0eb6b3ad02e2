// Stand-in for the Google Analytics v4 Unity plug-in: holds its settings and sends nothing.
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
    public string androidTrackingCode;
    public string IOSTrackingCode;
    public string otherTrackingCode;
    public string productName;
    public string bundleIdentifier;
    public string bundleVersion;
    public int dispatchPeriod;
    public int sampleFrequency;
    public int sessionTimeout;
}
