/*
 * Identifies a handful of iPhone models by comparing SystemInfo.deviceModel against hardware
 * identifier strings, logging the matched model name and returning the matching iPhoneModel value.
 * Some models have two identifiers that map to the same value.
 */
using UnityEngine;
/// <summary>
/// Device info.
/// </summary>
public class DeviceInfo
{

    /// <summary>
    /// Gets the iPhone.
    /// </summary>
    /// <returns>The iPhone.</returns>
    public static iPhoneModel GetiPhone()
    {
        // Checks run in order and the first match returns; each identifier string appears in only
        // one check.
        if (SystemInfo.deviceModel == "iPhone10,1" || SystemInfo.deviceModel == "iPhone10,4")
        {
            Debug.Log("Model: iPhone 8");
            return iPhoneModel.iPhone_8;
        }

        if (SystemInfo.deviceModel == "iPhone10,2" || SystemInfo.deviceModel == "iPhone10,5")
        {
            Debug.Log("Model: iPhone 8 Plus");
            return iPhoneModel.iPhone_8_Plus;
        }

        if (SystemInfo.deviceModel == "iPhone10,3" || SystemInfo.deviceModel == "iPhone10,6")
        {
            Debug.Log("Model: iPhone X");
            return iPhoneModel.iPhone_X;
        }
        if (SystemInfo.deviceModel == "iPhone11,2")
        {
            Debug.Log("Model: iPhone XS");
            return iPhoneModel.iPhone_XS;
        }
        if (SystemInfo.deviceModel == "iPhone11,4")
        {
            Debug.Log("Model: iPhone XS Max");
            return iPhoneModel.iPhone_XS_Max;
        }
        if (SystemInfo.deviceModel == "iPhone11,6")
        {
            Debug.Log("Model: iPhone XS Max China");
            return iPhoneModel.iPhone_XS_Max_China;
        }

        if (SystemInfo.deviceModel == "iPhone11,8")
        {
            Debug.Log("Model: iPhone XR");
            return iPhoneModel.iPhone_XR;
        }

        // Every other identifier, including non-iPhone devices, falls through to iPhoneUnknown, so
        // a caller testing for one model simply gets false.
        return iPhoneModel.iPhoneUnknown;
    }

}
