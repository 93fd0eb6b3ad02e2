/*
 * Downloads ImageUrl each time the object is enabled and gives the texture to both the mesh
 * material and the 2D RawImage. The website button is shown only after a successful load with
 * isWebsite set.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// An image on the image target; Image is its 2D form, shown after the target is lost.
/// </summary>
public class ImageController : MonoBehaviour
{
    public string ImageUrl;
    public RawImage Image;
    public GameObject WebsiteButton;
    public bool ImageLoaded;
    public bool isWebsite;

    void OnEnable()
    {
        // Every enable starts a fresh download; OnDisable clears ImageLoaded.
        StartCoroutine(LoadImage(ImageUrl));
    }

    void OnDisable()
    {
        ImageLoaded = false;
    }

    IEnumerator LoadImage(string url)
    {
        WWW www = new WWW(url);
        yield return www;
        if (www.error == null)
        {
            Texture2D texture = www.texture;
            // The previous texture is freed before the new one replaces it; the mesh held that
            // same texture.
            Destroy(Image.texture);
            GetComponent<MeshRenderer>().material.mainTexture = texture;
            Image.texture = texture;
            ImageLoaded = true;
            if (isWebsite)
            {
                WebsiteButton.SetActive(true);
            }
        }
        else
        {
            Debug.Log("error: " + www.error);
        }
        www.Dispose();
    }
}
