/*
 * Tests for what a scan shows: the full-screen image viewer, website and video links, and the
 * mapping from iPhone model strings to models. Scan passes the content description as
 * single-quoted JSON, and Lose drops the tracked target. Png(w, h) gives an image file of that
 * size. The viewer tests check loading, failure, touch handling, and what the viewer resets when
 * it is turned off.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ContentTests : SceneTest
{
    FullScreenImageController Viewer { get { return tc.fullScreenImageController; } }

    // Full-screen image.
    [Fact]
    public void FullScreenImageShowsTheDownloadedImage()
    {
        // A 12 by 8 image, so the fitter's expected aspect ratio is 12 / 8 = 1.5.
        Scan("{'type':'image_full_screen','arContentUrl':'" + Png(12, 8) + "'}");
        Assert.True(Viewer.Loader.activeSelf);
        Until(() => Viewer.ImageLoaded);
        Assert.Equal(1.5f, Viewer.fitter.aspectRatio);
        // The image becomes opaque only once it has loaded; a failed load leaves alpha at 0.
        Assert.Equal(1, Viewer.GetComponentInChildren<RawImage>().color.a);
        Assert.False(Viewer.Loader.activeSelf);
        // While the image is viewed, the settings and scan buttons are hidden and the back button
        // is shown.
        Assert.False(Viewer.SettingsButton.activeSelf);
        Assert.False(tc.ScanButton.activeSelf);
        Assert.True(scene.manager.BackButton.activeSelf);
        // Losing the target must not close the viewer.
        Lose();
        Assert.True(Viewer.gameObject.activeSelf);
        // Turning the viewer off and on loads the image again and destroys the old texture, so the
        // first texture compares as null.
        Texture first = Viewer.GetComponentInChildren<RawImage>().texture;
        Viewer.gameObject.SetActive(false);
        Viewer.gameObject.SetActive(true);
        Until(() => Viewer.ImageLoaded);
        Assert.True(first == null);
    }

    [Fact]
    public void FullScreenImageFailsQuietlyClampsOnTouchesAndResetsOnDisable()
    {
        // A missing file logs an error, leaves the loader showing and keeps the image transparent.
        Viewer.ImageUrl = "file:///missing.png";
        Viewer.gameObject.SetActive(true);
        Until(() => output.ToString().Contains("error: "));
        Assert.True(Viewer.Loader.activeSelf);
        Assert.Equal(0, Viewer.GetComponentInChildren<RawImage>().color.a);
        // Two touches switch the scroll view to Clamped for pinching; zero touches switch it back
        // to Unrestricted on the next frame.
        Input.touchCount = 2;
        EngineHost.Frame();
        Assert.Equal(ScrollRect.MovementType.Clamped, Viewer.GetComponentInChildren<ScrollRect>().movementType);
        Input.touchCount = 0;
        EngineHost.Frame();
        Assert.Equal(ScrollRect.MovementType.Unrestricted, Viewer.GetComponentInChildren<ScrollRect>().movementType);
        Viewer.gameObject.SetActive(false);

        // The website button is the first child of the top panel's second child.
        Transform website = Viewer.TopPannel.transform.GetChild(1).GetChild(0);
        // On "iPhone10,3", an iPhone X in the last test, the website button is expected at x = -90
        // after the viewer is turned off; on "iPhone11,8" it is expected at 0.
        foreach (string model in new[] { "iPhone11,8", "iPhone10,3" })
        {
            SystemInfo.deviceModel = model;
            Scan("{'type':'image_full_screen','arContentUrl':'" + Png(12, 8) + "','website':'example.org'}");
            Until(() => Viewer.ImageLoaded);
            Assert.True(website.gameObject.activeSelf);
            Assert.Equal("example.org", website.GetComponent<WebsiteButtonController>().url);
            // Zooms and scrolls so the checks below can show that turning the viewer off restores
            // scale one and scroll position (0, 1), hides the top panel and clears isWebsite.
            Viewer.fullScreenImage.transform.localScale = new Vector3(2, 2, 2);
            Viewer.GetComponentInChildren<ScrollRect>().normalizedPosition = new Vector2(1, 0);
            Viewer.gameObject.SetActive(false);
            Assert.Equal(model == "iPhone10,3" ? -90 : 0, website.localPosition.x);
            Assert.False(Viewer.TopPannel.activeSelf);
            Assert.False(Viewer.isWebsite);
            Assert.Equal(Vector3.one, Viewer.fullScreenImage.transform.localScale);
            Assert.Equal(new Vector2(0, 1), Viewer.GetComponentInChildren<ScrollRect>().normalizedPosition);
            // Clears the shown content so the next pass of the loop scans from a clean state.
            scene.manager.ResetContent();
        }
    }

    // Links.
    [Fact]
    public void LinksOpenTheirUrls()
    {
        // An empty website shows the learn-more button, but it cannot be clicked and its text is
        // off.
        Scan("{'type':'video','arContentUrl':'v.mp4','website':''}");
        Until(() => scene.learnMoreButton.activeInHierarchy);
        Assert.False(scene.learnMoreButton.GetComponent<Button>().interactable);
        Assert.False(scene.learnMoreButton.GetComponent<Text>().enabled);
        scene.manager.ResetContent();
        Scan("{'type':'video','arContentUrl':'v.mp4','website':'example.org'}");
        Until(() => scene.learnMoreButton.activeInHierarchy);
        Assert.True(scene.learnMoreButton.GetComponent<Button>().interactable);
        scene.learnMoreButton.GetComponent<WebsiteButtonController>().OnClick();
        Assert.Contains("OpenURL http://example.org", output.ToString());
        tc.localModelsController.Obdanor.GetComponent<ObdanorHandler>().LogoClicked("https://obdanor.example");
        Assert.Contains("OpenURL https://obdanor.example", output.ToString());
        Utility.LaunchVideo("v.mp4", "site");
        // On this host, LaunchVideo writes the Android Java call it would make to the output, with
        // the activity, video URL and website as arguments.
        Assert.Contains("AndroidJavaClass com.strata.androidvideoplayerlibrary.MainActivity.launchVideoPlayerActivity(com.unity3d.player.UnityPlayer.currentActivity, v.mp4, site)", output.ToString());
        Assert.Equal("http://example.org", Utility.ValidateUrl("example.org"));
        Assert.Equal("https://a.example", Utility.ValidateUrl("https://a.example"));
        Assert.Equal("http://a.example", Utility.ValidateUrl("http://a.example"));
    }

    // Device model.
    [Fact]
    public void DeviceModelNamesTheIPhone()
    {
        // "iPhone10,3" and "iPhone10,6" map to iPhone X, "iPhone11,8" to XR and "iPhone10,4" to 8;
        // any other string, iPhone or not, maps to unknown.
        string[] models = { "iPhone10,3", "iPhone10,6", "iPhone11,8", "iPhone10,4", "iPhone12,1", "PC" };
        iPhoneModel[] expected = { iPhoneModel.iPhone_X, iPhoneModel.iPhone_X, iPhoneModel.iPhone_XR, iPhoneModel.iPhone_8, iPhoneModel.iPhoneUnknown, iPhoneModel.iPhoneUnknown };
        for (int i = 0; i < models.Length; i++)
        {
            SystemInfo.deviceModel = models[i];
            Assert.Equal(expected[i], DeviceInfo.GetiPhone());
        }
    }
}
