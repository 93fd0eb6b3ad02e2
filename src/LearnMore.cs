/*
 * On enable, copies the recognized target's website into the button's URL, and hides the text and
 * disables the button when that website is empty.
 */
using UnityEngine;
using UnityEngine.UI;
public class LearnMore : MonoBehaviour {

    private void OnEnable()
    {
        GetComponent<WebsiteButtonController>().url = SimpleCloudHandler.jsonResponse.website;
        GetComponent<Text>().enabled = !  string.IsNullOrEmpty(SimpleCloudHandler.jsonResponse.website);
        GetComponent<Button>().interactable = ! string.IsNullOrEmpty(SimpleCloudHandler.jsonResponse.website);
    }
}
