/*
 * Shows a status text on the message pump object of the scene's MessageBox, colouring both text
 * and background with the success or error colour from that object's UIFadeComponentData.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows messages on its messagePump object, coloured by the UIFadeComponentData there.
/// </summary>
public class MessageBox : MonoBehaviour
{
    public GameObject messagePump;

    public static void PumpMessage(string text, bool result)
    {
        // This throws when no active MessageBox is in the scene.
        GameObject pump = FindObjectOfType<MessageBox>().messagePump;
        UIFadeComponentData colors = pump.GetComponent<UIFadeComponentData>();
        pump.GetComponentInChildren<Text>().color = result ? colors.successColor : colors.errorColor;
        pump.GetComponentInChildren<Text>().text = text;
        pump.SetActive(true);
        pump.GetComponent<Image>().color = result ? colors.successColor : colors.errorColor;
    }
}
