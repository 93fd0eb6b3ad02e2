/*
 * Routes AR tracking events to the presenter for each content type. OnTrackingFound sets up the
 * scan and recording controls from a saved PlayerPrefs flag, then ActivateObjects switches on the
 * JsonResponse type string and configures and shows the matching controller. OnTrackingLost calls
 * DeactivateObjects, which switches on the same string to tear that content down. Many teardown
 * paths first check whether the media has already loaded: if it has, the content stays up in its
 * other presentation (aspect scale reset, child image or video shown again); if not, it is hidden
 * and DisableRecordingControls brings the scan button back. State shared across calls includes the
 * order counter, the static gallery lists on LibraryController and flags on the video controller,
 * and a lost event needs the same response as the found event, because the branch taken depends on
 * its type and, for cards, its video field.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Android;


public class TrackablesController : MonoBehaviour
{
    /// <summary>
    /// Both fields share the AudioController type. The second one gets the per-language clips in
    /// EnableTranslation, and the first plays a single clip from arContentUrl.
    /// </summary>
    public AudioController audioController, translationController;
    public GameObject audioController2D;
    public ImageController imageController;
    /// <summary>
    /// One video controller serves video, image_gif, both full-screen video types, card videos,
    /// movie listings and local content teardown. Its VideoLoaded flag decides, in
    /// DeInitializeVideo, whether the content is kept or hidden.
    /// </summary>
    public Strata.VideoController videoController;
    /// <summary>
    /// Only its website button, isWebsite and VideoLoaded state are used by the YouTube paths here.
    /// Playback itself is set up through youtubePlayer.
    /// </summary>
    public Strata.YoutubeVideoController YouTubevideoController;
    public MovieListingController movieListingController;
    /// <summary>
    /// The plain and Observer listing controllers form a pair, and IsObserverInteractive picks
    /// which one the card enable and disable paths use.
    /// </summary>
    public BusinessListingController businessListingController, businessListingControllerObserver;
    public ActionButtonsController actionBtnController;
    public CustomButtonController customButtonsController;
    public ThreeDModelsController threeDModelsController;
    public RecordingController recordingController, recordingControllerMinimized;
    public VideoButtonsController videoButtonsController;
    /// <summary>
    /// ScanButton is toggled opposite the recording controls: EnableRecordingControls hides it and
    /// DisableRecordingControls shows it again.
    /// </summary>
    public GameObject RecordingControls, RecordingControlsMinimized , ScanButton;
    /// <summary>
    /// Each 3D button set belongs to the listing controller of the same mode, and it is shown only
    /// for cards that have no video.
    /// </summary>
    public GameObject BusinessListing3DButtons , BusinessListing3DButtonsObserver;
    public GameObject heritageButtons;
    public GameObject FullscreenVideo;
    public LocalModelsController localModelsController;
    public FullScreenImageController fullScreenImageController;
    public GameObject ImageLibrary;
    public static string triggerId;
    /// <summary>
    /// IsObserverInteractive picks the Observer listing set for cards. IsHeritageAR turns on the
    /// heritageButtons handling at the top of both dispatch methods.
    /// </summary>
    public bool IsObserverInteractive, IsHeritageAR;
    public GameObject learnMoreButton;
    public YoutubePlayer youtubePlayer;
    public bool isFirstLaunch = true;
    public bool isFirstLaunchiOS = true;
    /// <summary>
    /// Gallery counter that CalculateOrder compares entry order values against. OnTrackingFound
    /// sets it to 0, EnableImageGallery raises it by one per item and then sets it back to 1.
    /// </summary>
    public int order = 1;
    


    /// <summary>
    /// Shows the full recording controls in place of the scan button. Most teardown paths call
    /// DisableRecordingControls so that scanning can resume.
    /// </summary>
    public void EnableRecordingControls()
    {
        RecordingControls.SetActive(true);
        ScanButton.SetActive(false);
    }

    public void DisableRecordingControls()
    {
        RecordingControls.SetActive(false);
        ScanButton.SetActive(true);
    }

    /// <summary>
    /// Leaves only the minimized set visible, because it also hides the full controls and the scan
    /// button.
    /// </summary>
    public void EnableMinimizedRecordingControls()
    {
        RecordingControlsMinimized.SetActive(true);
        RecordingControls.SetActive(false);
        ScanButton.SetActive(false);
    }

    /// <summary>
    /// Hides only the minimized set and leaves the scan button as it is, so callers pair it with
    /// DisableRecordingControls when scanning should resume.
    /// </summary>
    public void DisableMinimizedRecordingControls()
    {
        RecordingControlsMinimized.SetActive(false);
    }
    /// <summary>
    /// Called when a target is recognised, with the content description for that target.
    /// </summary>
    public void OnTrackingFound(JsonResponse jsonResponse)
    {
        order = 0;
        // The saved flag picks the control layout. A value of 0 hides the scan button only, and 1
        // shows the minimized controls, which also hides the scan button. PlayerPrefs.GetInt
        // returns 0 for a missing key, so an unset flag acts like 0, and any other value leaves
        // the controls untouched.
        if (PlayerPrefs.GetInt(Constants.Is_Recording_Controls_Enabled) == 0)
        {
            ScanButton.SetActive(false);
        }
        else if (PlayerPrefs.GetInt(Constants.Is_Recording_Controls_Enabled) == 1)
        {
            EnableMinimizedRecordingControls();
        }
        // Content is activated after the control layout is set, so handlers such as
        // image_full_screen, image_gallery and website, which clear the recording controls,
        // override the layout chosen just above.
        ActivateObjects(jsonResponse);
    }

    /// <summary>
    /// The teardown branch depends on the response, so this should receive the same object that
    /// OnTrackingFound was given for the target.
    /// </summary>
    public void OnTrackingLost(JsonResponse jsonResponse)
    {
        DeactivateObjects(jsonResponse);
    }

    /// <summary>
    /// A null response is ignored. A type string that matches no case only gets the heritage button
    /// handling.
    /// </summary>
    private void ActivateObjects(JsonResponse response)
    {
        if (response == null)
            return;

        // Heritage buttons are shown for every content type except cards and movies.
        if (IsHeritageAR)
        {
            if (!response.type.Equals("card") && !response.type.Equals("movie"))
            {
                heritageButtons.SetActive(true);
            }
        }
        
        
        
        

        // Some types share a handler. image_gif goes through the same path as video, and
        // image_gif_fullscreen and video_full_screen both use EnableFullScreenVideo. contest does
        // nothing when found.
        switch (response.type)
        {
            case "contest":
                break;
            case "audio":
                EnableAudio(response);
                break;
            case "translation":
                EnableTranslation(response);
                break;
            case "image":
                EnableImage(response);
                break;
            case "image_gif":
                EnableVideo(response);
                break;
                case "image_gif_fullscreen":
                EnableFullScreenVideo(response);
                break;
            case "video":
                EnableVideo(response);
                break;
            case "youtube_video":
                EnableYoutubeVideo(response);
                break;
            case "youtube_video_full_screen":
                EnableYoutubeFull(response);
                break;
            case "movie":
                EnableMovieListing(response);
                break;
            case "website":
                EnableWebsite(response.website);
                break;
            case "image_full_screen":
                EnableImageFullScreen(response);
                break;
            case "3d":
                // 3d and card turn on the global BackButton before their handler runs. Button and
                // local content turn it on inside their handlers.
                ApplicationManager.Instance.BackButton.SetActive(true);
                Enable3D(response);
                break;
            case "button":
                // Only the exact action "custom" uses the custom buttons. Every other action goes
                // to EnableActionButtons, which itself reacts only to "buy" and "learn".
                if (response.action.Equals("custom"))
                {
                    EnableCustomButtons(response);
                }
                else
                {
                    EnableActionButtons(response);
                }
                break;
            case "video_full_screen":
                EnableFullScreenVideo(response);
                break;
            case "card":
                ApplicationManager.Instance.BackButton.SetActive(true);
                EnableBusinessListing(response);
                break;
            case "local":
                EnableLocalModels(response);
                break;
            case "image_gallery":
                EnableImageGallery(response);
                break;
        }
    }

    /// <summary>
    /// Teardown dispatch on the same type strings as ActivateObjects, with a null response ignored.
    /// </summary>
    private void DeactivateObjects(JsonResponse response)
    {
        if (response == null)
            return;

        // Heritage buttons are hidden for every content type except cards and movies.
        if (IsHeritageAR)
        {
            if (!response.type.Equals("card") && !response.type.Equals("movie"))
            {
                // Heritage buttons stay visible while the global BackButton is active, for example
                // after 3d, card, button or local content has turned it on.
                if (!ApplicationManager.Instance.BackButton.activeSelf)
                {
                    heritageButtons.SetActive(false);
                }
            }
        }
        
        
        
        
        
        // The cases are not exact mirrors of activation. Both full-screen video types go straight
        // to DeInitializeVideo, youtube_video_full_screen goes to DeInitializeYouTubeVideo, and
        // contest, button and website reach methods with no body. Card is the only case that
        // passes the response on.
        switch (response.type)
        {
            case "contest":
                DisableContest();
                break;
            case "audio":
                DisableAudio();
                break;
            case "translation":
                DisableTranslation();
                break;
            case "image":
                DisableImage();
                break;
            case "image_gif":
                DisableVideo();
                break;
                case "image_gif_fullscreen":
                DeInitializeVideo();
                break;
            case "video":
                DisableVideo();
                break;
            case "youtube_video":
                DisableYoutubeVideo();
                break;
            case "youtube_video_full_screen":
                DeInitializeYouTubeVideo();
                break;
            case "movie":
                DisableMovieListing();
                break;
            case "website":
                DisableWebsite();
                break;
            case "image_full_screen":
                DisableImageFullScreen();
                break;
            case "3d":
                Disable3D();
                break;
            case "button":
                DisableActionButtons();
                break;
            case "video_full_screen":
                DeInitializeVideo();
                break;
            case "card":
                DisableBusinessListing(response);
                break;
            case "local":
                DisableLocalModels();
                break;
            case "image_gallery":
                DisableImageGallery();
                break;
        }
    }

    private void DisableContest()
    {

    }

    /// <summary>
    /// arContentUrl picks one of five scene objects by exact, case-sensitive match. An unmatched
    /// value shows nothing, but the BackButton has already been turned on.
    /// </summary>
    private void EnableLocalModels(JsonResponse response)
    {
        if (response.type.Equals("local"))
        {
            ApplicationManager.Instance.BackButton.SetActive(true);
            if (response.arContentUrl.Equals("obdanor"))
            {
                localModelsController.Obdanor.SetActive(true);
            }
            else if (response.arContentUrl.Equals("Stop2"))
            {
                localModelsController.EvbeLor.SetActive(true);
            }
            else if (response.arContentUrl.Equals("boom"))
            {
                localModelsController.BoomChikaPop.SetActive(true);
            }
            else if (response.arContentUrl.Equals("george"))
            {
                localModelsController.George.SetActive(true);
            }
            else if (response.arContentUrl.Equals("firework"))
            {
                localModelsController.Fireworks.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Clears both recording control sets and hides the scan button, then passes arContentUrl to
    /// the full-screen image controller before activating it.
    /// </summary>
    private void EnableImageFullScreen(JsonResponse response)
    {
        DisableRecordingControls();
        DisableMinimizedRecordingControls();
        fullScreenImageController.ImageUrl = response.arContentUrl;
        fullScreenImageController.gameObject.SetActive(true);
        if (response.website != null)
        {
            // The website button is found by position in the hierarchy: the first child of
            // TopPannel's second child. Reordering those children in the scene breaks this lookup.
            fullScreenImageController.TopPannel.transform.GetChild(1).GetChild(0).gameObject.
                GetComponent<WebsiteButtonController>().url = response.website;
            fullScreenImageController.isWebsite = true;
        }
        ScanButton.SetActive(false);
    }
    
    private void EnableImageGallery(JsonResponse response)
    {
        // The image gallery is full-screen UI, so the recording controls are cleared, as in
        // EnableImageFullScreen.
        DisableRecordingControls();
        DisableMinimizedRecordingControls();
        Debug.Log("count: " + response.gallery?.Count + " | capacity: " + response.gallery?.Capacity);
        // With a null gallery, Count is null and the comparison is false, so this logging loop
        // does not run.
        for (int i = 0; i < response.gallery?.Count; i++)
        {
            Debug.Log("url: " + response.gallery[i].imageUrl);
            Debug.Log("caption: " + response.gallery[i].imageCaption);
            Debug.Log("order: " + response.gallery[i].order);
        }
        if (response.gallery != null)
        {
            // Both static lists are cleared first, so a new gallery replaces the previous one
            // instead of appending to it.
            LibraryController.gallery.Clear();
            LibraryController.galleryCap.Clear();
            for (int i=0; i < response.gallery.Count; i++)
            {
            
                order++;
                
                LibraryController.gallery.Add(response.gallery[i].imageUrl);
                // A placeholder caption keeps galleryCap the same length as gallery, so index i
                // matches in both lists. For example, three images where only the second lacks a
                // caption give captions ["a", "   ", "c"].
                if (response.gallery[i].imageCaption != null)
                {
                    LibraryController.galleryCap.Add(response.gallery[i].imageCaption);
                }
                else
                {
                    LibraryController.galleryCap.Add("   ");
                }
            }
            // Whatever the count, order ends at 1. With three items it goes from 0 to 3 and then
            // back to 1.
            order = 1;

            // ImageLibrary opens only for a non-null gallery. The website button and scan button
            // steps below run either way.
            ImageLibrary.SetActive(true);
        }

        if (response.website != null)
        {
            fullScreenImageController.TopPannel.transform.GetChild(1).GetChild(0).gameObject.
                GetComponent<WebsiteButtonController>().url = response.website;
            fullScreenImageController.isWebsite = true;
        }
        ScanButton.SetActive(false);
    }

    /// <summary>
    /// Linear search of the first capacity entries for the one whose order equals the order field,
    /// returning its index. It returns 0 when nothing matches, so "not found" and "first entry"
    /// look the same. For example, orders [2, 1, 3] with order = 1 return index 1. capacity must
    /// not exceed gallery.Count, or the indexer throws.
    /// </summary>
    int CalculateOrder(int capacity, JsonResponse response)
    {
        for (int i = 0; i < capacity; i++)
        {
            if (response.gallery[i].order == order)
            {
                return i;
            }
        }

        return 0;
    }

    /// <summary>
    /// Once the full-screen image has loaded, it stays open after tracking is lost. Only an image
    /// that is still loading is closed and its website flag reset.
    /// </summary>
    private void DisableImageFullScreen()
    {
        if (!fullScreenImageController.ImageLoaded)
        {
            fullScreenImageController.gameObject.SetActive(false);
            fullScreenImageController.isWebsite = false;
        }
    
    }
    /// <summary>
    /// Applies the same loaded check to fullScreenImageController. ImageLibrary is not touched
    /// here.
    /// </summary>
    private void DisableImageGallery()
    {
        if (!fullScreenImageController.ImageLoaded)
        {
            fullScreenImageController.gameObject.SetActive(false);
            fullScreenImageController.isWebsite = false;
        }
    
    }

    private void DisableLocalModels()
    {
        // If a video has loaded, tracking on SimpleCloudHandlerScript is switched on and then off,
        // in that order. Otherwise the video goes through the normal DeInitializeVideo teardown.
        if (videoController.VideoLoaded)
        {
            ApplicationManager.Instance.SimpleCloudHandlerScript.EnableOnlyTracking();
            ApplicationManager.Instance.SimpleCloudHandlerScript.DisableOnlyTracking();
        }
        else
        {
            DeInitializeVideo();
        }

        // All five local models are hidden whichever one was shown, so the response is not needed
        // here.
        localModelsController.Obdanor.SetActive(false);
        localModelsController.EvbeLor.SetActive(false);
        localModelsController.BoomChikaPop.SetActive(false);
        localModelsController.George.SetActive(false);
        localModelsController.Fireworks.SetActive(false);
        DisableRecordingControls();
        DisableMinimizedRecordingControls();
    
    }

    /// <summary>
    /// Sets up the video first, then the website button. With a website present, a non-null
    /// custom_button_meta.text routes to the custom buttons, and otherwise the video's own website
    /// button gets the URL. custom_button_meta is read without a null check whenever website is
    /// set.
    /// </summary>
    private void EnableVideo(JsonResponse response)
    {
        InitializeVideo(response);
        if (response.website != null)
        {
            if (response.custom_button_meta.text != null)
            {
                Debug.Log("custome_button_meta");

                EnableCustomButtons(response);
            }
            else
            {
                Debug.Log("learn_more");

                videoController.WebsiteButton.GetComponent<WebsiteButtonController>().url = response.website;
                videoController.isWebsite = true;
            }
        }
    }

    /// <summary>
    /// Puts the player in in-scene mode: not full screen, on the 2D plane, without player controls.
    /// EnableYoutubeFull sets the opposite values.
    /// </summary>
    private void EnableYoutubeVideo(JsonResponse response)
    {
        youtubePlayer.youtubeUrl = response.arContentUrl;
        youtubePlayer.isFullScreen = false;
        youtubePlayer.is2DPlane = true;
        youtubePlayer.showPlayerControls = false;
        // A player that loaded during an earlier detection passes false to DisableMeshRenderer and
        // hides its 2D video and 2D controls. A player that has not loaded passes true.
        // DisableYoutubeVideo passes the reverse values.
        if (youtubePlayer.isVideoLoaded)
        {
            Utility.DisableMeshRenderer(false, youtubePlayer.gameObject);
            youtubePlayer.Video2D.gameObject.SetActive(false);
            youtubePlayer.Youtube2DControls.SetActive(false);
        }
        else
        {
            Utility.DisableMeshRenderer(true, youtubePlayer.gameObject);
        }

        // The response's transform values are applied before the aspect scale is set to false and
        // the object is activated.
        Utility.setScaleAndPositionValues(response, youtubePlayer.gameObject);
      
        youtubePlayer.gameObject.GetComponent<AspectRatioController>().setScale(false);
        youtubePlayer.gameObject.SetActive(true);
        if (response.website != null)
        {
            // Same website and custom button rule as EnableVideo, applied to the YouTube
            // controller's website button.
            if (response.custom_button_meta.text != null)
            {
                Debug.Log("custome_button_meta");

                EnableCustomButtons(response);
            }
            else
            {
                Debug.Log("learn_more");

                YouTubevideoController.WebsiteButton.GetComponent<WebsiteButtonController>().url = response.website;
                YouTubevideoController.isWebsite = true;
            }
        }
    }

    /// <summary>
    /// A loaded player keeps running after tracking is lost: the 2D video and 2D controls are
    /// shown, the aspect scale is set to true, and the 3D controls are hidden. A player that has
    /// not loaded is hidden and the recording controls are cleared.
    /// </summary>
    private void DisableYoutubeVideo()
    {
        if(youtubePlayer.isVideoLoaded)
        {
            Utility.DisableMeshRenderer(true, youtubePlayer.gameObject);
            youtubePlayer.Youtube3DControls.SetActive(false);
            youtubePlayer.gameObject.GetComponent<AspectRatioController>().setScale(true);
            youtubePlayer.Video2D.gameObject.SetActive(true);
            youtubePlayer.Youtube2DControls.SetActive(true);
        }
        else
        {
            youtubePlayer.gameObject.SetActive(false);
            Utility.DisableMeshRenderer(false, youtubePlayer.gameObject);
            youtubePlayer.Youtube3DControls.SetActive(false);
            DisableRecordingControls();
            DisableMinimizedRecordingControls();
        }

        // The website button is reset only when YouTubevideoController reports no loaded video, so
        // a kept video keeps its link.
        if (!YouTubevideoController.VideoLoaded)
        {
            YouTubevideoController.isWebsite = false;
            YouTubevideoController.WebsiteButton.SetActive(false);
        }
    }

    /// <summary>
    /// Shared teardown for video and image_gif. The website button and flag are cleared only if the
    /// video never loaded, matching DeInitializeVideo, which keeps a loaded video.
    /// </summary>
    private void DisableVideo()
    {
        DeInitializeVideo();
        if (!videoController.VideoLoaded)
        {
            videoController.isWebsite = false;
            videoController.WebsiteButton.SetActive(false);
        }
    }

    /// <summary>
    /// The buy button gets the URL before the action is checked. "buy" and "learn" each show one
    /// button and hide the other, and any other action leaves both buttons as they were. The
    /// BackButton is turned on in every case.
    /// </summary>
    private void EnableActionButtons(JsonResponse response)
    {
        actionBtnController.gameObject.SetActive(true);
        actionBtnController.InitializeBuyButton(response.url);
        if (response.action.Equals("buy"))
        {
            actionBtnController.InitializeBuyButton(response.url);
            actionBtnController.buyButton.SetActive(true);
            actionBtnController.learnButton.SetActive(false);
        }
        else if (response.action.Equals("learn"))
        {
            actionBtnController.InitializeLearnButton(response.url);
            actionBtnController.buyButton.SetActive(false);
            actionBtnController.learnButton.SetActive(true);
        }

        ApplicationManager.Instance.BackButton.SetActive(true);
    }

    private void EnableCustomButtons(JsonResponse response)
    {
        // URL chosen through three fallbacks: website for youtube_video and url otherwise, then,
        // if still null, website for video, then website for audio. For example, type "video" with
        // url null and website "w" gets null at the first step and "w" at the second. Type "image"
        // with url null stays null after all three.
        customButtonsController.url = response.type == "youtube_video" ? response.website : response.url;
        if (customButtonsController.url == null)
        {
            customButtonsController.url = response.type == "video" ? response.website : response.url;
        }

        if (customButtonsController.url == null)
        {
            customButtonsController.url = response.type == "audio" ? response.website : response.url;

        }

    
        Debug.Log("in custom button");

        // changeShape runs after the URL is set and regardless of whether one was found.
        customButtonsController.changeShape();
        ApplicationManager.Instance.BackButton.SetActive(true);
    }

    private void DisableActionButtons()
    {
    }

    /// <summary>
    /// Fills the listing for the current mode with the contact fields from the response. With no
    /// video (null or empty), the listing object is hidden and the 3D buttons are shown. With a
    /// video, the video is set up and flagged as a listing. If the video has already loaded, the
    /// controller takes over the listing view and the listing object is hidden.
    /// </summary>
    private void EnableBusinessListing(JsonResponse response)
    {
        if (!IsObserverInteractive)
        {
            businessListingController.InitializeBusinessListing(response.businessAddress, response.emalAddress,
            response.phoneNumber, response.linkedInLink, response.twitter, response.fname, response.lname, response.company);
            if (response.video == null || response.video.Equals(string.Empty))
            {
                businessListingController.gameObject.SetActive(false);
                BusinessListing3DButtons.SetActive(true);
            }
            else
            {
                InitializeVideo(response);
                videoController.isBusinessListing = true;
                if (videoController.VideoLoaded)
                {
                    videoController.EnableBusinessListing();
                    businessListingController.gameObject.SetActive(false);
                }
            }
        }
        else
        {
            businessListingControllerObserver.InitializeBusinessListing(response.businessAddress, response.emalAddress,
            response.phoneNumber, response.linkedInLink, response.twitter, response.fname,response.lname, response.company);
            if (response.video == null || response.video.Equals(string.Empty))
            {
                businessListingControllerObserver.gameObject.SetActive(false);
                BusinessListing3DButtonsObserver.SetActive(true);
            }
            else
            {
                InitializeVideo(response);
                videoController.isBusinessListing = true;
                if (videoController.VideoLoaded)
                {
                    videoController.EnableBusinessListing();
                    businessListingControllerObserver.gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Reverses EnableBusinessListing using the response's video field. Without a video, the
    /// listing object comes back and the 3D buttons are hidden. With a video, DeInitializeVideo
    /// runs first. A loaded video then returns the listing view to the listing object. Otherwise
    /// everything is hidden, the listing flag is cleared and the recording controls are reset.
    /// </summary>
    private void DisableBusinessListing(JsonResponse response)
    {
        if (!IsObserverInteractive)
        {
            if (response.video == null || response.video.Equals(string.Empty))
            {
                businessListingController.gameObject.SetActive(true);
                BusinessListing3DButtons.SetActive(false);
            }
            else
            {
                DeInitializeVideo();
                if (videoController.VideoLoaded)
                {
                    businessListingController.gameObject.SetActive(true);
                    videoController.DisableBusinessListing();
                }
                else
                {
                    businessListingController.gameObject.SetActive(false);
                    videoController.isBusinessListing = false;
                    DisableRecordingControls();
                    DisableMinimizedRecordingControls();
                }
            }   
        }
        else
        {
            if (response.video == null || response.video.Equals(string.Empty))
            {
                businessListingControllerObserver.gameObject.SetActive(true);
                BusinessListing3DButtonsObserver.SetActive(false);
            }
            else
            {
                DeInitializeVideo();
                if (videoController.VideoLoaded)
                {
                    businessListingControllerObserver.gameObject.SetActive(true);
                    videoController.DisableBusinessListing();
                }
                else
                {
                    businessListingControllerObserver.gameObject.SetActive(false);
                    videoController.isBusinessListing = false;
                    DisableRecordingControls();
                    DisableMinimizedRecordingControls();
                }
            }
        }
    }

    /// <summary>
    /// isMovieListing is set before InitializeVideo runs. The listing panel is shown here only if
    /// the video had already loaded. Otherwise it is left as it is.
    /// </summary>
    private void EnableMovieListing(JsonResponse response)
    {
        movieListingController.InitializeMovieListing(response.rating, response.tomatometer, response.ticketsURL, response.rtURL);
        videoController.isMovieListing = true;
        InitializeVideo(response);
        if (videoController.VideoLoaded)
            movieListingController.gameObject.SetActive(true);
    }

    /// <summary>
    /// While the video stays loaded, the listing panel and flag are kept. They are cleared only
    /// together with a video that never loaded.
    /// </summary>
    private void DisableMovieListing()
    {
        DeInitializeVideo();
        if (!videoController.VideoLoaded)
        {
            movieListingController.gameObject.SetActive(false);
            videoController.isMovieListing = false;
        }
    }

    private void EnableAudio(JsonResponse response)
    {
            
        // Unlike video, audio checks custom_button_meta before website, so custom buttons win even
        // when a website is present. custom_button_meta must be non-null for every audio response.
        if (response.custom_button_meta.text != null)
        {
            Debug.Log("custome_button_meta");

            EnableCustomButtons(response);
        }
        else if (response.website != null)
        {
            audioController.WebsiteButton.GetComponent<WebsiteButtonController>().url = response.website;
            audioController.isWebsite = true;
        }
        // The clip URL is assigned before activation and AttachToTrigger, so the controller has
        // its source when it starts.
        audioController.ClipURL = response.arContentUrl;
        audioController.gameObject.SetActive(true);
        audioController.AttachToTrigger();
    }

    /// <summary>
    /// A loaded clip moves to full screen and keeps playing after tracking is lost. A clip that has
    /// not loaded is hidden and its website flag and recording controls are reset.
    /// </summary>
    private void DisableAudio()
    {
        if (audioController.AudioLoaded)
        {
            audioController.GoToFullScreen();
        }
        else
        {
            audioController.gameObject.SetActive(false);
            audioController.isWebsite = false;
            DisableRecordingControls();
            DisableMinimizedRecordingControls();
        }
    }

    private void EnableTranslation(JsonResponse response)
    {
        if (response.website != null)
        {
            translationController.WebsiteButton.GetComponent<WebsiteButtonController>().url = response.website;
            translationController.isWebsite = true;
        }
        Debug.Log("TCheck");
        Debug.Log(response.english);
        Debug.Log(response.spanish);
        Debug.Log(response.french);
        Debug.Log(response.japanese);
        Debug.Log(response.portuguese);
        Debug.Log("TCheck1");
        // English goes into ClipURL, the controller's default clip field. The other four languages
        // get their own fields, before the same activation order as audio.
        translationController.ClipURL = response.english;
        translationController.SpanishClip = response.spanish;
        translationController.FrenchClip = response.french;
        translationController.JapaneseClip = response.japanese;
        translationController.PortugueseClip = response.portuguese;
        translationController.gameObject.SetActive(true);
        translationController.AttachToTrigger();
    }

    /// <summary>
    /// Same keep-or-hide rule as DisableAudio, applied to the translation controller.
    /// </summary>
    private void DisableTranslation()
    {
        if (translationController.AudioLoaded)
        {
            translationController.GoToFullScreen();
        }
        else
        {
            translationController.gameObject.SetActive(false);
            translationController.isWebsite = false;
            DisableRecordingControls();
            DisableMinimizedRecordingControls();
        }
    }

    /// <summary>
    /// A non-null website sets up the image's website button first. The URL is assigned before
    /// activation.
    /// </summary>
    private void EnableImage(JsonResponse response)
    {
        if (response.website != null)
        {
            imageController.WebsiteButton.GetComponent<WebsiteButtonController>().url = response.website;
            imageController.isWebsite = true;
        }
        imageController.ImageUrl = response.arContentUrl;
        imageController.gameObject.SetActive(true);
       
        // An image loaded during an earlier detection passes false to DisableMeshRenderer and
        // hides its Image child before repositioning. DisableImage reverses this.
        if (imageController.ImageLoaded)
        {
            Utility.DisableMeshRenderer(false, imageController.gameObject);
            imageController.Image.gameObject.SetActive(false);
        }

        Utility.setScaleAndPositionValues(response, imageController.gameObject);
        
        imageController.gameObject.GetComponent<AspectRatioController>().setScale(false);
    }

    /// <summary>
    /// A loaded image shows its Image child again with the aspect scale set to true, and brings
    /// back its website button if one was configured. An image that has not loaded is hidden and
    /// fully reset.
    /// </summary>
    private void DisableImage()
    {
        if (imageController.ImageLoaded)
        {
            imageController.Image.gameObject.SetActive(true);
            imageController.gameObject.GetComponent<AspectRatioController>().setScale(true);

            if (imageController.isWebsite)
            {
                imageController.WebsiteButton.SetActive(true);
            }
        }
        else
        {
            imageController.gameObject.SetActive(false); 
            DisableRecordingControls();
            DisableMinimizedRecordingControls();
            imageController.isWebsite = false;
            imageController.WebsiteButton.SetActive(false);
        }
    }

    /// <summary>
    /// The URL is passed through Utility.ValidateUrl and opened with Application.OpenURL. Tracking
    /// on SimpleCloudHandlerScript is then switched on and off, in that order. No scene object is
    /// activated, and DisableWebsite has no body.
    /// </summary>
    private void EnableWebsite(string url)
    {
        DisableRecordingControls();
        DisableMinimizedRecordingControls();
        Application.OpenURL(Utility.ValidateUrl(url));
        ApplicationManager.Instance.SimpleCloudHandlerScript.EnableOnlyTracking();
        ApplicationManager.Instance.SimpleCloudHandlerScript.DisableOnlyTracking();
    }

    private void DisableWebsite()
    {
        
    }

    /// <summary>
    /// Matches response.model by exact, case-sensitive comparison; for example "Leprechaun" is
    /// capitalised while "george" is not. Each known name activates its object only when assigned.
    /// An unassigned object shows nothing and raises no error. response.model must be non-null.
    /// </summary>
    private void Enable3D(JsonResponse response)
    {
        if (response.model.Equals("olf"))
        {
            if (threeDModelsController.Olaf != null)
            {
                threeDModelsController.Olaf.SetActive(true);
            }
        }else if (response.model.Equals("spoon"))
        {
            if (threeDModelsController.Spoon != null)
            {
                threeDModelsController.Spoon.SetActive(true);
            }
        }else if (response.model.Equals("lumispa"))
        {
            if (threeDModelsController.Lumispa != null)
            {
                threeDModelsController.Lumispa.SetActive(true);
            }
        }
        else if (response.model.Equals("globe"))
        {
            if (threeDModelsController.Globe != null)
            {
                threeDModelsController.Globe.SetActive(true);
            }
        } 
        else if (response.model.Equals("lybrnth"))
        {
            if (threeDModelsController.Lybrnth != null)
            {
                threeDModelsController.Lybrnth.SetActive(true);
            }
        } 
        else if (response.model.Equals("pol"))
        {
            if (threeDModelsController.pol != null)
            {
                threeDModelsController.pol.SetActive(true);
            }
        } 
        else if (response.model.Equals("Leprechaun"))
        {
            if (threeDModelsController.leprechaun != null)
            {
                threeDModelsController.leprechaun.SetActive(true);
            }
        }
        else if (response.model.Equals("george"))
        {
            if (threeDModelsController.George != null)
            {
                threeDModelsController.George.SetActive(true);
            }
        }
        else if (response.model.Equals("core"))
        {
            if (threeDModelsController.core != null)
            {
                threeDModelsController.core.SetActive(true);
            }
        }
        else if (response.model.Equals("v3"))
        {
            if (threeDModelsController.V3 != null)
            {
                threeDModelsController.V3.SetActive(true);
            }
        }
        else if (response.model.Equals("vslim1"))
        {
            if (threeDModelsController.vslim1 != null)
            {
                threeDModelsController.vslim1.SetActive(true);
            }
        }
        else if (response.model.Equals("vslim2"))
        {
            if (threeDModelsController.vslim2 != null)
            {
                threeDModelsController.vslim2.SetActive(true);
            }
        }
        else if (response.model.Equals("zombi"))
        {
            if (threeDModelsController.zombi != null)
            {
                threeDModelsController.zombi.SetActive(true);
            }
        }
        else if (response.model.Equals("car"))
        {
            if (threeDModelsController.car != null)
            {
                threeDModelsController.car.SetActive(true);
            }
        }
        else if (response.model.Equals("firework"))
        {
            if (threeDModelsController.Firework != null)
            {
                threeDModelsController.Firework.SetActive(true);
            }
        }
        else if (response.model.Equals("starWar"))
        {
            if (threeDModelsController.starWar != null)
            {
                threeDModelsController.starWar.SetActive(true);
            }
        }
        else if (response.model.Equals("lookin"))
        {
            if (threeDModelsController.insideView != null)
            {
                threeDModelsController.insideView.SetActive(true);
            }
        }
        else if (response.model.Equals("lookout"))
        {
            if (threeDModelsController.outsideView != null)
            {
                threeDModelsController.outsideView.SetActive(true);
            }
        }
        else if (response.model.Equals("molecular"))
        {
            if (threeDModelsController.molecular != null)
            {
                threeDModelsController.molecular.SetActive(true);
            }
        }
        else if (response.model.Equals("eternalbox"))
        {
            if (threeDModelsController.eternal_box != null)
            {
                threeDModelsController.eternal_box.SetActive(true);
            }
        }
        else if (response.model.Equals("eternalpacket"))
        {
            if (threeDModelsController.eternal_packet != null)
            {
                threeDModelsController.eternal_packet.SetActive(true);
            }
        }
        else if (response.model.Equals("neurobox"))
        {
            if (threeDModelsController.neuro_box != null)
            {
                threeDModelsController.neuro_box.SetActive(true);
            }
        }
        else if (response.model.Equals("vtoxbox"))
        {
            if (threeDModelsController.vtox_box != null)
            {
                threeDModelsController.vtox_box.SetActive(true);
            }
        }
        else if (response.model.Equals("renewbottle"))
        {
            if (threeDModelsController.renew_bottle != null)
            {
                threeDModelsController.renew_bottle.SetActive(true);
            }
        }
        else if (response.model.Equals("sleepbottle"))
        {
            if (threeDModelsController.sleep_bottle != null)
            {
                threeDModelsController.sleep_bottle.SetActive(true);
            }
        }
        else if (response.model.Equals("streetModel"))
        {
            if (threeDModelsController.streetModel != null)
            {
                threeDModelsController.streetModel.SetActive(true);
            }
        }
        else if (response.model.Equals("iphonex"))
        {
            if (threeDModelsController.iPhoneX != null)
            {
                threeDModelsController.iPhoneX.SetActive(true);
            }
        }
        else if (response.model.Equals("pumpkin"))
        {
            // Pumpkin and turkey also read response.audio. A null or empty value logs that default
            // audio will play. Otherwise the URL is handed to the model's component before the
            // object is activated.
            if (threeDModelsController.halloween)
            {
                string audioUrlLocal = response.audio;
                if (audioUrlLocal == null || audioUrlLocal == string.Empty)
                    Debug.LogError("There is no audio file came with the pumpkin model, so default audio will be played.");
                else
                    threeDModelsController.halloween.GetComponent<Halloween>().SetAudioURL(audioUrlLocal);
                
                threeDModelsController.halloween.SetActive(true);
            }
        }
        else if (response.model.Equals("turkey"))
        {
            if (threeDModelsController.turkey)
            {
                string audioUrlLocal = response.audio;
                if (audioUrlLocal == null || audioUrlLocal == string.Empty)
                {
                    Debug.LogError("There is no audio file came with the turkey model, so default audio will be played.");
                    // The turkey Animator's HasAudio flag is set to match whether an audio URL
                    // arrived. This happens before SetActive(true).
                    threeDModelsController.turkey.GetComponent<Animator>().SetBool("HasAudio", false);
                }
                else
                {
                    threeDModelsController.turkey.GetComponent<Animator>().SetBool("HasAudio", true);
                    threeDModelsController.turkey.GetComponent<Turkey>().SetAudioURL(audioUrlLocal);
                }

                threeDModelsController.turkey.SetActive(true);
            }
        }
        else if (response.model.Equals("plant"))
        {
            if (threeDModelsController.plant)
            {
                threeDModelsController.plant.SetActive(true);
            }
        }
        else
        {
            // Unknown model names show an error message and reset content through the
            // ApplicationManager found in the scene. No reset happens if none is found.
            MessageBox.PumpMessage("Content not found!  'error: TC951'", true);
            Debug.Log("'error: TC951' - We did not include the model in the hierarchy or missed the model name above.");
            ApplicationManager AP = FindObjectOfType<ApplicationManager>();
            if (AP)
                AP.ResetContent();
        }
    }

    /// <summary>
    /// Hides every assigned model that Enable3D can activate, whichever one was shown, so no model
    /// name is needed on tracking lost. Unity's bool conversion skips unassigned or destroyed
    /// objects. The BackButton turned on for 3d content is not reset here.
    /// </summary>
    private void Disable3D()
    {
        if (threeDModelsController.Olaf)
        {
            threeDModelsController.Olaf.SetActive(false);
        }

        if (threeDModelsController.Spoon)
        {
            threeDModelsController.Spoon.SetActive(false);
        }

        if (threeDModelsController.Lumispa)
        {
            threeDModelsController.Lumispa.SetActive(false);
        }

        if (threeDModelsController.Globe)
        {
            threeDModelsController.Globe.SetActive(false);
        }

        if (threeDModelsController.Lybrnth)
        {
            threeDModelsController.Lybrnth.SetActive(false);
        }

        if (threeDModelsController.leprechaun)
        {
            threeDModelsController.leprechaun.SetActive(false);
        }

        if (threeDModelsController.George)
        {
            threeDModelsController.George.SetActive(false);
        }

        if (threeDModelsController.Firework)
        {
            threeDModelsController.Firework.SetActive(false);
        }

        if (threeDModelsController.vslim2)
        {
            threeDModelsController.vslim2.SetActive(false);
        }

        if (threeDModelsController.vslim1)
        {
            threeDModelsController.vslim1.SetActive(false);
        }

        if (threeDModelsController.V3)
        {
            threeDModelsController.V3.SetActive(false);
        }

        if (threeDModelsController.core)
        {
            threeDModelsController.core.SetActive(false);
        }

       
        if (threeDModelsController.car)
        {
            threeDModelsController.car.SetActive(false);
        }

        if (threeDModelsController.zombi)
        {
            threeDModelsController.zombi.SetActive(false);
        }

        if (threeDModelsController.starWar)
        {
            threeDModelsController.starWar.SetActive(false);
        }

        if (threeDModelsController.neuro_box)
        {
            threeDModelsController.neuro_box.SetActive(false);
        }

        if (threeDModelsController.renew_bottle)
        {
            threeDModelsController.renew_bottle.SetActive(false);
        }

        if (threeDModelsController.sleep_bottle)
        {
            threeDModelsController.sleep_bottle.SetActive(false);
        }

        if (threeDModelsController.vtox_box)
        {
            threeDModelsController.vtox_box.SetActive(false);
        }

        if (threeDModelsController.eternal_packet)
        {
            threeDModelsController.eternal_packet.SetActive(false);
        }

        if (threeDModelsController.eternal_box)
        {
            threeDModelsController.eternal_box.SetActive(false);
        }

        if (threeDModelsController.streetModel)
        {
            threeDModelsController.streetModel.SetActive(false);
        }

        if (threeDModelsController.iPhoneX)
        {
            threeDModelsController.iPhoneX.SetActive(false);
        }

        if (threeDModelsController.halloween)
        {
            threeDModelsController.halloween.SetActive(false);
        }

        if (threeDModelsController.plant)
        {
            threeDModelsController.plant.SetActive(false);
        }
        
        if (threeDModelsController.insideView)
        {
            threeDModelsController.insideView.SetActive(false);
        }

        if (threeDModelsController.outsideView)
        {
            threeDModelsController.outsideView.SetActive(false);
        }

        if(threeDModelsController.turkey)
        {
            threeDModelsController.turkey.SetActive(false);
        }

        if (threeDModelsController.molecular)
        {
            threeDModelsController.molecular.SetActive(false);
        }

        if (threeDModelsController.pol)
        {
            threeDModelsController.pol.SetActive(false);
        }
    }

    /// <summary>
    /// Full-screen video and gif content go through InitializeFullScreenVideo.
    /// </summary>
    private void EnableFullScreenVideo(JsonResponse response)
    {
        InitializeFullScreenVideo(response);
    }
    
    /// <summary>
    /// Full-screen YouTube content is set up by InitializeYouTubeFullscreen.
    /// </summary>
    private void EnableYoutubeFull(JsonResponse response)
    {
        InitializeYouTubeFullscreen(response);
    }

    /// <summary>
    /// The source is response.video only when it is non-null and arContentUrl is null. Otherwise it
    /// is arContentUrl, even if that is null. For example, video "v" with arContentUrl "a" plays
    /// "a". The same URL and website go to videoButtonsController.
    /// </summary>
    private void InitializeVideo(JsonResponse response)
    {
        Debug.LogError(response.video + "---" + response.arContentUrl);
        if (response.video != null && response.arContentUrl == null)
        {
            videoButtonsController.InitializeVideoUrls(response.video, response.website);
            videoController.ClipURL = response.video;
        }
            
        else
        {
            videoButtonsController.InitializeVideoUrls(response.arContentUrl, response.website);
            videoController.ClipURL = response.arContentUrl;
        }
            
        videoController.gameObject.SetActive(true);
        // A video that loaded during an earlier detection passes false to DisableMeshRenderer and
        // hides its video child. DeInitializeVideo shows that child again.
        if (videoController.VideoLoaded)
        {
            Utility.DisableMeshRenderer(false, videoController.gameObject);
            videoController.video.gameObject.SetActive(false);
        }

        Utility.setScaleAndPositionValues(response, videoController.gameObject);
        
        videoController.gameObject.GetComponent<AspectRatioController>().setScale(false);
        // Play/pause, mute and expand are shown or hidden together, following ShowControls.
        if (videoController.ShowControls)
        {
            videoController.PlayPause.SetActive(true);
            videoController.MuteUnmute.SetActive(true);
            videoController.Expand.SetActive(true);
        }
        else
        {
            videoController.PlayPause.SetActive(false);
            videoController.MuteUnmute.SetActive(false);
            videoController.Expand.SetActive(false);
        }
    }

    /// <summary>
    /// Public entry point for playing a URL full screen. The recording controls are cleared, the
    /// URL is set, and transform values are applied with no response before activation.
    /// </summary>
    public void InitializeLocalFullScreenVideo(string url)
    {
            DisableRecordingControls();
            DisableMinimizedRecordingControls();
            
            videoController.ClipURL = url;
            Utility.setScaleAndPositionValues(null, videoController.gameObject);        
            videoController.gameObject.SetActive(true);
    }

    /// <summary>
    /// Shared teardown for several content types. A loaded video is kept: aspect scale set to true,
    /// video child shown, controls hidden. One that has not loaded is hidden, its isAttachedVideo
    /// flag is cleared and the recording controls are reset. Listing flags are left for callers to
    /// clear.
    /// </summary>
    void DeInitializeVideo()
    {
        if (videoController.VideoLoaded)
        {
            videoController.gameObject.GetComponent<AspectRatioController>().setScale(true);

            videoController.video.gameObject.SetActive(true);
            videoController.PlayPause.SetActive(false);
            videoController.MuteUnmute.SetActive(false);
            videoController.Expand.SetActive(false);
        }
        else
        {
            videoController.gameObject.SetActive(false);
            videoController.isAttachedVideo = false;
            DisableRecordingControls();
            DisableMinimizedRecordingControls();
        }
    }


    /// <summary>
    /// Follows the same steps as InitializeVideo for YouTubevideoController but sets no URL. The
    /// loaded check, the transform values, the aspect scale and the ShowControls toggling are all
    /// kept.
    /// </summary>
    void InitializeYoutubeVideo(JsonResponse response)
    {
        YouTubevideoController.gameObject.SetActive(true);
        if (YouTubevideoController.VideoLoaded)
        {
            Debug.LogError("asdasdasasdasd");
            Utility.DisableMeshRenderer(false, YouTubevideoController.gameObject);
            YouTubevideoController.video.gameObject.SetActive(false);
        }

        Utility.setScaleAndPositionValues(response, YouTubevideoController.gameObject);
        YouTubevideoController.gameObject.GetComponent<AspectRatioController>().setScale(false);
        if (YouTubevideoController.ShowControls)
        {
            YouTubevideoController.PlayPause.SetActive(true);
            YouTubevideoController.MuteUnmute.SetActive(true);
            YouTubevideoController.Expand.SetActive(true);
        }
        else
        {
            YouTubevideoController.PlayPause.SetActive(false);
            YouTubevideoController.MuteUnmute.SetActive(false);
            YouTubevideoController.Expand.SetActive(false);
        }
    }

    /// <summary>
    /// Acts only when the player has not loaded, so a loaded full-screen player keeps running after
    /// tracking is lost. The minimized controls are hidden and the scan button is shown directly,
    /// without going through DisableRecordingControls.
    /// </summary>
    void DeInitializeYouTubeVideo()
    {
        if (!youtubePlayer.isVideoLoaded)
        {
            youtubePlayer.gameObject.SetActive(false);
            DisableMinimizedRecordingControls();
            ScanButton.SetActive(true);
        }
    }


    /// <summary>
    /// Same URL rule as InitializeVideo. Unlike InitializeVideo, it skips the already-loaded
    /// handling and the ShowControls toggling.
    /// </summary>
    void InitializeFullScreenVideo(JsonResponse response)
    {
        if (response.video != null && response.arContentUrl == null)
        {
            videoButtonsController.InitializeVideoUrls(response.video, response.website);
            videoController.ClipURL = response.video;
        }
        else
        {
            Debug.LogError("asdas");
            videoButtonsController.InitializeVideoUrls(response.arContentUrl, response.website);
            videoController.ClipURL = response.arContentUrl;
        }
           
        videoController.gameObject.SetActive(true);

        Utility.setScaleAndPositionValues(response, videoController.gameObject);
        
        videoController.gameObject.GetComponent<AspectRatioController>().setScale(false);
    }

    /// <summary>
    /// Full-screen mode sets the opposite player flags from EnableYoutubeVideo: controls shown,
    /// full screen, not on the 2D plane. It always passes true to DisableMeshRenderer before
    /// activating.
    /// </summary>
    void InitializeYouTubeFullscreen(JsonResponse response)
    {
        youtubePlayer.youtubeUrl = response.arContentUrl;
        youtubePlayer.showPlayerControls = true;
        youtubePlayer.isFullScreen = true;
        youtubePlayer.is2DPlane = false;
        
        Utility.DisableMeshRenderer(true, youtubePlayer.gameObject);
        youtubePlayer.gameObject.SetActive(true);
    }
}
