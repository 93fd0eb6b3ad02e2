/*
 * Points the buy and learn buttons' WebsiteButtonController at the given URLs; a button without
 * one throws.
 */
using UnityEngine;

public class ActionButtonsController : MonoBehaviour
{
    public GameObject buyButton;
    public GameObject learnButton;

    public void InitializeBuyButton(string url)
    {
        buyButton.GetComponent<WebsiteButtonController>().url = url;
    }

    public void InitializeLearnButton(string url)
    {
        learnButton.GetComponent<WebsiteButtonController>().url = url;
    }
}
