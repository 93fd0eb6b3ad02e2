/*
 * Runs the fullscreen video overlay. When enabled, it hides a set of other objects and picks the
 * regular or the YouTube player from the cloud response type. It then mirrors that player's state
 * into a play/pause icon, a progress bar counted in frames, and minute:second labels. Each frame,
 * Update hides the controls after two seconds unless the seek bar is being touched, forces them
 * back while the player is at frame 10 or below, and refreshes the bar and the current time. Taps
 * toggle the controls, the seek-bar handlers move the player, and disabling restores the hidden
 * objects.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.Video;
using UnityEngine.EventSystems;
public class FullscreenVideoController : MonoBehaviour, IPointerClickHandler
{
    /// <summary>
    /// Objects switched off in OnEnable and switched back on in OnDisable, whatever state they had
    /// before.
    /// </summary>
    public GameObject[] objectsToOff;
    public GameObject fullscreenControls;
    public GameObject exitButton;
    public GameObject BackButton;
    public Image PlayPauseButton;
    public Sprite PlayImage;
    public Sprite PauseImage;
    public Sprite PlayImageObserver;
    public Sprite PauseImageObserver;
    public Slider progressBar;
    public Text TotalFramesCount;
    public Text currentTime;
    /// <summary>
    /// Kept in step with fullscreenControls by ShowControls and HideControls; the click toggles
    /// read it to choose the next state.
    /// </summary>
    public bool ControlsVisible;
    public WebsiteButtonController webButton;
    /// <summary>
    /// Frame count of the selected player, cached in OnEnable and used as the slider maximum and
    /// for the total time label.
    /// </summary>
    private int totalFrames;
    /// <summary>
    /// Seconds since the controls were last shown or the seek bar was released; once it reaches 2,
    /// Update hides the controls.
    /// </summary>
    private float VisibleTime;
    /// <summary>
    /// Local play state used by PlayPause; it is set from isPlaying in OnEnable and afterwards
    /// flipped only by PlayPause.
    /// </summary>
    private bool paused;
    /// <summary>
    /// True while the seek bar is being dragged, which holds off the auto-hide in Update.
    /// </summary>
    private bool touching;
    public GameObject youtubeCustomButton;

    void Awake()
    {
        // Awake runs once, so for youtube_video_full_screen the website button is set up before
        // the first OnEnable; CheckWebsitePresent repeats this for every type on each enable.
        if (SimpleCloudHandler.jsonResponse.type.Equals("youtube_video_full_screen"))
        {
            if (SimpleCloudHandler.jsonResponse.website != null)
            {
                webButton.gameObject.SetActive(true);
                webButton.url = SimpleCloudHandler.jsonResponse.website;
            }
        }
    }

	void OnEnable ()
    {
        // && binds tighter than ||, so arContentUrl is compared only for type local. The exit
        // button is hidden for video_full_screen, for youtube_video_full_screen, and for local
        // with arContentUrl boom; every other case shows it.
        if (SimpleCloudHandler.jsonResponse.type.Equals("video_full_screen") || SimpleCloudHandler.jsonResponse.type.Equals("youtube_video_full_screen") || SimpleCloudHandler.jsonResponse.type.Equals("local") && SimpleCloudHandler.jsonResponse.arContentUrl.Equals("boom"))
        {
            exitButton.SetActive(false);

        }
        else {
            exitButton.SetActive(true);
        }
        // ShowControls resets the timer, so the controls stay up for at least two seconds after
        // entering.
        ShowControls();
        foreach (GameObject ob in objectsToOff)
        {
            ob.SetActive(false);
        }
        // Both YouTube types use YouTubevideoController's player and every other type uses
        // videoController's; this same test picks the player in every method of this class.
        if (SimpleCloudHandler.jsonResponse.type != "youtube_video" && SimpleCloudHandler.jsonResponse.type != "youtube_video_full_screen") {
            totalFrames = (int)GenericSingletonClass<ApplicationManager>.Instance.TrackablesEventController.videoController.attachedPlayer.frameCount;
            if (GenericSingletonClass<ApplicationManager>.Instance.TrackablesEventController.videoController.attachedPlayer.isPlaying)
            {
                // Observer sprites are used whenever IsObserverInteractive is set; the icon shows
                // the next action, pause while playing and play while stopped.
                PlayPauseButton.sprite = GenericSingletonClass<ApplicationManager>.Instance.TrackablesEventController.IsObserverInteractive ? PauseImageObserver : PauseImage;
                paused = false;
            }
            else {
                PlayPauseButton.sprite = GenericSingletonClass<ApplicationManager>.Instance.TrackablesEventController.IsObserverInteractive ? PlayImageObserver : PlayImage;
                paused = true;
            }
        }
        else {
             // This branch mirrors the regular one against the YouTube controller's player.
             totalFrames = (int)GenericSingletonClass<ApplicationManager>.Instance.TrackablesEventController.YouTubevideoController.attachedPlayer.frameCount;
        if (GenericSingletonClass<ApplicationManager>.Instance.TrackablesEventController.YouTubevideoController.attachedPlayer.isPlaying)
        {
            PlayPauseButton.sprite = GenericSingletonClass<ApplicationManager>.Instance.TrackablesEventController.IsObserverInteractive ? PauseImageObserver : PauseImage;
                paused = false;
        }
        else {
            PlayPauseButton.sprite = GenericSingletonClass<ApplicationManager>.Instance.TrackablesEventController.IsObserverInteractive ? PlayImageObserver : PlayImage;
                paused = true;
        }
        }
        
        // The slider runs in frames, so Update can assign the player's current frame to it
        // directly.
        progressBar.maxValue = totalFrames;
        VideoTotalTime();
        CheckWebsitePresent();
	}

    void Start() {
        // The observer icon follows the player that OnEnable read for this type.
        if (GenericSingletonClass<ApplicationManager>.Instance.TrackablesEventController.IsObserverInteractive) {
            // In observer mode the play/pause button is also given a fixed size; Start runs once,
            // after the first OnEnable.
            PlayPauseButton.GetComponent<RectTransform>().sizeDelta = new Vector2(212.6f, 237.8f);
            if ((SimpleCloudHandler.jsonResponse.type != "youtube_video" && SimpleCloudHandler.jsonResponse.type != "youtube_video_full_screen" ? GenericSingletonClass<ApplicationManager>.Instance.TrackablesEventController.videoController.attachedPlayer : GenericSingletonClass<ApplicationManager>.Instance.TrackablesEventController.YouTubevideoController.attachedPlayer).isPlaying)
            {
                PlayPauseButton.sprite = PauseImageObserver;
            }
            else {
                PlayPauseButton.sprite = PlayImageObserver;
            }
        }
    }
	
    void OnDisable()
    {
        // HideControls checks fullscreenControls before deactivating it, and it clears
        // ControlsVisible either way.
        HideControls();
        foreach (GameObject ob in objectsToOff)
        {
            ob.SetActive(true);
        }
        // The button is hidden unconditionally here; the next OnEnable shows it again through
        // CheckWebsitePresent if a website is set.
        webButton.gameObject.SetActive(false);
    }

	void Update ()
    {
        // The timer grows every frame; ShowControls and StopTouchingSeekBarHandle reset it to 0.
        VisibleTime += Time.deltaTime;
        // For example, controls shown at time 0 hide once 2 seconds have passed; during a seek-bar
        // drag they stay however long it takes.
        if (VisibleTime >= 2 && !touching)
        {
            HideControls();
        }
        if (SimpleCloudHandler.jsonResponse.type != "youtube_video" && SimpleCloudHandler.jsonResponse.type != "youtube_video_full_screen")
        {
            // At frame 10 or below the controls are shown again every frame, which also resets the
            // timer, so they cannot auto-hide until playback passes frame 10.
            if (GenericSingletonClass<ApplicationManager>.Instance.TrackablesEventController.videoController.attachedPlayer.frame <= 10)
            {
                ShowControls();
            }
        }

        else {
            if (GenericSingletonClass<ApplicationManager>.Instance.TrackablesEventController.YouTubevideoController.attachedPlayer.frame <= 10)
            {
                ShowControls();
            }
        }
        if (SimpleCloudHandler.jsonResponse.type != "youtube_video" && SimpleCloudHandler.jsonResponse.type != "youtube_video_full_screen")
        {
            // The bar follows the player each frame, after the visibility checks above.
            progressBar.value = GenericSingletonClass<ApplicationManager>.Instance.TrackablesEventController.videoController.attachedPlayer.frame;
        }
        else {
            progressBar.value = GenericSingletonClass<ApplicationManager>.Instance.TrackablesEventController.YouTubevideoController.attachedPlayer.frame;
        }
        // The current time label is refreshed every frame from the player's frame and frame rate.
        VideoCurrentTime();
	}

    public void OnPointerClick(PointerEventData eventData)
    {
        // A click on this object flips the controls; OnBlackBGClick does the same for the
        // background.
        if (!ControlsVisible) {
            ShowControls();
            ControlsVisible = true;
        }
        else {
            HideControls();
            ControlsVisible = false;
        }
    }
    public void OnBlackBGClick() {
        if (!ControlsVisible) {
            ShowControls();
            ControlsVisible = true;
        }
        else {
            HideControls();
            ControlsVisible = false;
        }
    }
    private bool IsPointerOverUIObject()
    {
        // A pointer event is built at the current mouse position so that every event-system
        // raycaster can be queried; any hit counts as true.
        PointerEventData eventDataCurrentPosition = new PointerEventData(UnityEngine.EventSystems.EventSystem.current);
        eventDataCurrentPosition.position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        List<RaycastResult> results = new List<RaycastResult>();
        UnityEngine.EventSystems.EventSystem.current.RaycastAll(eventDataCurrentPosition, results);
        return results.Count > 0;
    }

    /// <summary>
    /// Minutes and seconds become zero-padded strings before formatting. For example, 125 seconds
    /// gives 02:05, and 6000 seconds gives 100:00.
    /// </summary>
    private string FormatSeconds(int elapsed)
    {
        String Minutes = Mathf.Floor((elapsed / 60)).ToString("00");
        String Seconds = Mathf.Floor((elapsed % 60)).ToString("00");
        return String.Format("{0:0}:{1:00}", Minutes, Seconds);
    }

    private void VideoTotalTime()
    {
        if (SimpleCloudHandler.jsonResponse.type != "youtube_video" && SimpleCloudHandler.jsonResponse.type != "youtube_video_full_screen")
        {
            // Total seconds are frames divided by frame rate, floored; for example, 3000 frames at
            // 30 fps gives 100 seconds, shown as 01:40.
            int totalTime = Mathf.FloorToInt(totalFrames / GenericSingletonClass<ApplicationManager>.Instance.TrackablesEventController.videoController.attachedPlayer.frameRate);
            TotalFramesCount.text = FormatSeconds(totalTime);
        }
        else
        {
            int totalTime = Mathf.FloorToInt(totalFrames / GenericSingletonClass<ApplicationManager>.Instance.TrackablesEventController.YouTubevideoController.attachedPlayer.frameRate);
            TotalFramesCount.text = FormatSeconds(totalTime);
        }
    }

    private void VideoCurrentTime()
    {
        if (SimpleCloudHandler.jsonResponse.type != "youtube_video" && SimpleCloudHandler.jsonResponse.type != "youtube_video_full_screen") {
            // frame is a long and frameRate a float, so the division is done in floating point and
            // then floored; for example, frame 95 at 30 fps shows 00:03.
            int totalTime = Mathf.FloorToInt(GenericSingletonClass<ApplicationManager>.Instance.TrackablesEventController.videoController.attachedPlayer.frame / GenericSingletonClass<ApplicationManager>.Instance.TrackablesEventController.videoController.attachedPlayer.frameRate);
            currentTime.text = FormatSeconds(totalTime);
        }

        else {
            int totalTime = Mathf.FloorToInt(GenericSingletonClass<ApplicationManager>.Instance.TrackablesEventController.YouTubevideoController.attachedPlayer.frame / GenericSingletonClass<ApplicationManager>.Instance.TrackablesEventController.YouTubevideoController.attachedPlayer.frameRate);
            currentTime.text = FormatSeconds(totalTime);
        }
    }

    private void HideControls()
    {
        // Unity's object truth test skips a missing or destroyed panel, while ControlsVisible is
        // still set to false.
        if (fullscreenControls)
        {
            fullscreenControls.SetActive(false);
        }
        ControlsVisible = false;
    }

    private void ShowControls()
    {
        // Resetting the timer gives a fresh two-second window before Update hides the controls
        // again.
        VisibleTime = 0;
        fullscreenControls.SetActive(true);
        ControlsVisible = true;
    }

    private void CheckWebsitePresent() {
        // Only a null website leaves the button as OnDisable left it, which is hidden.
        if (SimpleCloudHandler.jsonResponse.website != null) {
            webButton.gameObject.SetActive(true);
            webButton.url = SimpleCloudHandler.jsonResponse.website;
        }

    }

    /// <summary>
    /// Slider callback: it marks a drag in progress, so Update keeps the controls up, and it seeks
    /// to the slider value.
    /// </summary>
    public void SetFrameBySlider() {
        touching = true;
        JumpToFrame(progressBar.value);
    }

    /// <summary>
    /// Called when the seek bar is released; it restarts the two-second window and allows auto-hide
    /// again.
    /// </summary>
    public void StopTouchingSeekBarHandle() {
        VisibleTime = 0;
        touching = false;
    }

    /// <summary>
    /// The float slider value is cast down to a whole frame; for example, 120.7 seeks to frame 120.
    /// </summary>
    public void JumpToFrame(float frame)
    {
        if (SimpleCloudHandler.jsonResponse.type != "youtube_video" && SimpleCloudHandler.jsonResponse.type != "youtube_video_full_screen")
        {
            GenericSingletonClass<ApplicationManager>.Instance.TrackablesEventController.videoController.attachedPlayer.frame = (long)frame;
        }
        else
        {
            GenericSingletonClass<ApplicationManager>.Instance.TrackablesEventController.YouTubevideoController.attachedPlayer.frame = (long)frame;
        }
    }

    public void ExitFullScreen()
    {
        // For the two full-screen types the whole content is reset. For other types the overlay is
        // closed, the in-scene video object is turned back on, and the controller's mesh renderer
        // is turned off if it has one.
        if (SimpleCloudHandler.jsonResponse.type != "youtube_video" && SimpleCloudHandler.jsonResponse.type != "youtube_video_full_screen")
        {
            if (SimpleCloudHandler.jsonResponse.type.Equals("video_full_screen"))
            {
                GenericSingletonClass<ApplicationManager>.Instance.ResetContent();
            }
            else {
                GenericSingletonClass<ApplicationManager>.Instance.TrackablesEventController.FullscreenVideo.SetActive(false);
                GenericSingletonClass<ApplicationManager>.Instance.TrackablesEventController.videoController.video.gameObject.SetActive(true);
                MeshRenderer mesh = GenericSingletonClass<ApplicationManager>.Instance.TrackablesEventController.videoController.GetComponent<MeshRenderer>();
                if (mesh)
                {
                    mesh.enabled = false;
                }
            }
        }
        else {
            if (SimpleCloudHandler.jsonResponse.type.Equals("youtube_video_full_screen"))
            {
                GenericSingletonClass<ApplicationManager>.Instance.ResetContent();
            }
            else {
                GenericSingletonClass<ApplicationManager>.Instance.TrackablesEventController.FullscreenVideo.SetActive(false);
                GenericSingletonClass<ApplicationManager>.Instance.TrackablesEventController.YouTubevideoController.video.gameObject.SetActive(true);
                // youtubeCustomButton, which the YouTube expand tap hides, is shown again only on
                // this path.
                youtubeCustomButton.SetActive(true);
                    MeshRenderer mesh = GenericSingletonClass<ApplicationManager>.Instance.TrackablesEventController.YouTubevideoController.GetComponent<MeshRenderer>();
                if (mesh)
                {
                    mesh.enabled = false;
                }
            }
        }
        
    }

    /// <summary>
    /// The toggle acts on the local paused flag, not on the player's isPlaying, and swaps the icon
    /// to show the next action.
    /// </summary>
    public void PlayPause() {
        if (SimpleCloudHandler.jsonResponse.type != "youtube_video" && SimpleCloudHandler.jsonResponse.type != "youtube_video_full_screen") {
            if (paused)
            {
                GenericSingletonClass<ApplicationManager>.Instance.TrackablesEventController.videoController.attachedPlayer.Play();
                PlayPauseButton.sprite = GenericSingletonClass<ApplicationManager>.Instance.TrackablesEventController.IsObserverInteractive ? PauseImageObserver : PauseImage;
                paused = false;
            }
            else {
                GenericSingletonClass<ApplicationManager>.Instance.TrackablesEventController.videoController.attachedPlayer.Pause();
                PlayPauseButton.sprite = GenericSingletonClass<ApplicationManager>.Instance.TrackablesEventController.IsObserverInteractive ? PlayImageObserver : PlayImage;
                paused = true;
            }
        }
        else {
            if (paused)
            {
                GenericSingletonClass<ApplicationManager>.Instance.TrackablesEventController.YouTubevideoController.attachedPlayer.Play();
                PlayPauseButton.sprite = GenericSingletonClass<ApplicationManager>.Instance.TrackablesEventController.IsObserverInteractive ? PauseImageObserver : PauseImage;
                paused = false;
            }
            else {
                GenericSingletonClass<ApplicationManager>.Instance.TrackablesEventController.YouTubevideoController.attachedPlayer.Pause();
                PlayPauseButton.sprite = GenericSingletonClass<ApplicationManager>.Instance.TrackablesEventController.IsObserverInteractive ? PlayImageObserver : PlayImage;
                paused = true;
            }
        }
    }
}
