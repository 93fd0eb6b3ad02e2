using System;
using System.Collections.Generic;

/// <summary>
/// The metadata of a recognised image. As with JsonUtility, a nested object missing from the metadata
/// is an empty object, not null.
/// </summary>
[Serializable]
public class JsonResponse
{
    public string type;
    public string arContentUrl;
    public string video;
    public string website;
    public string url;
    public string action;
    public string model;
    public string audio;
    public string english, spanish, french, japanese, portuguese;
    public string businessAddress, emalAddress, phoneNumber, linkedInLink, twitter, fname, lname, company;
    public string rating, tomatometer, ticketsURL, rtURL;
    public Location location = new Location();
    public List<GalleryItem> gallery = new List<GalleryItem>();
    public CustomButtonMeta custom_button_meta = new CustomButtonMeta();

    /// <summary>
    /// The content rectangle (x, y, cWidth, cheight) on the image (width, height), in pixels.
    /// </summary>
    [Serializable]
    public class Location
    {
        public float x, y, width, height, cWidth, cheight;
    }

    [Serializable]
    public class GalleryItem
    {
        public string imageUrl;
        public string imageCaption;
        public int order;
    }

    [Serializable]
    public class CustomButtonMeta
    {
        public string text;
    }
}
