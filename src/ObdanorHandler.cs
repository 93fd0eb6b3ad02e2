/*
 * Opens the given URL after passing it through Utility.ValidateUrl.
 */
using UnityEngine;

public class ObdanorHandler : MonoBehaviour
{


    public void LogoClicked(string url)
    {

        Application.OpenURL(Utility.ValidateUrl(url));
    }


}
