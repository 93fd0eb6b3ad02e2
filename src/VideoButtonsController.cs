/*
 * Drives the small on-marker video control panel. It binds to the VideoPlayer on the AudioSource's
 * object, keeps the play/pause and sound icons and the local paused and muted flags in step with
 * its clicks, and shares panel visibility through videoController.ShowControls on the trackables
 * controller. The expand methods read the chosen player's texture aspect, open the fullscreen
 * overlay with that aspect, and deactivate this panel, which runs OnDisable and clears
 * ShowControls. The icons use observer variants whenever IsObserverInteractive is set.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

public class VideoButtonsController : MonoBehaviour
{
    public Sprite muteSprite;
    public Sprite soundSprite;
    public Sprite pauseSprite;
    public Sprite playSprite;
    public Sprite pauseSpriteObserver;
    public Sprite playSpriteObserver;
    public Image soundButton;
    public Image playpauseButton;
    private string videoUrl = string.Empty;
    private string websiteUrl = string.Empty;
    public GameObject ButtonsPanel;
    public AudioSource AS;
    /// <summary>
    /// Overwritten in OnEnable by the VideoPlayer found on AS's GameObject, so any value set in the
    /// inspector is replaced.
    /// </summary>
    public VideoPlayer AttacedPlayer;
    /// <summary>
    /// Starts false and is flipped only by SoundButtonClick.
    /// </summary>
    private bool muted;
    private bool paused;


    public void InitializeVideoUrls(string videoUrl, string websiteUrl)
    {
        this.videoUrl = videoUrl;
        this.websiteUrl = websiteUrl;
    }

    private void OnEnable()
    {
        // AS and the player must be on the same GameObject, or GetComponent finds nothing and the
        // isPlaying read below fails.
        AttacedPlayer = (AS).gameObject.GetComponent<VideoPlayer>();
        paused = !AttacedPlayer.isPlaying;
        // Both branches write back the value just read, so the panel simply follows the shared
        // ShowControls flag.
        if (GenericSingletonClass<ApplicationManager>.Instance.TrackablesEventController.videoController.ShowControls)
        {
            ButtonsPanel.SetActive(true);
            GenericSingletonClass<ApplicationManager>.Instance.TrackablesEventController.videoController.ShowControls = true;
        }
        else
        {
            ButtonsPanel.SetActive(false);
            GenericSingletonClass<ApplicationManager>.Instance.TrackablesEventController.videoController.ShowControls = false;
        }
        if (AttacedPlayer.isPlaying){
            playpauseButton.sprite = GenericSingletonClass<ApplicationManager>.Instance.TrackablesEventController.IsObserverInteractive ? pauseSpriteObserver : pauseSprite;
        }
        else
        {
            playpauseButton.sprite = GenericSingletonClass<ApplicationManager>.Instance.TrackablesEventController.IsObserverInteractive ? playSpriteObserver : playSprite;
        }
        // Volume 0 shows soundSprite and any other volume shows muteSprite, the same pairing
        // SoundButtonClick uses.
        if (AS.volume == 0)
        {
            soundButton.sprite = soundSprite;
        }
        else
        {
            soundButton.sprite = muteSprite;
        }
    }

    /// <summary>
    /// Runs once, after the first OnEnable; in observer mode it also gives the button a fixed
    /// 260x260 size.
    /// </summary>
    void Start() {
        if (AttacedPlayer.isPlaying)
        {
            playpauseButton.sprite = GenericSingletonClass<ApplicationManager>.Instance.TrackablesEventController.IsObserverInteractive ? pauseSpriteObserver : pauseSprite;
        }
        else
        {
            playpauseButton.sprite = GenericSingletonClass<ApplicationManager>.Instance.TrackablesEventController.IsObserverInteractive ? playSpriteObserver : playSprite;
        }
        if (GenericSingletonClass<ApplicationManager>.Instance.TrackablesEventController.IsObserverInteractive)
        {
            playpauseButton.GetComponent<RectTransform>().sizeDelta = new Vector2(260, 260);
        }
    }

    private void OnDisable()
    {
        // Disabling always clears the shared flag, so the next enable starts with the panel hidden
        // unless something sets the flag in between.
        GenericSingletonClass<ApplicationManager>.Instance.TrackablesEventController.videoController.ShowControls = false;
    }

    /// <summary>
    /// Flips the panel and the shared flag together, treating the flag, not the panel's active
    /// state, as the source of truth.
    /// </summary>
    public void ClickBeahvior()
    {
        if (!GenericSingletonClass<ApplicationManager>.Instance.TrackablesEventController.videoController.ShowControls)
        {
            ButtonsPanel.SetActive(true);
            GenericSingletonClass<ApplicationManager>.Instance.TrackablesEventController.videoController.ShowControls = true;
        }
        else
        {
            ButtonsPanel.SetActive(false);
            GenericSingletonClass<ApplicationManager>.Instance.TrackablesEventController.videoController.ShowControls = false;
        }
    }

    public void SoundButtonClick()
    {
        // Volume toggles between exactly 0 and 1, so any volume set elsewhere is replaced on the
        // next tap.
        if (!muted)
        {
            AS.volume = 0;
            soundButton.sprite = soundSprite;
            muted = true;
        }
        else
        {
            AS.volume = 1;
            soundButton.sprite = muteSprite;
            muted = false;
        }
    }

    public void PlayButtonClicked()
    {
        // Resuming also hides the panel and clears the shared flag, while pausing leaves the panel
        // up.
        if (!paused)
        {
            AttacedPlayer.Pause();
            playpauseButton.sprite = GenericSingletonClass<ApplicationManager>.Instance.TrackablesEventController.IsObserverInteractive ? playSpriteObserver : playSprite;
            paused = true;
        }
        else
        {
            AttacedPlayer.Play();
            playpauseButton.sprite = GenericSingletonClass<ApplicationManager>.Instance.TrackablesEventController.IsObserverInteractive ? pauseSpriteObserver : pauseSprite;
            paused = false;
            ButtonsPanel.SetActive(false);
            GenericSingletonClass<ApplicationManager>.Instance.TrackablesEventController.videoController.ShowControls = false;
        }
    }

    public void ExpandVideo()
    {
        // Width divided by height of the player's current texture; for example, 1920x1080 gives
        // about 1.78. The texture must already exist for this read to succeed.
        float ratio = (float)GenericSingletonClass<ApplicationManager>.Instance.TrackablesEventController.videoController.GetComponent<VideoPlayer>().texture.width / (float)GenericSingletonClass<ApplicationManager>.Instance.TrackablesEventController.videoController.GetComponent<VideoPlayer>().texture.height;
        // The overlay is activated before its aspect ratio is set, and this panel is deactivated
        // last, which runs OnDisable.
        GenericSingletonClass<ApplicationManager>.Instance.TrackablesEventController.FullscreenVideo.SetActive(true);
        GenericSingletonClass<ApplicationManager>.Instance.TrackablesEventController.videoController.FullScreenVideo.GetComponent<AspectRatioFitter>().aspectRatio = ratio;
        this.gameObject.SetActive(false);
    }

    public void ExpandYouTubeVideo() {
        // Works like ExpandVideo, but reads and sizes the YouTube controller's player and
        // fullscreen image.
        float ratio = (float)GenericSingletonClass<ApplicationManager>.Instance.TrackablesEventController.YouTubevideoController.GetComponent<VideoPlayer>().texture.width / (float)GenericSingletonClass<ApplicationManager>.Instance.TrackablesEventController.YouTubevideoController.GetComponent<VideoPlayer>().texture.height;
        GenericSingletonClass<ApplicationManager>.Instance.TrackablesEventController.FullscreenVideo.SetActive(true);
        GenericSingletonClass<ApplicationManager>.Instance.TrackablesEventController.YouTubevideoController.FullScreenVideo.GetComponent<AspectRatioFitter>().aspectRatio = ratio;
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Pauses and shows the play icon without changing panel visibility, and keeps paused in step
    /// for the next PlayButtonClicked.
    /// </summary>
    public void PauseVideo()
    {
        AttacedPlayer.Pause();
        playpauseButton.sprite = GenericSingletonClass<ApplicationManager>.Instance.TrackablesEventController.IsObserverInteractive ? playSpriteObserver : playSprite;
        paused = true;
    }
}
