/*
 * Opens the url field through Utility.OpenUrl when OnClick is called.
 */
using UnityEngine;

public class WebsiteButtonController : MonoBehaviour
{
    public string url;

    public void OnClick()
    {
        Utility.OpenUrl(url);
    }
}
