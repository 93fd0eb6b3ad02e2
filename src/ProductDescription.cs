/// <summary>
/// A product description file. A reflection of the product's sheet
/// </summary>
public class ProductDescription
{
    /// <summary>
    /// ProductManager.GetProductDescription fills these fields from a product CSV sheet, either by
    /// fixed row number or by finding a label row and reading the row after it.
    /// </summary>
    public string company_name;
    public string product_version;
    public string build;
    public string product_name;
    public string product_identifier;
    /// <summary>
    /// ProductManager.Apply pushes the Vuforia keys and tracking id into the scene's Vuforia, cloud
    /// recognition and analytics components.
    /// </summary>
    public string vuforia_license_key;
    public string vuforia_client_access_key;
    public string vuforia_client_secret_key;
    public string google_tracking_id;
    public string trigger_gallery_url;
    public string register_account_url;

    public override string ToString()
    {
        // Builds a multi-line summary for logs. A non-empty secret key prints as asterisks, while
        // a null or empty one prints as it is.
        return  "Company Name: " + company_name +
                    "\nVersion: " + product_version +
                    "\nBuild: " + build +
                    "\nProduct Name: " + product_name +
                    "\nApplication Identifier: " + product_identifier +
                    "\nVuforia License Key: " + vuforia_license_key +
                    "\nVuforia Client Access Key: " + vuforia_client_access_key +
                    "\nVuforia Client Secret Key: " + (string.IsNullOrEmpty(vuforia_client_secret_key) ? vuforia_client_secret_key : "********") +
                    "\nGoogle Tracking ID: " + google_tracking_id + 
                    "\nTrigger Gallery URL: " + trigger_gallery_url +
                    "\nRegister Account URL: " + register_account_url;
    }
}
