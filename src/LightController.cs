/*
 * Toggles a light effect on click: light objects, a legacy Animation, two Animators and an
 * optional sound found by name. Update switches everything off every frame while _deviceTracked is
 * false or RecordingController._openGallerybool is set, and disabling the component does the same.
 */
using UnityEngine;

public class LightController : MonoBehaviour {
    public static bool _trackerfound = false;
    GameObject lumispaSound;
    public GameObject lightObjects;
    public GameObject colliderObject;
    public Animation animController;
    public Animator animControllerLight;
    public Animator bottomLightAnim;
    AudioSource lumispaAudio;
    public static bool _deviceTracked = true;
    private void Start()
    {
        Debug.Log("Light Controller Started");
        // The sound object is found by its scene name. If none exists, lumispaAudio stays null and
        // every sound call is skipped.
        lumispaSound = GameObject.Find("LumispaSound");
        if (lumispaSound != null)
        {
            lumispaAudio = lumispaSound.GetComponent<AudioSource>();
            print(lumispaAudio);
        }
        lightObjects.SetActive(false);
        animController.Stop();
        Debug.Log("Light Controller End");
    }
    void OnDisable() {
        DisableModelAnimationAndSound();
    }
    void DisableModelAnimationAndSound() {
        if (lumispaAudio)
        {
            lumispaAudio.Stop();
        }
        lightObjects.SetActive(false);
        animController.Stop();
        lightObjects.SetActive(false);
    }
    private void Update()
    {
        if(_deviceTracked == false || RecordingController._openGallerybool)
        {
            print("disable");
            DisableModelAnimationAndSound();
        }
    }
    void OnMouseUp()
    {
        Debug.LogError("Button pressed ");
        // Clears the gallery flag first, so Update doesn't switch the effect straight back off
        // after this click.
        RecordingController._openGallerybool = false;
        // The lights' active state is the toggle: when active, everything stops; when inactive,
        // audio, lights and animations start.
        if (lightObjects.activeSelf)
        {
            lightObjects.SetActive(false);
            animController.Stop();
            if (lumispaAudio)
            {
                lumispaAudio.Stop();
            }
        }
        else
        {
            if (lumispaAudio)
            {
                Debug.LogError("lumispaAudio is not null");
                lumispaAudio.Play();

            }
            if (lightObjects)
            {
                Debug.Log("lightObjects is not null");
                lightObjects.SetActive(true);

            }
            if (animController)
            {
                Debug.Log("animController is not null");
                animController.Play();
                // The legacy animation is set to loop only after Play has started it.
                animController.wrapMode = WrapMode.Loop;
                animControllerLight.Play(0);
            }
            if (bottomLightAnim)
            {
                bottomLightAnim.Play(0);
            }
            print("sound play");
        }
    }

}
