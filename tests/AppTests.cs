/*
 * Tests for the contest form, developer cache clearing, product sheets and QR scanning, run
 * against the scene that SceneTest builds. Each test drives public members of that scene and then
 * checks the results: the database's raw JSON, PlayerPrefs, the message pump's text and colour,
 * which objects are active, and the captured log output. The contest tests first reset the
 * database and wait for the manager to be ready. The sheet tests write their CSV files into a new
 * Resources folder and point Application.dataPath at it before any sheet is read.
 */
using System;
using System.IO;
using System.Linq;
using Firebase.Database;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Vuforia;
using Xunit;
using ZXing;

public class AppTests : SceneTest
{
    /// <summary>
    /// Reads back whatever the contest form wrote under the "contests" node of the default database
    /// root, as raw JSON, or null when nothing was written.
    /// </summary>
    DatabaseReference Contests { get { return FirebaseDatabase.DefaultInstance.RootReference.Child("contests"); } }
    /// <summary>
    /// Reads the first Text under the message pump, which holds the message shown to the user.
    /// </summary>
    string Message { get { return scene.messagePump.GetComponentInChildren<Text>().text; } }

    void Fill(string name, string email, string phone)
    {
        scene.contest.nameInputField.text = name;
        scene.contest.emailInputField.text = email;
        scene.contest.phoneInputField.text = phone;
    }

    // Enter the contest.
    [Fact]
    public void ContestEntryIsStoredOnce()
    {
        // Empties the database so the entry written below is the only contest node the assertions
        // can see.
        FirebaseDatabase.DefaultInstance.RootReference.SetRawJsonValueAsync("{}");
        Until(() => scene.firebase.IsReady);
        scene.contestPanel.SetActive(true);
        Fill("Ada", "ada@example.org", "555");
        scene.contest.Submit();
        string json = Contests.HostGetRawJsonValue();
        // The stored JSON must keep the order name, email, phone. The date must look like
        // 2024/01/31 09:05:07: four digits for the year and two for every other part.
        Assert.Contains("\"name\":\"Ada\",\"email\":\"ada@example.org\",\"phone\":\"555\"", json);
        Assert.Matches("\"dateTime\":\"\\d{4}/\\d\\d/\\d\\d \\d\\d:\\d\\d:\\d\\d\"", json);
        // A stored entry leaves the "Contest" key in PlayerPrefs, clears the name field and turns
        // the message background green.
        Assert.True(PlayerPrefs.HasKey("Contest"));
        Assert.Equal("", scene.contest.nameInputField.text);
        Assert.Equal(new Color(0, 1, 0), scene.messagePump.GetComponent<Image>().color);
        // Closing and reopening the panel after an entry shuts it again at once and shows the
        // already-a-contestant message; this depends on the "Contest" key set above.
        scene.contestPanel.SetActive(false);
        scene.contestPanel.SetActive(true);
        Assert.False(scene.contestPanel.activeSelf);
        Assert.Equal("You are already a contestant !", Message);
    }

    [Fact]
    public void InvalidDetailsOrNoDatabaseStoreNothing()
    {
        FirebaseDatabase.DefaultInstance.RootReference.SetRawJsonValueAsync("{}");
        Until(() => scene.firebase.IsReady);
        Assert.Same(scene.firebase, FirebaseManager.Instance);
        scene.contestPanel.SetActive(true);
        // Six entries that must each be refused with a red message: an email with no dot, a
        // doubled @, two dots in a row, an empty email, an empty name and an empty phone.
        foreach (string[] entry in new[] { new[] { "Ada", "a@b", "5" }, new[] { "Ada", "a@@b.c", "5" }, new[] { "Ada", "a@b..c", "5" }, new[] { "Ada", "", "5" }, new[] { "", "a@b.c", "5" }, new[] { "Ada", "a@b.c", "" } })
        {
            Fill(entry[0], entry[1], entry[2]);
            scene.contest.Submit();
            Assert.Equal("Please enter a valid contestant detail!", Message);
            Assert.Equal(new Color(1, 0, 0), scene.messagePump.GetComponent<Image>().color);
        }
        // With the database not ready, even valid details write nothing and set no PlayerPrefs
        // key, and the fields keep what was typed.
        scene.firebase.IsReady = false;
        Fill("Ada", "a@b.c", "5");
        scene.contest.Submit();
        Assert.Null(Contests.HostGetRawJsonValue());
        Assert.False(PlayerPrefs.HasKey("Contest"));
        Assert.Equal("a@b.c", scene.contest.emailInputField.text);
        scene.contest.Back();
        Assert.False(scene.contestPanel.activeSelf);
    }

