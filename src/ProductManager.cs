using System.Collections.Generic;
using UnityEngine;
using Vuforia;

/// <summary>
/// This component helps in administrating different projects
/// Please add this component with a gameobject containing a component that is already part of all of the project's scenes
/// </summary>
public class ProductManager : MonoBehaviour
{

    [Tooltip("Check if vuforia's error initialization screen refers to this app.")]
    public bool forceThrowVuforiaLicenseError = false;

    [Tooltip("Writes the resulted logs to the debug console.")]
    public bool ouputLogs = false;

    public Plateform plateform;

    TextAsset textAsset = null;

    string[] rows = null;

    [Tooltip("Is the excel sheet being maintained using the default structured format?")]
    public bool isStructured = true;

    public BuildStage buildStage = BuildStage.Production;

    /// <summary>
    /// This method returns all csv files that are part of the project
    /// </summary>
    /// <returns>the names of all product sheets</returns>
    public string[] GetProjectNames()
    {
        // Lists only the files directly in the Resources folder on disk, not subfolders. Returns
        // null when the folder holds no files, and an empty array when it holds files but no .csv.
        string[] fileEntries = System.IO.Directory.GetFiles(Application.dataPath + "/Resources");

        List<string> productNames = new List<string>();

        if (fileEntries.Length > 0)
        {
            for (int i = 0; i < fileEntries.Length; i++)
            {
                // The extension is lowercased, so ".CSV" also counts as a sheet.
                string ext = System.IO.Path.GetExtension(fileEntries[i]).ToLower();
                string fileName = System.IO.Path.GetFileNameWithoutExtension(fileEntries[i]);

                if (ext == ".csv")
                {
                    productNames.Add(fileName);
                }
            }

            return productNames.ToArray();
        }

        Debug.LogError("No project sheet exists in the resources, please add your project sheet.");

        return null;
    }

    /// <summary>
    /// Tranlates and returns the Product Sheet content into a structured product description. Please follow the same order given in the sheet, in the Product Description.
    /// </summary>
    /// <param name="productName"></param>
    /// <returns></returns>
    public ProductDescription GetProductDescription(string productName)
    {
        // The sheet is loaded by name from Resources and split into lines. A trailing "\r" from
        // Windows line endings is removed later, in GetValueAt.
        textAsset = Resources.Load<TextAsset>(productName);
        rows = textAsset.text.Split('\n');
        ProductDescription description = new ProductDescription();

        // Structured sheets are read at fixed 1-based row numbers. Other sheets are searched by
        // label, and the value comes from the same row as the label.
        description.product_name = isStructured ? GetValueAt(2) : GetValue("application name");
        // In a structured sheet, rows 5 and 6 hold the two identifiers, and the platform field
        // picks between them.
        description.product_identifier = isStructured ? (plateform == Plateform.Android ? GetValueAt(5) : GetValueAt(6)) : GetValue(plateform == Plateform.Android ? "android identifier" : "ios identifier");
        if (isStructured)
        {
            description.vuforia_license_key = GetValueAt(9);
            description.vuforia_client_access_key = GetValueAt(12);
            description.vuforia_client_secret_key = GetValueAt(13);
            description.google_tracking_id = GetValueAt(16);
            description.trigger_gallery_url = GetValueAt(19);
            description.register_account_url = GetValueAt(20);
        }
        else
        {
            description.vuforia_license_key = GetValue("license key");
            description.vuforia_client_access_key = GetValue("access key");
            description.vuforia_client_secret_key = GetValue("secret key");
            description.google_tracking_id = GetValue("tracking id");
            description.trigger_gallery_url = GetValue("gallery");
            description.register_account_url = GetValue("register");
        }

        return description;
    }

