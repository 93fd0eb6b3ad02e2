using System.Collections;
using UnityEngine;

/// <summary>
/// Audio content, used for both the audio and the translation objects. ClipURL holds the English clip
/// of a translation; the other languages play through PlayLanguage.
/// </summary>
public class AudioController : MonoBehaviour
{
    public string ClipURL;
    public string SpanishClip, FrenchClip, JapaneseClip, PortugueseClip;
    public AudioSource audioSource;
    public GameObject WebsiteButton;
    public GameObject PlayPause, MuteUnmute;
    public bool AudioLoaded;
    public bool isWebsite;

    void OnEnable()
    {
        StartCoroutine(LoadAudio(ClipURL));
    }

    void OnDisable()
    {
        audioSource.Stop();
        AudioLoaded = false;
    }

    IEnumerator LoadAudio(string url)
    {
        WWW www = new WWW(url);
        yield return www;
        if (www.error == null)
        {
            audioSource.clip = www.GetAudioClip();
            audioSource.Play();
            AudioLoaded = true;
            if (isWebsite)
            {
                WebsiteButton.SetActive(true);
            }
        }
        else
        {
            Debug.Log("error: " + www.error);
        }
    }

    public void AttachToTrigger()
    {
        Utility.OnMarkerState(transform, true, PlayPause, MuteUnmute);
    }

    public void GoToFullScreen()
    {
        Utility.OnFullScreenState(transform, true, PlayPause, MuteUnmute);
    }

    /// <summary>
    /// Called by the language buttons with English, Spanish, French, Japanese or Portuguese.
    /// </summary>
    public void PlayLanguage(string language)
    {
        string url = language == "Spanish" ? SpanishClip : language == "French" ? FrenchClip :
            language == "Japanese" ? JapaneseClip : language == "Portuguese" ? PortugueseClip : ClipURL;
        audioSource.Stop();
        StartCoroutine(LoadAudio(url));
    }
}
