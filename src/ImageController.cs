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
            GetComponent<MeshRenderer>().material.mainTexture = www.texture;
            Image.texture = www.texture;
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
    }
}
