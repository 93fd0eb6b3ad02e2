using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The image library. gallery and galleryCap always have the same length: a caption has its image's
/// index.
/// </summary>
public class LibraryController : MonoBehaviour
{
    public static List<string> gallery = new List<string>();
    public static List<string> galleryCap = new List<string>();
    public FullScreenImageController fullScreenImageController;
    public Text caption;

    public void OpenImage(int index)
    {
        fullScreenImageController.ImageUrl = gallery[index];
        caption.text = galleryCap[index];
        fullScreenImageController.gameObject.SetActive(true);
    }
}