    // Developer, clear cache.
    [Fact]
    public void ClearCacheOpensTheContestFormAgain()
    {
        // After the "Contest" key is set, ClearCache must let the panel open again, so it has to
        // remove that key or stop it from blocking the panel.
        PlayerPrefs.SetInt("Contest", 1);
        scene.developer.ClearCache();
        scene.contestPanel.SetActive(true);
        Assert.True(scene.contestPanel.activeSelf);
    }

    string Sheets(params string[] files)
    {
        // A new GUID folder for each call keeps one test's sheets hidden from the next. The
        // arguments are name and content pairs; a trailing name with no content is skipped by the
        // i + 1 test. Sheets() with no arguments leaves Resources empty.
        string assets = Path.Combine(Path.GetTempPath(), "ar-sheets-" + Guid.NewGuid().ToString("N"), "Assets");
        Directory.CreateDirectory(Path.Combine(assets, "Resources"));
        for (int i = 0; i + 1 < files.Length; i += 2) File.WriteAllText(Path.Combine(assets, "Resources", files[i]), files[i + 1]);
        return Application.dataPath = assets;
    }

    static string Structured()
    {
        // Twenty CRLF-separated rows of the form "row i,pi,di". The tests read column 2 as the
        // production value and column 3 as the development value, and the row number picks the
        // field, for example row 2 for the product name and row 9 for the licence key.
        return string.Join("\r\n", Enumerable.Range(1, 20).Select(i => "row " + i + ",p" + i + ",d" + i));
    }

    // Product sheets.
    [Fact]
    public void ProductSheetIsReadAndApplied()
    {
        // "Old.CSV" is listed and notes.txt is not, so the extension match ignores case; names
        // come back without their extension.
        Sheets("Shop.csv", Structured(), "Old.CSV", "", "notes.txt", "");
        Assert.Equal(new[] { "Old", "Shop" }, scene.products.GetProjectNames().OrderBy(n => n));
        ProductDescription d = scene.products.GetProductDescription("Shop");
        Assert.Equal("p2", d.product_name);
        Assert.Equal("p5", d.product_identifier);
        scene.products.ouputLogs = true;
        scene.products.Apply(d);
        Assert.Equal("p9", VuforiaConfiguration.Instance.Vuforia.LicenseKey);
        Assert.Equal("p12", scene.cloud.AccessKey);
        Assert.Equal("p13", scene.cloud.SecretKey);
        GoogleAnalyticsV4 ga = UnityEngine.Object.FindObjectOfType<GoogleAnalyticsV4>();
        // One tracking id, row 16, fills both the Android and iOS codes. Dispatch period 5, sample
        // frequency 100 and session timeout 1800 are expected as fixed values, not sheet values.
        Assert.Equal(new object[] { "p16", "p16", "p2", "p5", 5, 100, 1800 }, new object[] { ga.androidTrackingCode, ga.IOSTrackingCode, ga.productName, ga.bundleIdentifier, ga.dispatchPeriod, ga.sampleFrequency, ga.sessionTimeout });
        TutorialController tutorial = UnityEngine.Object.FindObjectOfType<TutorialController>();
        Assert.Equal("p19", tutorial.LibraryURL);
        Assert.Equal("p20", tutorial.CreateURL);
        // With ouputLogs on, the secret key is logged as eight asterisks, not its value.
        Assert.Contains("Vuforia Client Secret Key: ********", output.ToString());
    }

