/*
 * Shows a downloaded image full screen inside a scroll view. Enabling hides the RawImage, records
 * whether the device is an iPhone X, shows the loader and downloads ImageUrl. A successful
 * download swaps in the texture, hides the settings and scan buttons, and shows either the top
 * panel's website button or the app's back button. Disabling undoes this and returns the scroll
 * view to its start.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.iOS;
using System.Collections;

public class FullScreenImageController : MonoBehaviour
{ 

    public GameObject Loader;
    public bool ImageLoaded;
    public string ImageUrl;
    public AspectRatioFitter fitter;
    public GameObject SettingsButton, ScanButton;
    public GameObject TopPannel;
    public bool isWebsite;
    Transform websiteButton;
    public GameObject fullScreenImage;
    private bool deviceIsIphoneX;

    /// <summary>
    /// This method enables or disables the rawimage component of the object
    /// </summary>
    /// <param name="isDisable">If set to true alpha value of image will be 0 else 1.</param>
    void DisableAlpha(bool isDisable)
    {
        // Only the alpha changes, so the RawImage stays enabled and keeps its texture.
        Color color = GetComponentInChildren<RawImage>().color;

        if (isDisable)
        {
            color.a = 0;
        }
        else
        {
            color.a = 1;
        }
        GetComponentInChildren<RawImage>().color = color;
    }


    void OnEnable()
    {
        DisableAlpha(true);
        // Stored here because OnDisable uses it to move the website button back.
        deviceIsIphoneX = DeviceInfo.GetiPhone() == iPhoneModel.iPhone_X;
        Loader.SetActive(true);
        StartCoroutine(LoadImage(ImageUrl));
    }

    private void Update()
    {
        // With two or more touches the scroll content is clamped to its bounds; with fewer it may
        // move past them.
        if (Input.touchCount >= 2)
        {
            GetComponentInChildren<ScrollRect>().movementType = ScrollRect.MovementType.Clamped;
        }
        else
            GetComponentInChildren<ScrollRect>().movementType = ScrollRect.MovementType.Unrestricted;
    }
    IEnumerator LoadImage(string url)
    {
        WWW www = new WWW(url);
        yield return www;
        if (www.error == null)
        {
            SettingsButton.SetActive(false);
            ScanButton.SetActive(false);
            DisableAlpha(false);
            GetComponentInChildren<Image>().enabled = true;
            Texture2D texture = www.texture;
            // Aspect ratio is width over height; a 1200×800 image gives 1.5, and the float cast
            // keeps integer division from rounding it to 1.
            fitter.aspectRatio = ((float)texture.width / texture.height);
            // The previous texture is destroyed before the new one is assigned, so repeated loads
            // don't keep old textures alive.
            Destroy(GetComponentInChildren<RawImage>().texture);
            GetComponentInChildren<RawImage>().texture = texture;
            Loader.SetActive(false);
            ImageLoaded = true;
            if (isWebsite)
            {
                TopPannel.SetActive(true);
                // The website button is the first child of the panel's second child, the same
                // child that OnDisable hides.
                websiteButton = TopPannel.transform.GetChild(1).GetChild(0);
                websiteButton.gameObject.SetActive(true);
            }
            else
            {
                GenericSingletonClass<ApplicationManager>.Instance.BackButton.SetActive(true);
            }
        }
        else
        {
            // On failure only the error is logged: the loader stays visible, the image stays
            // transparent and ImageLoaded stays false.
            Debug.Log("error: " + www.error);
        }
        www.Dispose();
    }

    void OnDisable()
    {
        ImageLoaded = false;
        GetComponentInChildren<Image>().enabled = false;
        if (Loader)
        {
            Loader.SetActive(false);
        }
        if (TopPannel)
        {
            TopPannel.SetActive(false);
            TopPannel.transform.GetChild(1).GetChild(0).gameObject.SetActive(false);
        }
        // isWebsite is cleared on every disable, so it must be set again before each enable that
        // should show the website button.
        isWebsite = false;
        if (deviceIsIphoneX && websiteButton)
        {
            websiteButton.localPosition = new Vector3(-90, 0, 0);
        }
        fullScreenImage.transform.localScale = Vector3.one;
        // Normalized (0,1) is the top-left of the content.
        GetComponentInChildren<ScrollRect>().normalizedPosition = new Vector2(0, 1);
        GetComponentInChildren<ScrollRect>().horizontalNormalizedPosition = 0;
        GetComponentInChildren<ScrollRect>().verticalNormalizedPosition = 1;

    }

    string LineBreak(string firstLine, string secondLine)
    {
        firstLine = firstLine + "\n" + secondLine;
        return firstLine;
    }
}
