/*
 * Fills the movie listing panel with the rating and tomatometer labels and with the URLs that its
 * two website buttons open.
 */
using UnityEngine;
using UnityEngine.UI;

public class MovieListingController : MonoBehaviour
{
    public Text ratingText, tomatometerText;
    public WebsiteButtonController ticketsButton, rtButton;

    public void InitializeMovieListing(string rating, string tomatometer, string ticketsURL, string rtURL)
    {
        ratingText.text = rating;
        tomatometerText.text = tomatometer;
        ticketsButton.url = ticketsURL;
        rtButton.url = rtURL;
    }
}
