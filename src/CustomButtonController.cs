/*
 * Shows the custom button labelled from the cloud answer, hides it through
 * SetShapeButtonsVisibility, and opens url on click.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The custom button, labelled with the response's custom_button_meta text.
/// </summary>
public class CustomButtonController : MonoBehaviour
{
    public string url;
    public GameObject customButton;
    public Text label;

    public void changeShape()
    {
        // Throws if no response is held; ResetContent sets it to null.
        label.text = SimpleCloudHandler.jsonResponse.custom_button_meta.text;
        SetShapeButtonsVisibility(true);
    }

    public void SetShapeButtonsVisibility(bool isVisible)
    {
        customButton.SetActive(isVisible);
    }

    public void OnClick()
    {
        Utility.OpenUrl(url);
    }
}
