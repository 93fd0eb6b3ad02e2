using UnityEngine;

/// <summary>
/// The colours of a message: success and error.
/// </summary>
public class UIFadeComponentData : MonoBehaviour
{
    public Color successColor;
    public Color errorColor;
}
