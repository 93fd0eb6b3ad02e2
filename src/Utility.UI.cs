/*
 * UI helpers on the partial Utility class. Each one applies a single active state, text or sprite
 * to every passed target in order, and OpenUrl passes the URL through ValidateUrl before opening
 * it. A null element throws; passing no targets does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class Utility 
{
    public static void SetActive(bool isActive, params GameObject[] targetObject)
    {
        foreach (GameObject item in targetObject)
        {
            item.SetActive(isActive);
        }
    }

    public static void SetText(string text, params Text[] component)
    {
        foreach (Text item in component)
        {
            item.text = text;
        }
    }

    public static void SetSprite(Sprite sprite, params Image[] component)
    {
        foreach (Image item in component)
        {
            item.sprite = sprite;
        }
    }

    public static void OpenUrl(string url)
    {
        Application.OpenURL(ValidateUrl(url));
    }

}
