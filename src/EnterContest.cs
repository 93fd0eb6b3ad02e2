/*
 * Contest sign-up form. On enable, a stored "Contest" preference shows an already-entered message
 * and hides the form's grandparent; otherwise the message banner moves above the form. Submit
 * checks name, phone and email, stamps the entry in UTC and passes a Contest record, along with
 * this component, to FirebaseScript.WriteNewContest.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class EnterContest : MonoBehaviour
{
    public InputField nameInputField;
    public InputField emailInputField;
    public InputField phoneInputField;
    public GameObject messagePump;

    void OnEnable()
    {

        if (PlayerPrefs.HasKey("Contest"))
        {
            // The banner moves to y -316 before the grandparent is hidden, the same spot that
            // SetPosition and Back use.
            messagePump.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, -316f);
            PumpMessage("You are already a contestant !", true);
            transform.parent.parent.gameObject.SetActive(false);
        }
        else
        {
            messagePump.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 295f);
        }
    }

    /// <summary>
    /// Clears all the stored input
    /// </summary>
    public void Clear()
    {
        nameInputField.text = string.Empty;
        emailInputField.text = string.Empty;
        phoneInputField.text = string.Empty;
    }

    /// <summary>
    /// Submits the details to firebase.
    /// </summary>
    public void Submit()
    {
        // Name and phone only need to be non-empty, so whitespace passes, while the email must
        // pass IsValidEmailFormat. Any failure shows the error banner and nothing is sent.
        if (IsNull(nameInputField.text) || IsNull(phoneInputField.text) || !IsValidEmailFormat(emailInputField.text))
        {
            PumpMessage("Please enter a valid contestant detail!", false);
            return;
        }
        // The layout is year/month/day with a 24-hour clock in UTC, independent of the device time
        // zone; in a .NET custom format the '/' becomes the current culture's date separator.
        string timeStamp = DateTime.UtcNow.ToString("yyyy/MM/dd HH:mm:ss");
        Contest newContest = new Contest(nameInputField.text, emailInputField.text, phoneInputField.text, timeStamp);
        FirebaseScript.WriteNewContest(newContest, this);
    }

    public void SetPosition()
    {
        messagePump.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, -316f);

    }
    /// <summary>
    /// result picks the success or error color from the banner's UIFadeComponentData for both the
    /// text and the background image, and the banner is activated between the two color
    /// assignments.
    /// </summary>
    public void PumpMessage(string text, bool result)
    {
        messagePump.GetComponentInChildren<Text>().color = result ? messagePump.GetComponent<UIFadeComponentData>().successColor : messagePump.GetComponent<UIFadeComponentData>().errorColor;
        messagePump.GetComponentInChildren<Text>().text = text;
        messagePump.SetActive(true);
        messagePump.GetComponent<Image>().color = result ? messagePump.GetComponent<UIFadeComponentData>().successColor : messagePump.GetComponent<UIFadeComponentData>().errorColor;
    }

    /// <summary>
    /// The banner moves to the lower position used for the already-entered message, then the form's
    /// grandparent is hidden.
    /// </summary>
    public void Back()
    {
        SetPosition();
        transform.parent.parent.gameObject.SetActive(false);
    }

    /// <summary>
    /// Splits on '@' and requires exactly two parts, a non-empty local part, and a domain that
    /// contains a dot and has no empty dot-separated label. Two '@' signs give three parts and
    /// fail, and a trailing dot in the domain leaves an empty label and fails.
    /// </summary>
    bool IsValidEmailFormat(string email)
    {
        if (email == null || email == string.Empty || email.Length == 0)
        {
            Debug.Log("Please provide a valid email address.");
            return false;
        }
        string[] emailArray = email.Split('@');

        if (emailArray.Length != 2)
        {
            Debug.Log("\"" + email + "\" is not a valid email address");
            return false;
        }

        string emailName = emailArray[0];
        string emailDomainName = emailArray[1];

        if (emailName.Length == 0 || !emailDomainName.Contains("."))
        {
            Debug.Log("\"" + email + "\" is not a valid email address");
            return false;
        }

        string[] emailDomain = emailDomainName.Split('.');

        if (emailDomain.Length < 1)
        {
            Debug.Log("\"" + email + "\" is not a valid email address");
            return false;
        }

        for (int i = 0; i < emailDomain.Length; i++)
        {
            if (emailDomain[i] == null || emailDomain[i] == string.Empty || emailDomain[i].Length == 0)
            {
                Debug.Log("\"" + email + "\" is not a valid email address");
                return false;
            }
        }

        Debug.Log("\"" + email + "\" is correct!");
        return true;

    }

    /// <summary>
    /// Returns true for null or empty text only, so whitespace-only text counts as filled.
    /// </summary>
    bool IsNull(string text)
    {
        if (text == null || text == string.Empty || text.Length == 0)
        {
            Debug.Log(text + " text is a null text.");
            return true;
        }
        return false;
    }

}

/// <summary>
/// Plain record of one submission; dateTime holds the UTC timestamp string built in Submit.
/// </summary>
public class Contest
{
    public string name;
    public string email;
    public string phone;
    public string dateTime;

    public Contest()
    {
    }

    public Contest(string name, string email, string phone, string dateTime)
    {
        this.name = name;
        this.email = email;
        this.phone = phone;
        this.dateTime = dateTime;
    }
}
