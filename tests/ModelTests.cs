/*
 * Tests for the 3D model behaviours: toggling the lights model by tapping it, and switching its
 * lights off while the gallery is open or tracking is lost. They also cover the molecule's expand
 * flag, the elf's sleep cycle, the globe's gyro and rotator turning, and the video's fade-in. Taps
 * are sent as OnMouseUp or OnMouseDown messages, and time moves through EngineHost.Frame and
 * Frames. Static state, such as the gallery flag and the gyro rate, is set here and reset before
 * each test ends.
 */
using UnityEngine;
using Xunit;

public class ModelTests : SceneTest
{
    ThreeDModelsController Models { get { return tc.threeDModelsController; } }

    // Models.
    [Theory]
    [InlineData("LumispaSound")]
    [InlineData("NoSound")]
    public void TappingTheLightModelTogglesLightsSoundAndAnimation(string soundName)
    {
        AudioSource sound = Models.Lumispa.GetComponentInChildren<AudioSource>();
        sound.gameObject.name = soundName;
        Scan("{'type':'3d','model':'lumispa'}");
        EngineHost.Frame();
        LightController light = Models.Lumispa.GetComponent<LightController>();
        // The first tap turns the lights, looped animation and sound on; the second turns them
        // off.
        Models.Lumispa.SendMessage("OnMouseUp");
        Assert.True(light.lightObjects.activeSelf);
        Assert.Equal(soundName == "LumispaSound", sound.isPlaying);
        Assert.Equal(WrapMode.Loop, light.animController.wrapMode);
        Assert.Equal(0, light.bottomLightAnim.playedState);
        Models.Lumispa.SendMessage("OnMouseUp");
        Assert.False(light.lightObjects.activeSelf);
        Assert.False(sound.isPlaying);
        // Neither sound name may log an exception, so a model without the expected sound still
        // toggles.
        Assert.DoesNotContain("Exception", output.ToString());
    }

    [Fact]
    public void LightsGoOffWhileTheGalleryIsOpenOrTheImageIsLost()
    {
        Scan("{'type':'3d','model':'lumispa'}");
        EngineHost.Frame();
        LightController light = Models.Lumispa.GetComponent<LightController>();
        Models.Lumispa.SendMessage("OnMouseUp");
        // With the gallery flag set, the next frame turns the lights off. A tap then clears the
        // flag, and the following frame turns the lights back on.
        RecordingController._openGallerybool = true;
        EngineHost.Frame();
        Assert.False(light.lightObjects.activeSelf);
        Models.Lumispa.SendMessage("OnMouseUp");
        Assert.False(RecordingController._openGallerybool);
        EngineHost.Frame();
        Assert.True(light.lightObjects.activeSelf);
        // After the target is lost, _deviceTracked is false, and a tap does not bring the lights
        // back even when the model is active.
        Lose();
        Assert.False(LightController._deviceTracked);
        Models.Lumispa.SetActive(true);
        Models.Lumispa.SendMessage("OnMouseUp");
        EngineHost.Frame();
        Assert.False(light.lightObjects.activeSelf);
    }

    [Fact]
    public void ModelBehavioursFollowTapsAndTime()
    {
        Models.molecular.SetActive(true);
        // Each tap flips the animator's "Expand" flag.
        Models.molecular.SendMessage("OnMouseDown");
        Assert.True(Models.molecular.GetComponent<Animator>().GetBool("Expand"));
        Models.molecular.SendMessage("OnMouseDown");
        Assert.False(Models.molecular.GetComponent<Animator>().GetBool("Expand"));

        Models.leprechaun.SetActive(true);
        Elf elf = Models.leprechaun.GetComponent<Elf>();
        // Waking a sleeping elf does not end the sleep at once: it is still asleep after 20 frames
        // and awake, playing "Take001", after 40.
        elf.Sleep();
        elf.Wake();
        Frames(20);
        Assert.True(elf.IsSleeping);
        Frames(20);
        Assert.False(elf.IsSleeping);
        Assert.Equal("Take001", Models.leprechaun.GetComponent<Animation>().playing);

        Models.Globe.SetActive(true);
        CustomController gyro = Models.Globe.GetComponent<CustomController>();
        // With a multiplier of 2 and a gyro rate about x, 30 frames are expected to turn the globe
        // 5 degrees about z and not at all about x.
        gyro.value = 2;
        Input.gyro.rotationRateUnbiased = new Vector3(1, 0, 0);
        Frames(30);
        Assert.Equal(5, Models.Globe.transform.localEulerAngles.z, 2);
        Assert.Equal(0, Models.Globe.transform.localEulerAngles.x, 2);
        gyro.value = 1;
        // With the rotator stopped and the gyro reset, one 0.2 s frame is expected to leave the
        // globe at 15 degrees about x.
        Models.Globe.GetComponent<Rotator>().rotationSpeed = 0;
        gyro.rotation = new Vector3(0, 0, 0);
        gyro.Reset();
        EngineHost.Frame(0.2f);
        Assert.Equal(15, Models.Globe.transform.localEulerAngles.x, 2);
        Assert.True(Input.gyro.enabled);
        // Input.gyro is static, so its rate is zeroed to keep it out of other tests.
        Input.gyro.rotationRateUnbiased = new Vector3(0, 0, 0);

        // Opening the image library turns off the first object in the full-screen video's list,
        // and closing it turns that object back on.
        tc.ImageLibrary.SetActive(true);
        Assert.False(scene.fullscreenVideo.objectsToOff[0].activeSelf);
        tc.ImageLibrary.SetActive(false);
        Assert.True(scene.fullscreenVideo.objectsToOff[0].activeSelf);
    }

    [Fact]
    public void VideoFadesInOnceItsTextureExistsOrJumpsToThreeSeconds()
    {
        Scan("{'type':'video','arContentUrl':'v.mp4','website':'w.example'}");
        MeshRenderer mesh = tc.videoController.GetComponent<MeshRenderer>();
        // The mesh stays hidden and transparent until the player has a texture; then that texture
        // is used as the emission map.
        Assert.False(mesh.enabled);
        Assert.Equal(0, mesh.material.color.a);
        Until(() => mesh.enabled);
        Assert.Equal(tc.videoController.attachedPlayer.texture, mesh.material.GetTexture("_EmissionMap"));
        // With fading on, 30 frames bring the mesh to full alpha.
        Frames(30);
        Assert.Equal(1, mesh.material.color.a);
        // The expand control's anchor must line up with the website button along x, to four
        // decimal places.
        Assert.Equal(tc.videoController.WebsiteButton.transform.position.x, tc.videoController.Expand.GetComponent<ExpandVideo>().Anchor.position.x, 4);

        scene.manager.ResetContent();
        // With fading off, the mesh appears fully opaque and playback is expected to start at
        // frame 90.
        tc.videoController.GetComponent<FadeComponentData>().useFade = false;
        Scan("{'type':'video','arContentUrl':'v.mp4'}");
        Until(() => mesh.enabled);
        Assert.Equal(90, tc.videoController.attachedPlayer.frame);
        Assert.Equal(1, mesh.material.color.a);
    }
}
