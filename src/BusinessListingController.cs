using UnityEngine;

/// <summary>
/// A business card. Saving the contact hands the card to the native contacts screen, with the
/// business address as its website.
/// </summary>
public class BusinessListingController : MonoBehaviour
{
    public string businessAddress, emalAddress, phoneNumber, linkedInLink, twitter, fname, lname, company;

    public void InitializeBusinessListing(string businessAddress, string emalAddress, string phoneNumber, string linkedInLink, string twitter, string fname, string lname, string company)
    {
        this.businessAddress = businessAddress;
        this.emalAddress = emalAddress;
        this.phoneNumber = phoneNumber;
        this.linkedInLink = linkedInLink;
        this.twitter = twitter;
        this.fname = fname;
        this.lname = lname;
        this.company = company;
    }

    public void SaveContact()
    {
        Utility.LaunchContactsActivity(phoneNumber, emalAddress, twitter, linkedInLink, businessAddress, fname, lname, company);
    }
}
