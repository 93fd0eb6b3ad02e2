/*
 * Holds the renderer, video, audio and fade settings that FadeSystem reads; fade stores the
 * current alpha.
 */
using UnityEngine;
using UnityEngine.Video;

public class FadeComponentData : MonoBehaviour
{
    public MeshRenderer renderer;
    public VideoPlayer videoPlayer;
    public VideoClip videoClip;
    public AudioSource audioPlayer;
    public AudioClip audioClip;
    public float fade;
    public float fadeSpeed;
    public bool useFade = true;
    public float emission = 0.3f;
}
