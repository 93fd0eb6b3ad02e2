using UnityEngine;

public class RecordingController : MonoBehaviour
{
    /// <summary>
    /// Set while the recordings gallery is open; LightController keeps lights and sound off then.
    /// </summary>
    public static bool _openGallerybool;
}
