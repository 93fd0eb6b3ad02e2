/*
 * Builds the app's main object tree in code and wires every script field to the objects it is
 * meant to reach. Each root is made inactive by Root and recorded in roots, so no component wakes
 * while the wiring is still half done. Child sets a child's active state before adding its
 * components, so scripts on children meant to start hidden stay asleep until some script shows
 * them. BuildObjects makes the roots in a fixed order that Start later follows, and Expand and
 * Audio repeat the shared wiring for the two expand buttons and the two audio objects.
 * BuildQRScanning adds two more roots to the same list, and Unload destroys whatever the list
 * holds.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using Vuforia;

/// <summary>
/// Builds the main scene's objects in code, as the scene file would hold them, each field wired as the
/// scene wires it; art stays blank. Roots are built inactive and woken in order by Start.
/// </summary>
public class MainScene
{
    /// <summary>
    /// Only top-level objects go here, in creation order; children are woken and destroyed along
    /// with their roots.
    /// </summary>
    public readonly List<GameObject> roots = new List<GameObject>();
    /// <summary>
    /// Handles for the host: Program hands answers in through cloud, sets the tracking status
    /// through target, and prints the tree by walking roots.
    /// </summary>
    public ApplicationManager manager;
    public TrackablesController trackables;
    public CloudRecoBehaviour cloud;
    public TrackableBehaviour target;
    public FirebaseManager firebase;
    public QRController qr;
    public ProductManager products;
    public Developer developer;
    public EnterContest contest;
    /// <summary>
    /// learnMoreButton is the same object as the video's WebsiteButton and the
    /// TrackablesController's learnMoreButton; all three are assigned in one chained line.
    /// </summary>
    public GameObject contestPanel, messagePump, learnMoreButton;
    public FullscreenVideoController fullscreenVideo;
    public LibraryController library;

    /// <summary>
    /// Only constructs and wires the objects; nothing wakes until Start is called.
    /// </summary>
    public static MainScene Build()
    {
        MainScene s = new MainScene();
        s.BuildObjects();
        return s;
    }

    /// <summary>
    /// Deactivated before any component is added, so no Awake or OnEnable runs until Start
    /// activates it.
    /// </summary>
    GameObject Root(string name)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        roots.Add(go);
        return go;
    }

    /// <summary>A child made before its components, so that nothing wakes under an inactive root.</summary>
    public static GameObject Child(GameObject parent, string name, bool active = true, params Type[] types)
    {
        // Every child gets a RectTransform, including the 3D content under the image target, so UI
        // components added later have one ready.
        GameObject go = new GameObject(name, typeof(RectTransform));
        go.transform.SetParent(parent.transform);
        // Active state is set before components are added: on a child built inactive, scripts stay
        // asleep even after the root wakes, until a script shows that child.
        go.SetActive(active);
        // Components are added in the order given; with no types the child is a bare object.
        foreach (Type t in types) go.AddComponent(t);
        return go;
    }

    /// <summary>
    /// The sprite carries only its name, which is enough to fill the controllers' sprite fields and
    /// tell them apart.
    /// </summary>
    static Sprite Sprite(string name) { return new Sprite { name = name }; }

    static VideoPlayer Player(GameObject go)
    {
        VideoPlayer player = go.AddComponent<VideoPlayer>();
        // Both the video player and the YouTube player get the same clip info through this helper.
        player.SetClipInfo(1280, 720, 4500, 30);
        return player;
    }

    /// <summary>
    /// Roots are created in this order: ApplicationManager, FirebaseManager, AppSettings, ARCamera,
    /// CloudRecognition, QRController, Canvas and ImageTarget. Start wakes them in the same order,
    /// so the ApplicationManager singleton claims its instance in Awake before the others wake.
    /// </summary>
    void BuildObjects()
    {
        GameObject app = Root("ApplicationManager");
        manager = app.AddComponent<ApplicationManager>();
        // The TrackablesController sits on the manager's object. Other scripts reach it through
        // ApplicationManager.Instance.TrackablesEventController, which is set on the next line.
        TrackablesController tc = trackables = app.AddComponent<TrackablesController>();
        manager.TrackablesEventController = tc;

        firebase = Root("FirebaseManager").AddComponent<FirebaseManager>();

        GameObject settings = Root("AppSettings");
        products = settings.AddComponent<ProductManager>();
        settings.AddComponent<GoogleAnalyticsV4>();
        settings.AddComponent<TutorialController>();
        developer = settings.AddComponent<Developer>();

        GameObject camera = Root("ARCamera");
        VuforiaBehaviour vuforia = camera.AddComponent<VuforiaBehaviour>();
        manager.FullscreenPlaceholder = Child(camera, "FullscreenPlaceholder").transform;

        GameObject reco = Root("CloudRecognition");
        cloud = reco.AddComponent<CloudRecoBehaviour>();
        // The cloud handler sits beside the CloudRecoBehaviour. ResetContent calls its
        // DisableOnlyTracking through this field.
        manager.SimpleCloudHandlerScript = reco.AddComponent<SimpleCloudHandler>();

        qr = Root("QRController").AddComponent<QRController>();
        // The QR controller holds both the camera's Vuforia behaviour and the cloud recognition.
        qr.beh = vuforia;
        qr.cloudrec = cloud;

        GameObject canvas = Root("Canvas");
        // The back button starts hidden. The fullscreen video controller later shares this same
        // object as its BackButton.
        manager.BackButton = Child(canvas, "BackButton", false, typeof(Button));
        tc.ScanButton = Child(canvas, "ScanButton", true, typeof(Button));
        // Kept local so that the full-screen image controller can take the same button.
        GameObject settingsButton = Child(canvas, "SettingsButton", true, typeof(Button));
        tc.RecordingControls = Child(canvas, "RecordingControls", false);
        // The full and the minimized recording controls each carry their own RecordingController,
        // and both start hidden.
        tc.recordingController = tc.RecordingControls.AddComponent<RecordingController>();
        tc.RecordingControlsMinimized = Child(canvas, "RecordingControlsMinimized", false);
        tc.recordingControllerMinimized = tc.RecordingControlsMinimized.AddComponent<RecordingController>();
        tc.heritageButtons = Child(canvas, "HeritageButtons", false);

        GameObject messages = Child(canvas, "MessageBox", true, typeof(MessageBox));
        // The message object starts hidden and carries the fade data. The message box and the
        // contest form both hold this one object as their messagePump.
        messagePump = Child(messages, "Message", false, typeof(Image), typeof(UIFadeComponentData));
        messages.GetComponent<MessageBox>().messagePump = messagePump;
        // The fade data gets green for success and red for errors.
        messagePump.GetComponent<UIFadeComponentData>().successColor = new Color(0, 1, 0);
        messagePump.GetComponent<UIFadeComponentData>().errorColor = new Color(1, 0, 0);
        Child(messagePump, "Text", true, typeof(Text));

        contestPanel = Child(canvas, "ContestPanel", false);
        // The contest form sits two levels below ContestPanel, so it stays asleep until the panel
        // is shown.
        GameObject form = Child(Child(contestPanel, "Panel"), "Form");
        contest = form.AddComponent<EnterContest>();
        contest.nameInputField = Child(form, "Name", true, typeof(InputField)).GetComponent<InputField>();
        contest.emailInputField = Child(form, "Email", true, typeof(InputField)).GetComponent<InputField>();
        contest.phoneInputField = Child(form, "Phone", true, typeof(InputField)).GetComponent<InputField>();
        contest.messagePump = messagePump;

        GameObject actions = Child(canvas, "ActionButtons", false);
        tc.actionBtnController = actions.AddComponent<ActionButtonsController>();
        // ActionButtonsController reads WebsiteButtonController from these buttons, so each one
        // needs that component.
        tc.actionBtnController.buyButton = Child(actions, "Buy", false, typeof(WebsiteButtonController));
        tc.actionBtnController.learnButton = Child(actions, "Learn", false, typeof(WebsiteButtonController));

        GameObject custom = Child(canvas, "CustomButtons", true);
        tc.customButtonsController = custom.AddComponent<CustomButtonController>();
        // The custom button starts hidden. changeShape sets the Text on its Label child and then
        // shows the button.
        tc.customButtonsController.customButton = Child(custom, "CustomButton", false);
        tc.customButtonsController.label = Child(tc.customButtonsController.customButton, "Label", true, typeof(Text)).GetComponent<Text>();
        // This one object is shared by the fullscreen video controller and by both ExpandVideo
        // components.
        GameObject youtubeCustomButton = Child(canvas, "YoutubeCustomButton", false);

        GameObject movie = Child(canvas, "MovieListing", false);
        MovieListingController listing = tc.movieListingController = movie.AddComponent<MovieListingController>();
        listing.ratingText = Child(movie, "Rating", true, typeof(Text)).GetComponent<Text>();
        listing.tomatometerText = Child(movie, "Tomatometer", true, typeof(Text)).GetComponent<Text>();
        listing.ticketsButton = Child(movie, "Tickets", true, typeof(WebsiteButtonController)).GetComponent<WebsiteButtonController>();
        listing.rtButton = Child(movie, "RottenTomatoes", true, typeof(WebsiteButtonController)).GetComponent<WebsiteButtonController>();
        // The plain and the Observer business cards are separate inactive objects, each with its
        // own controller, and ResetContent hides both.
        tc.businessListingController = Child(canvas, "BusinessCard", false, typeof(BusinessListingController)).GetComponent<BusinessListingController>();
        tc.businessListingControllerObserver = Child(canvas, "BusinessCardObserver", false, typeof(BusinessListingController)).GetComponent<BusinessListingController>();

        // TopPanel and BottomPanel are handed to UIAdjustmentController below; BottomPanel is also
        // one of the objects the fullscreen video turns off.
        GameObject topPanel = Child(canvas, "TopPanel");
        Child(Child(topPanel, "Left"), "Logo", false);
        Child(Child(topPanel, "Right"), "Settings");
        GameObject bottomPanel = Child(canvas, "BottomPanel");

        GameObject fullImage = Child(canvas, "FullScreenImage", false, typeof(Image));
        FullScreenImageController fsi = tc.fullScreenImageController = fullImage.AddComponent<FullScreenImageController>();
        fsi.Loader = Child(fullImage, "Loader", false);
        GameObject scroll = Child(fullImage, "ScrollView", true, typeof(ScrollRect));
        fsi.fullScreenImage = Child(scroll, "Picture", true, typeof(RawImage), typeof(AspectRatioFitter));
        // The fitter comes from the same Picture object that holds the RawImage.
        fsi.fitter = fsi.fullScreenImage.GetComponent<AspectRatioFitter>();
        fsi.TopPannel = Child(fullImage, "TopPanel", false);
        Child(fsi.TopPannel, "Title");
        Child(Child(fsi.TopPannel, "Buttons"), "Website", false, typeof(WebsiteButtonController));
        // The full-screen image controller shares the canvas's settings button and scan button
        // rather than making its own.
        fsi.SettingsButton = settingsButton;
        fsi.ScanButton = tc.ScanButton;

        tc.ImageLibrary = Child(canvas, "ImageLibrary", false);
        library = tc.ImageLibrary.AddComponent<LibraryController>();
        // The image library reaches the full-screen image view through this link.
        library.fullScreenImageController = fsi;
        library.caption = Child(tc.ImageLibrary, "Caption", true, typeof(Text)).GetComponent<Text>();
        UIAdjustmentController adjust = tc.ImageLibrary.AddComponent<UIAdjustmentController>();
        adjust.TopPanel = topPanel;
        adjust.BottomPanel = bottomPanel;

        GameObject fullVideo = tc.FullscreenVideo = Child(canvas, "FullscreenVideo", false);
        // This RawImage is the FullScreenVideo target of both the video controller and the YouTube
        // controller.
        GameObject videoImage = Child(fullVideo, "Video", true, typeof(RawImage), typeof(AspectRatioFitter));
        FullscreenVideoController fvc = fullscreenVideo = fullVideo.AddComponent<FullscreenVideoController>();
        fvc.objectsToOff = new[] { bottomPanel };
        fvc.fullscreenControls = Child(fullVideo, "Controls", false);
        fvc.exitButton = Child(fvc.fullscreenControls, "Exit");
        fvc.BackButton = manager.BackButton;
        fvc.PlayPauseButton = Child(fvc.fullscreenControls, "PlayPause", true, typeof(Image)).GetComponent<Image>();
        // The plain and the Observer play and pause images are separate sprites, told apart only
        // by name.
        fvc.PlayImage = Sprite("Play");
        fvc.PauseImage = Sprite("Pause");
        fvc.PlayImageObserver = Sprite("PlayObserver");
        fvc.PauseImageObserver = Sprite("PauseObserver");
        fvc.progressBar = Child(fvc.fullscreenControls, "Progress", true, typeof(Slider)).GetComponent<Slider>();
        fvc.TotalFramesCount = Child(fvc.fullscreenControls, "TotalTime", true, typeof(Text)).GetComponent<Text>();
        fvc.currentTime = Child(fvc.fullscreenControls, "CurrentTime", true, typeof(Text)).GetComponent<Text>();
        fvc.webButton = Child(fullVideo, "Website", false, typeof(WebsiteButtonController)).GetComponent<WebsiteButtonController>();
        fvc.youtubeCustomButton = youtubeCustomButton;

        // The image target's handler registers with the TrackableBehaviour in its Start, one frame
        // after waking. A status change is only heard after at least one frame has run, which is
        // why the host steps frames before setting it.
        GameObject imageTarget = Root("ImageTarget");
        target = imageTarget.AddComponent<TrackableBehaviour>();
        manager.DefaultEventTrackableHandler = imageTarget.AddComponent<DefaultTrackableEventHandler>();
        Transform anchor = Child(imageTarget, "ExpandAnchor").transform;
        // This anchor is shared by both ExpandVideo components and by the learn-more button's
        // UIPlacement.
        anchor.localPosition = new Vector3(0.4f, 0.05f, -0.4f);

        // The MeshRenderer feeds the fade and the AudioSource becomes the buttons controller's AS,
        // so both must exist before those lines run.
        GameObject video = Child(imageTarget, "Video", false, typeof(MeshRenderer), typeof(AudioSource), typeof(AspectRatioController), typeof(TransformationController));
        Strata.VideoController vc = tc.videoController = video.AddComponent<Strata.VideoController>();
        vc.attachedPlayer = Player(video);
        vc.FullScreenVideo = videoImage;
        vc.ShowControls = true;
        // One object is stored in four places: the video's WebsiteButton, learnMoreButton here,
        // and the TrackablesController's learnMoreButton.
        vc.WebsiteButton = learnMoreButton = tc.learnMoreButton = Child(video, "Website", false, typeof(WebsiteButtonController), typeof(Text), typeof(Button), typeof(LearnMore));
        vc.PlayPause = Child(video, "PlayPause", false);
        vc.MuteUnmute = Child(video, "MuteUnmute", false);
        vc.Expand = Child(video, "Expand", false);
        // Video2D is the video's 2D form. The VideoButtonsController is added to it below.
        vc.video = Child(video, "Video2D", false, typeof(RawImage));
        // The fade ties the mesh renderer to the same player the video controller uses, and
        // FadeSystem is pointed at this fade data.
        FadeComponentData fade = video.AddComponent<FadeComponentData>();
        fade.renderer = video.GetComponent<MeshRenderer>();
        fade.videoPlayer = vc.attachedPlayer;
        fade.fadeSpeed = 2;
        video.AddComponent<FadeSystem>().component = fade;
        // This single buttons controller also serves the YouTube player and both expand buttons.
        VideoButtonsController vbc = tc.videoButtonsController = vc.video.AddComponent<VideoButtonsController>();
        vbc.muteSprite = Sprite("Mute");
        vbc.soundSprite = Sprite("Sound");
        vbc.pauseSprite = Sprite("Pause");
        vbc.playSprite = Sprite("Play");
        vbc.pauseSpriteObserver = Sprite("PauseObserver");
        vbc.playSpriteObserver = Sprite("PlayObserver");
        vbc.ButtonsPanel = Child(vc.video, "Buttons", false);
        vbc.soundButton = Child(vbc.ButtonsPanel, "Sound", true, typeof(Image)).GetComponent<Image>();
        vbc.playpauseButton = Child(vbc.ButtonsPanel, "PlayPause", true, typeof(Image)).GetComponent<Image>();
        vbc.AS = video.GetComponent<AudioSource>();
        // The video's Expand button is created inactive, whereas the YouTube one is created
        // active.
        Expand(vc.Expand, vbc, anchor, youtubeCustomButton);
        vc.WebsiteButton.AddComponent<UIPlacement>().anchor = anchor;

        // Unlike the video object, the YouTube object gets no AudioSource.
        GameObject youtube = Child(imageTarget, "YouTube", false, typeof(MeshRenderer), typeof(AspectRatioController), typeof(TransformationController));
        YoutubePlayer yp = tc.youtubePlayer = youtube.AddComponent<YoutubePlayer>();
        yp.videoPlayer = Player(youtube);
        yp.videoButtonsController = vbc;
        yp.Video2D = Child(youtube, "Video2D", false, typeof(RawImage));
        yp.Youtube2DControls = Child(youtube, "Controls2D", false);
        yp.Youtube3DControls = Child(youtube, "Controls3D", false);
        // The YouTube controller drives the same VideoPlayer that was just given to the
        // YoutubePlayer.
        Strata.YoutubeVideoController yvc = tc.YouTubevideoController = youtube.AddComponent<Strata.YoutubeVideoController>();
        yvc.attachedPlayer = yp.videoPlayer;
        yvc.video = yp.Video2D;
        yvc.FullScreenVideo = videoImage;
        yvc.WebsiteButton = Child(youtube, "Website", false, typeof(WebsiteButtonController));
        yvc.PlayPause = Child(youtube, "PlayPause", false);
        yvc.MuteUnmute = Child(youtube, "MuteUnmute", false);
        yvc.Expand = Child(youtube, "Expand");
        Expand(yvc.Expand, vbc, anchor, youtubeCustomButton);

        // The audio and the translation objects are both AudioControllers. They start inactive
        // because AudioController begins downloading ClipURL in OnEnable.
        tc.audioController = Audio(imageTarget, "Audio");
        tc.translationController = Audio(imageTarget, "Translation");
        tc.audioController2D = Child(canvas, "Audio2D", false);

        // ImageController looks up the MeshRenderer on its own object when an image loads, so the
        // renderer must be on this object.
        GameObject image = Child(imageTarget, "Image", false, typeof(MeshRenderer), typeof(AspectRatioController), typeof(TransformationController));
        ImageController ic = tc.imageController = image.AddComponent<ImageController>();
        ic.Image = Child(image, "Image2D", false, typeof(RawImage)).GetComponent<RawImage>();
        ic.WebsiteButton = Child(image, "Website", false, typeof(WebsiteButtonController));

        tc.BusinessListing3DButtons = Child(imageTarget, "BusinessButtons", false);
        tc.BusinessListing3DButtonsObserver = Child(imageTarget, "BusinessButtonsObserver", false);

        GameObject models = Child(imageTarget, "Models");
        tc.threeDModelsController = models.AddComponent<ThreeDModelsController>();
        // Each public field of ThreeDModelsController gets a new inactive child named after it.
        // Every such field must be a GameObject, or SetValue throws. GetFields does not promise
        // any particular order, so the order of the children can vary.
        foreach (FieldInfo field in typeof(ThreeDModelsController).GetFields())
        {
            field.SetValue(tc.threeDModelsController, Child(models, field.Name, false));
        }
        ThreeDModelsController m = tc.threeDModelsController;
        // The AudioSource is added first, so that GetComponent on the next line finds it for
        // Halloween.
        m.halloween.AddComponent<AudioSource>();
        m.halloween.AddComponent<Halloween>().audioSource = m.halloween.GetComponent<AudioSource>();
        m.turkey.AddComponent<AudioSource>();
        m.turkey.AddComponent<Animator>();
        m.turkey.AddComponent<Turkey>().audioSource = m.turkey.GetComponent<AudioSource>();
        m.molecular.AddComponent<Animator>();
        m.molecular.AddComponent<Molecular>();
        m.Globe.AddComponent<Rotator>();
        // The globe's controller gets the ARCamera root object.
        m.Globe.AddComponent<CustomController>().ARCam = camera;
        Animation elfAnimation = m.leprechaun.AddComponent<Animation>();
        // Three one-second clips are added, each under its own name.
        foreach (string clip in new[] { "Take001", "Sleep", "Wake" }) elfAnimation.AddClip(new AnimationClip { name = clip, length = 1 }, clip);
        m.leprechaun.AddComponent<Elf>();
        LightController light = m.Lumispa.AddComponent<LightController>();
        light.lightObjects = Child(m.Lumispa, "Lights", false);
        // The light controller's collider object is Lumispa itself, and its Lights child starts
        // hidden.
        light.colliderObject = m.Lumispa;
        light.animController = m.Lumispa.AddComponent<Animation>();
        light.animControllerLight = light.lightObjects.AddComponent<Animator>();
        light.bottomLightAnim = Child(m.Lumispa, "BottomLight", true, typeof(Animator)).GetComponent<Animator>();
        Child(m.Lumispa, "LumispaSound", true, typeof(AudioSource));

        GameObject local = Child(imageTarget, "LocalModels");
        tc.localModelsController = local.AddComponent<LocalModelsController>();
        // Local models are filled the same way as the 3D models, one inactive child for each
        // public field.
        foreach (FieldInfo field in typeof(LocalModelsController).GetFields())
        {
            field.SetValue(tc.localModelsController, Child(local, field.Name, false));
        }
        tc.localModelsController.Obdanor.AddComponent<ObdanorHandler>();
    }

    /// <summary>
    /// Gives an expand button its ExpandVideo, wired to the shared buttons controller, the anchor
    /// and the YouTube custom button.
    /// </summary>
    static void Expand(GameObject button, VideoButtonsController buttons, Transform anchor, GameObject youtubeCustomButton)
    {
        ExpandVideo expand = button.AddComponent<ExpandVideo>();
        expand.videoButtonsController = buttons;
        expand.Anchor = anchor;
        expand.youtubeCustomButton = youtubeCustomButton;
    }

    /// <summary>
    /// Builds an inactive object with an AudioSource and an AudioController that plays through it.
    /// The controller's website button starts hidden, while its PlayPause and MuteUnmute children
    /// start active.
    /// </summary>
    static AudioController Audio(GameObject parent, string name)
    {
        GameObject go = Child(parent, name, false, typeof(AudioSource));
        AudioController ac = go.AddComponent<AudioController>();
        ac.audioSource = go.GetComponent<AudioSource>();
        ac.WebsiteButton = Child(go, "Website", false, typeof(WebsiteButtonController));
        ac.PlayPause = Child(go, "PlayPause");
        ac.MuteUnmute = Child(go, "MuteUnmute");
        return ac;
    }

    /// <summary>The QRScanning scene, built once QRController.QRScanning has loaded it.</summary>
    public Reading BuildQRScanning()
    {
        // These roots join the same list, so Unload removes them as well. Unlike the main scene,
        // they are activated right away.
        GameObject camera = Root("ARCamera");
        camera.AddComponent<VuforiaBehaviour>();
        GameObject scanner = Root("QRScanning");
        Reading reading = scanner.AddComponent<Reading>();
        reading.resultText = Child(scanner, "Result", true, typeof(Text)).GetComponent<Text>();
        reading.plane = Child(scanner, "Camera", true, typeof(RawImage)).GetComponent<RawImage>();
        // The camera is activated before the scanner, so its VuforiaBehaviour wakes first.
        camera.SetActive(true);
        scanner.SetActive(true);
        return reading;
    }

    /// <summary>Wakes the roots in order, as a scene load does; Start runs on the next frame.</summary>
    public void Start()
    {
        // Each root's Awake and OnEnable run as it is activated, in list order. Children built
        // inactive stay asleep.
        foreach (GameObject root in roots) root.SetActive(true);
    }

    /// <summary>Destroys every object of the scene, kept ones included.</summary>
    public void Unload()
    {
        // Destroy only takes effect at the end of the frame, and children are destroyed along with
        // their roots.
        foreach (GameObject root in roots) UnityEngine.Object.Destroy(root);
    }
}