    /// <summary>
    /// This method applies the product description onto the current project. This will substitute any missing value with the original project value.
    /// IOS and Android builds should be available under the same product name.
    /// </summary>
    /// <param name="desc"></param>
    public void Apply(ProductDescription desc)
    {
        VuforiaConfiguration vuforiaConfiguration = Resources.Load<VuforiaConfiguration>("VuforiaConfiguration");
        // With the force flag set, a "0" is appended so the key is invalid and Vuforia shows its
        // license error screen. Both the configuration asset and the running instance get the key.
        vuforiaConfiguration.Vuforia.LicenseKey = desc.vuforia_license_key + (forceThrowVuforiaLicenseError ? "0" : string.Empty);
        VuforiaConfiguration.Instance.Vuforia.LicenseKey = desc.vuforia_license_key + (forceThrowVuforiaLicenseError ? "0" : string.Empty);

        // Each of these components is optional. Only those found in the loaded scene are
        // configured.
        if (FindObjectOfType<CloudRecoBehaviour>())
        {
            FindObjectOfType<CloudRecoBehaviour>().AccessKey = desc.vuforia_client_access_key;
            FindObjectOfType<CloudRecoBehaviour>().SecretKey = desc.vuforia_client_secret_key;
        }

        if (FindObjectOfType<GoogleAnalyticsV4>())
        {
            FindObjectOfType<GoogleAnalyticsV4>().androidTrackingCode = desc.google_tracking_id;
            FindObjectOfType<GoogleAnalyticsV4>().IOSTrackingCode = desc.google_tracking_id;
            FindObjectOfType<GoogleAnalyticsV4>().otherTrackingCode = desc.google_tracking_id;
            FindObjectOfType<GoogleAnalyticsV4>().productName = desc.product_name;
            FindObjectOfType<GoogleAnalyticsV4>().bundleIdentifier = desc.product_identifier;
            FindObjectOfType<GoogleAnalyticsV4>().bundleVersion = desc.product_version;
            // These analytics settings are fixed here and are not read from the sheet.
            FindObjectOfType<GoogleAnalyticsV4>().dispatchPeriod = 5;
            FindObjectOfType<GoogleAnalyticsV4>().sampleFrequency = 100;
            FindObjectOfType<GoogleAnalyticsV4>().sessionTimeout = 1800;
        }

        if (FindObjectOfType<TutorialController>())
        {
            FindObjectOfType<TutorialController>().LibraryURL = desc.trigger_gallery_url;
            FindObjectOfType<TutorialController>().CreateURL = desc.register_account_url;
        }

        if (ouputLogs)
        {
            Debug.Log("Project prepared successfully for most of the requirements.");
            Debug.Log(desc.ToString());
        }
    }

    /// <summary>
    /// Returns the value of the corresponding key
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    string GetValue(string key)
    {
        // The first row whose lowercased text contains the label wins, so a label that also
        // appears inside an earlier row matches that row. Returns null when no row matches.
        for (int i = 0; i < rows.Length; i++)
        {
            string row = rows[i].ToLower();

            if (row.Contains(key.ToLower()))
            {
                string val = GetValueAt(i + 1);

                // Values whose key mentions "secret" are masked in the log.
                if (ouputLogs) Debug.Log("[Key: " + key + " | Value: " + (key.ToLower().Contains("secret") ? "********" : val) + " ]");

                return val;
            }
        }

        if (ouputLogs) Debug.LogError("Key: " + key + " could not be found.");

        return null;
    }

    /// <summary>
    /// Returns the value at the specified row
    /// </summary>
    /// <param name="row"></param>
    /// <returns></returns>
    string GetValueAt(int row)
    {
        // Rows are 1-based, so GetValueAt(9) reads rows[8]. Column 1 is the Production value and
        // column 2 is used for every other stage; for example, "License Key,abc,def\r" gives "abc"
        // in Production and "def" otherwise. Values must not contain commas, because the line is
        // split on every comma.
        return rows[row - 1].Split(',')[buildStage == BuildStage.Production ? 1 : 2].Replace("\r", string.Empty).Replace("\n", string.Empty);
    }
}
