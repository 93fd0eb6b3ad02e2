/*
 * While enabled, shows the first child of the top panel's first child, hides the first child of
 * its second child, and hides the bottom panel. Disabling swaps all three back, whatever their
 * earlier state.
 */
using UnityEngine;

public class UIAdjustmentController : MonoBehaviour
{
    public GameObject TopPanel;
    public GameObject BottomPanel;
    private void OnEnable()
    {
        TopPanel.transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
        TopPanel.transform.GetChild(1).GetChild(0).gameObject.SetActive(false);
        BottomPanel.SetActive(false);
    }

    private void OnDisable()
    {
        TopPanel.transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
        TopPanel.transform.GetChild(1).GetChild(0).gameObject.SetActive(true);
        BottomPanel.SetActive(true);
    }
}
