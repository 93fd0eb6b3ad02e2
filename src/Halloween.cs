using System.Collections;
using UnityEngine;

/// <summary>
/// A model that plays the audio URL of the response in place of its default clip.
/// </summary>
public class Halloween : MonoBehaviour
{
    public AudioSource audioSource;
    private string audioUrl;

    /// <summary>
    /// The model is still inactive here: the clip loads when it is enabled.
    /// </summary>
    public void SetAudioURL(string url)
    {
        audioUrl = url;
    }

    void OnEnable()
    {
        if (!string.IsNullOrEmpty(audioUrl))
        {
            StartCoroutine(LoadAudio());
        }
    }

    IEnumerator LoadAudio()
    {
        WWW www = new WWW(audioUrl);
        yield return www;
        if (www.error == null)
        {
            audioSource.clip = www.GetAudioClip();
            audioSource.Play();
        }
        else
        {
            Debug.Log("error: " + www.error);
        }
    }
}