    [Fact]
    public void SheetsAreReadByStagePlatformAndLabel()
    {
        // Labels.csv is keyed by label rather than row number. Each line holds a label, then its
        // production value, then its development value, separated by plain \n.
        Sheets("Shop.csv", Structured(), "Labels.csv", "Application Name,App,AppDev\nAndroid Identifier,com.a,com.a.dev\niOS Identifier,com.i,com.i.dev\nSecret Key,s3,s4\nLicense Key,lk,lk2");
        ProductManager pm = scene.products;
        pm.buildStage = BuildStage.Development;
        pm.plateform = Plateform.iOS;
        ProductDescription d = pm.GetProductDescription("Shop");
        // Development on iOS reads column 3 and row 6 for the identifier, where the default
        // Android production case above read row 5.
        Assert.Equal(new[] { "d6", "d9", "d20" }, new[] { d.product_identifier, d.vuforia_license_key, d.register_account_url });
        pm.buildStage = BuildStage.Production;
        pm.isStructured = false;
        pm.ouputLogs = true;
        Assert.Equal("com.i", pm.GetProductDescription("Labels").product_identifier);
        pm.plateform = Plateform.Android;
        d = pm.GetProductDescription("Labels");
        // No "Tracking Id" line gives null and a "could not be found" log line instead of an
        // exception.
        Assert.Equal(new[] { "com.a", "App", "s3", null }, new[] { d.product_identifier, d.product_name, d.vuforia_client_secret_key, d.google_tracking_id });
        Assert.Contains("[Key: secret key | Value: ******** ]", output.ToString());
        Assert.Contains("Key: tracking id could not be found.", output.ToString());

        // With the analytics and tutorial objects destroyed, Apply must still complete without
        // them.
        UnityEngine.Object.Destroy(UnityEngine.Object.FindObjectOfType<GoogleAnalyticsV4>());
        UnityEngine.Object.Destroy(UnityEngine.Object.FindObjectOfType<TutorialController>());
        // With the forced licence error, the key ends as "lk0" rather than the sheet's "lk", and
        // the secret key is still applied, so the error does not stop the rest of Apply.
        pm.forceThrowVuforiaLicenseError = true;
        pm.Apply(d);
        Assert.Equal("lk0", VuforiaConfiguration.Instance.Vuforia.LicenseKey);
        Assert.Equal("s3", scene.cloud.SecretKey);

        // An empty Resources folder gives null project names and a log line.
        Sheets();
        Assert.Null(pm.GetProjectNames());
        Assert.Contains("No project sheet exists", output.ToString());
    }

    // Scan a QR code.
    [Fact]
    public void QRSceneReadsTheCodeTheCameraSees()
    {
        // Writes a 120 by 120 QR code holding a URL to a PNG and sets it as the picture
        // WebCamTexture returns.
        BarcodeWriterPixelData writer = new BarcodeWriterPixelData { Format = BarcodeFormat.QR_CODE, Options = new ZXing.Common.EncodingOptions { Width = 120, Height = 120 } };
        WebCamTexture.Picture = new Uri(Png(120, 120, writer.Write("https://example.org/qr").Pixels)).LocalPath;
        scene.qr.QRScanning();
        // Loading the QR scene destroys the cloud behaviour but keeps ApplicationManager. The ==
        // comparisons let a destroyed Unity object count as null.
        Assert.Equal("QRScanning", SceneManager.GetActiveScene().name);
        Assert.True(scene.cloud == null);
        Assert.True(ApplicationManager.Instance != null);
        Reading reading = scene.BuildQRScanning();
        // One frame is enough to turn Vuforia off, show the webcam texture and decode the code.
        EngineHost.Frame();
        Assert.False(VuforiaBehaviour.Instance.enabled);
        Assert.IsType<WebCamTexture>(reading.plane.texture);
        Assert.Equal("https://example.org/qr", reading.resultText.text);
        // Quitting returns to MainScene and destroys both the reader and ApplicationManager.
        reading.QuitScanning();
        Assert.Equal("MainScene", SceneManager.GetActiveScene().name);
        Assert.True(reading == null);
        Assert.True(ApplicationManager.Instance == null);
        // Clears the static picture so later tests do not see this camera image.
        WebCamTexture.Picture = null;
    }
}
