/*
 * Drives the scene through cloud scans of each content type and checks what appears on the image,
 * what changes when tracking is lost, and what a reset clears. Each test writes its JSON with
 * single quotes, which Scan turns into double quotes; Scan then hands the JSON to the cloud stub
 * and marks the target tracked, while Lose marks it as having no pose. Until steps frames while
 * content loads asynchronously. ResetContent goes back to scanning between cases inside one test,
 * so these tests also check that one case's buttons and panels do not carry over into the next.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ScanTests : SceneTest
{
    /// <summary>
    /// Location block for an 800x600 trigger with 400x300 content; the scales asserted below follow
    /// from these numbers.
    /// </summary>
    const string Location = "'location':{'x':100,'y':100,'width':800,'height':600,'cWidth':400,'cheight':300}";

    // Scan an image, see its content.
    [Fact]
    public void ScannedVideoPlaysOnTheImageAndStaysIn2DAfterTheLoss()
    {
        Scan("{'type':'video','arContentUrl':'clip.mp4','website':'example.org'," + Location + "}");
        // Cloud recognition is switched off as soon as content is found.
        Assert.False(scene.cloud.CloudRecoEnabled);
        Until(() => tc.videoController.VideoLoaded);
        Assert.Equal("clip.mp4", tc.videoController.attachedPlayer.url);
        Assert.True(tc.videoController.attachedPlayer.isPlaying);
        Assert.True(tc.videoController.WebsiteButton.activeSelf);
        Assert.Equal("example.org", tc.videoController.WebsiteButton.GetComponent<WebsiteButtonController>().url);
        // On the image the width scale is 400/800 = 0.5 and the depth is 300/800 = 0.375.
        Assert.Equal(new Vector3(0.5f, 1, 0.375f), tc.videoController.transform.localScale);
        Lose();
        Assert.True(tc.videoController.video.activeInHierarchy);
        // After the loss the 2D form keeps the same 0.75 ratio (600/800 and 300/400) at full width
        // 1.
        Assert.Equal(new Vector3(1, 1, 0.75f), tc.videoController.transform.localScale);
        Assert.True(tc.videoController.attachedPlayer.isPlaying);
    }

    // Back to scanning.
    [Fact]
    public void BackButtonResetsToScanning()
    {
        Scan("{'type':'card','fname':'Ada'}");
        Assert.True(scene.manager.BackButton.activeSelf);
        scene.manager.ResetContent();
        Assert.False(scene.manager.BackButton.activeSelf);
        Assert.False(tc.businessListingController.gameObject.activeSelf);
        Assert.True(tc.ScanButton.activeSelf);
        Assert.True(scene.cloud.CloudRecoEnabled);

        // With the heritage flag on, a card scanned after a reset must still not show the heritage
        // buttons.
        tc.IsHeritageAR = true;
        Scan("{'type':'3d','model':'globe'}");
        scene.manager.ResetContent();
        Scan("{'type':'card','video':'c.mp4'}");
        Assert.False(tc.heritageButtons.activeSelf);
        // Each content type is followed by a plain video with no website, which must leave none of
        // the earlier type's card buttons, website button or movie panel active.
        foreach (string first in new[] { "{'type':'card','video':'c.mp4'}", "{'type':'video','arContentUrl':'v.mp4','website':'a.example'}", "{'type':'movie','video':'m.mp4'}" })
        {
            scene.manager.ResetContent();
            Scan(first);
            Until(() => tc.videoController.VideoLoaded);
            scene.manager.ResetContent();
            Scan("{'type':'video','arContentUrl':'v.mp4'}");
            Until(() => tc.videoController.VideoLoaded);
            Assert.False(tc.BusinessListing3DButtons.activeSelf || tc.videoController.WebsiteButton.activeSelf || tc.movieListingController.gameObject.activeSelf);
        }
        Lose();
        scene.manager.ResetContent();
        Scan("{'type':'card'}");
        scene.manager.ResetContent();
        // Losing tracking after a reset, with nothing shown, must not bring the card panel back.
        Lose();
        Assert.False(tc.businessListingController.gameObject.activeSelf);
    }

    [Fact]
    public void LoadedContentKeepsIts2DFormAndContentStillLoadingIsRemoved()
    {
        // Png writes a 4x2 file and returns its file URL, so the loaded texture width can be
        // checked against 4.
        Scan("{'type':'image','arContentUrl':'" + Png(4, 2) + "'," + Location + "}");
        Until(() => tc.imageController.ImageLoaded);
        Assert.Equal(4, tc.imageController.Image.texture.width);
        Lose();
        Assert.True(tc.imageController.Image.gameObject.activeInHierarchy);
        // The image is loaded and stays visible in 2D, with the same 0.75 depth as the video.
        Assert.Equal(0.75f, tc.imageController.transform.localScale.z);

        scene.manager.ResetContent();
        Assert.False(tc.imageController.Image.gameObject.activeSelf);
        // The audio file does not exist, so the clip never loads and the controller stays under
        // the default trackable handler.
        Scan("{'type':'audio','arContentUrl':'file:///missing.mp3'}");
        Assert.Same(scene.manager.DefaultEventTrackableHandler.transform, tc.audioController.transform.parent);
        Lose();
        // Losing unloaded audio hides it and brings back the scan button instead of keeping it on
        // screen.
        Assert.False(tc.audioController.gameObject.activeSelf);
        Assert.True(tc.ScanButton.activeSelf);

        scene.manager.ResetContent();
        Scan("{'type':'youtube_video','arContentUrl':'https://youtu.be/x','website':'example.org'}");
        // The YouTube mesh stays hidden until the video reports that it has loaded.
        Assert.False(tc.youtubePlayer.GetComponent<MeshRenderer>().enabled);
        Until(() => tc.youtubePlayer.isVideoLoaded);
        Assert.True(tc.youtubePlayer.GetComponent<MeshRenderer>().enabled);
        Assert.True(tc.YouTubevideoController.WebsiteButton.activeSelf);
        Lose();
        Assert.True(tc.youtubePlayer.Video2D.activeSelf);
        Assert.True(tc.youtubePlayer.Youtube2DControls.activeSelf);
        // In 2D the YouTube video and its controls show while the 3D mesh is hidden again.
        Assert.False(tc.youtubePlayer.GetComponent<MeshRenderer>().enabled);
    }

    [Fact]
    public void LoadedAudioGoesFullScreenAndTranslationPlaysEachLanguage()
    {
        // PNG file URLs stand in for each language's audio; the file names carry the sizes, so the
        // Spanish clip can be told apart by "2x1".
        Scan("{'type':'translation','english':'" + Png(1, 1) + "','spanish':'" + Png(2, 1) + "'}");
        Until(() => tc.translationController.AudioLoaded);
        Lose();
        Assert.Same(scene.manager.FullscreenPlaceholder, tc.translationController.transform.parent);
        // Loaded translation audio moves under the full-screen placeholder at this scale when
        // tracking is lost.
        Assert.Equal(new Vector3(80, 0.1f, 80), tc.translationController.transform.localScale);
        tc.translationController.PlayLanguage("Spanish");
        Until(() => tc.translationController.audioSource.clip.name.Contains("2x1"));
        Assert.True(tc.translationController.audioSource.isPlaying);
    }

    [Fact]
    public void BusinessCardsSwapWithTheir3DButtons()
    {
        // The key is spelled emalAddress, and the saved contact passes the phone and this address
        // to the Android contacts call written to the captured console.
        Scan("{'type':'card','phoneNumber':'555','emalAddress':'a@b.c'}");
        Assert.True(tc.BusinessListing3DButtons.activeSelf);
        tc.businessListingController.SaveContact();
        Assert.Contains("openContactsActivity(com.unity3d.player.UnityPlayer.currentActivity, 555, a@b.c", output.ToString());
        Lose();
        Assert.True(tc.businessListingController.gameObject.activeSelf);
        // On loss the card stays in 2D while its 3D buttons are hidden.
        Assert.False(tc.BusinessListing3DButtons.activeSelf);

        scene.manager.ResetContent();
        // With the observer flag on, the Observer versions of the card panel and buttons are used
        // instead.
        tc.IsObserverInteractive = true;
        Scan("{'type':'card','video':'card.mp4'}");
        Until(() => tc.BusinessListing3DButtonsObserver.activeSelf);
        Lose();
        Assert.True(tc.businessListingControllerObserver.gameObject.activeSelf);
        Assert.False(tc.BusinessListing3DButtonsObserver.activeSelf);
    }

    [Fact]
    public void MovieListingAndGalleryFillTheirPanels()
    {
        Scan("{'type':'movie','video':'trailer.mp4','rating':'PG','tomatometer':'91%','ticketsURL':'t.example','rtURL':'rt.example'}");
        Until(() => tc.movieListingController.gameObject.activeSelf);
        Assert.Equal("91%", tc.movieListingController.tomatometerText.text);
        Assert.Equal("t.example", tc.movieListingController.ticketsButton.url);

        scene.manager.ResetContent();
        // The second gallery entry has no caption.
        Scan("{'type':'image_gallery','gallery':[{'imageUrl':'a.png','imageCaption':'A','order':1},{'imageUrl':'" + Png(3, 3) + "','order':2}]}");
        Assert.True(tc.ImageLibrary.activeSelf);
        // A missing caption is stored as three spaces, and opening that image shows the same text.
        Assert.Equal(new[] { "   " }, LibraryController.galleryCap.GetRange(1, 1));
        scene.library.OpenImage(1);
        Assert.Equal("   ", scene.library.caption.text);
        Until(() => tc.fullScreenImageController.ImageLoaded);
    }

    [Fact]
    public void WebsiteOpensAndScanningResumes()
    {
        Scan("{'type':'website','website':'example.org/page'}");
        Assert.Contains("OpenURL http://example.org/page", output.ToString());
        Assert.True(scene.cloud.CloudRecoEnabled);
        Assert.True(tc.ScanButton.activeSelf);
    }

    [Fact]
    public void ThreeDModelsShowByNameAndAnUnknownNameResets()
    {
        // The audio URL points to a PNG file, yet the model's AudioSource is still expected to
        // play.
        Scan("{'type':'3d','model':'pumpkin','audio':'" + Png(5, 5) + "'}");
        Assert.True(tc.threeDModelsController.halloween.activeSelf);
        Until(() => tc.threeDModelsController.halloween.GetComponent<AudioSource>().isPlaying);
        Lose();
        Assert.False(tc.threeDModelsController.halloween.activeSelf);

        scene.manager.ResetContent();
        Scan("{'type':'3d','model':'turkey'}");
        // Without an audio URL the animator's HasAudio flag stays false and nothing plays.
        Assert.False(tc.threeDModelsController.turkey.GetComponent<Animator>().GetBool("HasAudio"));
        Assert.False(tc.threeDModelsController.turkey.GetComponent<AudioSource>().isPlaying);

        scene.manager.ResetContent();
        Scan("{'type':'3d','model':'dragon'}");
        // A model name that is not known shows this message and resets to scanning with the back
        // button hidden.
        Assert.Equal("Content not found!  'error: TC951'", scene.messagePump.GetComponentInChildren<Text>().text);
        Assert.False(scene.manager.BackButton.activeSelf);
        Assert.True(tc.ScanButton.activeSelf);
        Assert.True(scene.cloud.CloudRecoEnabled);
    }

    [Fact]
    public void ButtonsAndCustomButtonsTakeTheirUrls()
    {
        Scan("{'type':'button','action':'learn','url':'learn.example'}");
        Assert.True(tc.actionBtnController.learnButton.activeSelf);
        Assert.False(tc.actionBtnController.buyButton.activeSelf);
        Assert.Equal("learn.example", tc.actionBtnController.learnButton.GetComponent<WebsiteButtonController>().url);

        scene.manager.ResetContent();
        // With only a website, the custom button takes that address and the text from
        // custom_button_meta.
        Scan("{'type':'audio','arContentUrl':'a.mp3','website':'site.example','custom_button_meta':{'text':'Shop'}}");
        Assert.Equal("site.example", tc.customButtonsController.url);
        Assert.Equal("Shop", tc.customButtonsController.label.text);
        Assert.True(tc.customButtonsController.customButton.activeSelf);
        tc.customButtonsController.OnClick();
        Assert.Contains("OpenURL http://site.example", output.ToString());

        scene.manager.ResetContent();
        // When both url and website are given, url wins.
        Scan("{'type':'video','arContentUrl':'v.mp4','url':'url.example','website':'site.example','custom_button_meta':{'text':'Go'}}");
        Assert.Equal("url.example", tc.customButtonsController.url);
    }

    [Fact]
    public void HeritageButtonsShowForAllButCardsAndMovies()
    {
        tc.IsHeritageAR = true;
        // A contest shows the heritage buttons while tracked; losing tracking hides them and a
        // movie never shows them.
        Scan("{'type':'contest'}");
        Assert.True(tc.heritageButtons.activeSelf);
        Lose();
        Assert.False(tc.heritageButtons.activeSelf);
        scene.manager.ResetContent();
        Scan("{'type':'movie','video':'m.mp4'}");
        Assert.False(tc.heritageButtons.activeSelf);
    }

    [Fact]
    public void ContentIsScaledAndPlacedFromTheLocation()
    {
        GameObject go = new GameObject("content");
        AspectRatioController ratio = go.AddComponent<AspectRatioController>();
        // Both trigger values come out as 900, and setScale(false) gives 300/900 = 1/3 and 450/900
        // = 0.5.
        Utility.setScaleAndPositionValues(JsonUtility.FromJson<JsonResponse>("{\"location\":{\"width\":600,\"height\":900,\"cWidth\":300,\"cheight\":450}}"), go);
        Assert.Equal(900, ratio.triggerWidth);
        Assert.Equal(900, ratio.triggerHeight);
        ratio.setScale(false);
        Assert.Equal(new Vector3(1f / 3, 1, 0.5f), go.transform.localScale);
        // Null metadata sets the content width to 0, and setScale(true) then leaves the earlier
        // scale in place.
        Utility.setScaleAndPositionValues(null, go);
        Assert.Equal(0, ratio.contentWidth);
        ratio.setScale(true);
        Assert.Equal(new Vector3(1f / 3, 1, 0.5f), go.transform.localScale);

        // TransformationController reads the static response on its first frame and places the
        // object at the asserted position.
        SimpleCloudHandler.jsonResponse = JsonUtility.FromJson<JsonResponse>("{\"location\":{\"x\":0,\"y\":100,\"width\":400,\"height\":800,\"cWidth\":400,\"cheight\":200}}");
        go.AddComponent<TransformationController>();
        EngineHost.Frame();
        Assert.Equal(new Vector3(0, 0.03f, 0.25f), go.transform.localPosition);
        Object.Destroy(go);
    }
}
