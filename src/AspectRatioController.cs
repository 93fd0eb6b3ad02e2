using UnityEngine;

/// <summary>
/// Scales the content to its rectangle on the image, whose longer side is 1 unit, or in the 2D form
/// keeps the content's own aspect. Zero sizes leave the scale alone.
/// </summary>
public class AspectRatioController : MonoBehaviour
{
    public float contentWidth;
    public float contentHeight;
    public float triggerWidth;
    public float triggerHeight;

    public void setScale(bool is2D)
    {
        if (contentWidth == 0 || contentHeight == 0)
        {
            return;
        }
        if (is2D)
        {
            transform.localScale = new Vector3(1, transform.localScale.y, contentHeight / contentWidth);
        }
        else if (triggerWidth != 0 && triggerHeight != 0)
        {
            transform.localScale = new Vector3(contentWidth / triggerWidth, transform.localScale.y, contentHeight / triggerHeight);
        }
    }
}
