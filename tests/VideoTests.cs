/*
 * Checks the video controls: the buttons on the tracked image, the expand button that opens full
 * screen, and the full-screen player with its times, seek bar and controls that hide themselves.
 * Frames are stepped at the default 1/30 s, so 30 frames make one second of the timers under test.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using Xunit;

public class VideoTests : SceneTest
{
    /// <summary>
    /// The player is read fresh from the video controller on each use.
    /// </summary>
    VideoPlayer Player { get { return tc.videoController.attachedPlayer; } }

    // Video buttons on the image.
    [Fact]
    public void VideoButtonsToggleControlsSoundAndPlayback()
    {
        Scan("{'type':'video','arContentUrl':'v.mp4'}");
        Until(() => tc.videoController.VideoLoaded);
        Lose();
        VideoButtonsController b = tc.videoButtonsController;
        Assert.True(b.ButtonsPanel.activeSelf);
        // Each ClickBeahvior toggles the button panel and ShowControls follows it.
        b.ClickBeahvior();
        Assert.False(b.ButtonsPanel.activeSelf);
        b.ClickBeahvior();
        Assert.True(b.ButtonsPanel.activeSelf);
        Assert.True(tc.videoController.ShowControls);
        // The first sound click mutes, and the button then shows the sound sprite so the user can
        // turn sound back on.
        b.SoundButtonClick();
        Assert.Equal(0, b.AS.volume);
        Assert.Same(b.soundSprite, b.soundButton.sprite);
        b.SoundButtonClick();
        Assert.Same(b.muteSprite, b.soundButton.sprite);
        b.PlayButtonClicked();
        Assert.False(Player.isPlaying);
        Assert.Same(b.playSprite, b.playpauseButton.sprite);
        // Resuming playback also hides the button panel.
        b.PlayButtonClicked();
        Assert.True(Player.isPlaying);
        Assert.False(b.ButtonsPanel.activeSelf);
        b.PauseVideo();
        Assert.False(Player.isPlaying);
    }

    [Fact]
    public void TappingExpandOpensFullScreenAndTheYoutubePathHidesItsCustomButton()
    {
        Scan("{'type':'video','arContentUrl':'v.mp4'}");
        Assert.True(tc.videoController.Expand.activeSelf);
        Assert.Equal(0.4f, tc.videoController.Expand.transform.position.x, 4);
        Until(() => tc.videoController.VideoLoaded);
        tc.videoController.Expand.SendMessage("OnMouseDown");
        Assert.True(tc.FullscreenVideo.activeSelf);
        // The full-screen fitter takes its aspect from the default 1280x720 clip.
        Assert.Equal(1280f / 720, tc.videoController.FullScreenVideo.GetComponent<AspectRatioFitter>().aspectRatio, 4);
        Assert.False(tc.videoController.video.activeSelf);
        Assert.True(scene.fullscreenVideo.exitButton.activeSelf);
        scene.fullscreenVideo.PlayPause();
        scene.fullscreenVideo.ExitFullScreen();
        Assert.False(tc.FullscreenVideo.activeSelf);
        Assert.True(tc.videoController.video.activeSelf);
        // After leaving full screen the video object is active again but its mesh stays hidden
        // until play is pressed.
        Assert.False(tc.videoController.GetComponent<MeshRenderer>().enabled);
        tc.videoButtonsController.PlayButtonClicked();
        Assert.True(Player.isPlaying);

        scene.manager.ResetContent();
        // The YouTube expand path must hide this custom button even if it was already shown.
        scene.fullscreenVideo.youtubeCustomButton.SetActive(true);
        Scan("{'type':'youtube_video','arContentUrl':'https://youtu.be/x'}");
        Until(() => tc.youtubePlayer.isVideoLoaded);
        tc.YouTubevideoController.Expand.SendMessage("OnMouseDown");
        Assert.True(tc.FullscreenVideo.activeSelf);
        Assert.False(scene.fullscreenVideo.youtubeCustomButton.activeSelf);
        Assert.False(tc.customButtonsController.customButton.activeSelf);
    }

    // Full-screen video.
    [Fact]
    public void FullScreenVideoShowsItsTimesAndControls()
    {
        Scan("{'type':'video_full_screen','arContentUrl':'v.mp4','website':'example.org'}");
        Until(() => tc.FullscreenVideo.activeSelf);
        FullscreenVideoController f = scene.fullscreenVideo;
        Assert.False(f.exitButton.activeSelf);
        Assert.False(f.objectsToOff[0].activeSelf);
        // 1800 frames reading 01:00 means 30 frames per second, so 4500 frames is 150 s, shown as
        // 02:30.
        Assert.Equal(4500, f.progressBar.maxValue);
        Assert.Equal("02:30", f.TotalFramesCount.text);
        Assert.Equal("example.org", f.webButton.url);
        Assert.True(f.fullscreenControls.activeSelf);
        f.JumpToFrame(1800);
        EngineHost.Frame();
        Assert.Equal("01:00", f.currentTime.text);
        Assert.Equal(1800, f.progressBar.value);
        f.PlayPause();
        Assert.False(Player.isPlaying);
        Assert.Same(f.PlayImage, f.PlayPauseButton.sprite);
        f.ExitFullScreen();
        Assert.False(tc.FullscreenVideo.activeSelf);
        Assert.True(f.objectsToOff[0].activeSelf);
        Assert.True(scene.cloud.CloudRecoEnabled);
    }

    [Fact]
    public void FullScreenControlsHideAfterTwoSecondsUnlessTheSeekBarIsHeld()
    {
        // 111750 frames at 30 fps is 3725 s, and minutes are not carried into hours, which gives
        // 62:05.
        Player.SetClipInfo(640, 480, 111750, 30);
        Scan("{'type':'image_gif_fullscreen','arContentUrl':'g.mp4'}");
        Until(() => tc.FullscreenVideo.activeSelf);
        FullscreenVideoController f = scene.fullscreenVideo;
        Assert.Equal("62:05", f.TotalFramesCount.text);
        Assert.True(f.exitButton.activeSelf);
        // 59 frames is just under two seconds, so the controls are still shown.
        Frames(59);
        Assert.True(f.fullscreenControls.activeSelf);
        // Moving the slider holds the controls open for 70 frames until the handle is released.
        f.progressBar.value = 600;
        f.SetFrameBySlider();
        Frames(70);
        Assert.True(f.fullscreenControls.activeSelf);
        f.StopTouchingSeekBarHandle();
        // 61 frames after release passes two seconds and the controls hide.
        Frames(61);
        Assert.False(f.fullscreenControls.activeSelf);
        f.OnBlackBGClick();
        Assert.True(f.fullscreenControls.activeSelf);
        // After the timer has hidden the controls, one background tap shows them and the next tap
        // hides them.
        Frames(61);
        f.OnBlackBGClick();
        Assert.True(f.fullscreenControls.activeSelf);
        f.OnBlackBGClick();
        Assert.False(f.fullscreenControls.activeSelf);
        // Jumping to a frame brings the controls back on the next frame.
        f.JumpToFrame(5);
        EngineHost.Frame();
        Assert.True(f.fullscreenControls.activeSelf);
    }
}
