/*
 * Fades in or reveals a mesh whose emission map comes from a video player's texture. On enable it
 * resets alpha and sets emission. With useFade it then fades alpha from 0 to 1; otherwise it shows
 * the mesh at full alpha once the map exists. On disable it resets alpha again, so each enable
 * starts from the same state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Video;

public class FadeSystem : MonoBehaviour
{
    public FadeComponentData component;

    void OnEnable()
    {
        ResetAlpha();
        SetEmission(component.emission);
        if (component.useFade)
        {
            StartCoroutine(FadeIn());
        }
        else
        {
            StartCoroutine(SetEmissionMap());
        }
    }

    void OnDisable()
    {
        ResetAlpha();
    }

    /// <summary>
    /// Resets the alpha value of the product.
    /// </summary>
    void ResetAlpha()
    {
        // Starting alpha is 0 when fading and 1 otherwise; FadeIn then advances the same fade
        // field.
        component.fade = component.useFade ? 0f : 1f;
        SetAlpha(component.fade);
    }

    /// <summary>
    /// Sets the alpha value of the material.
    /// </summary>
    /// <param name="fade"></param>
    void SetAlpha(float fade)
    {
        Color color = component.renderer.material.color;
        color.a = fade;
        component.renderer.material.color = color;
    }

    /// <summary>
    /// Sets the emission value of the material using the video player alpha map.
    /// </summary>
    /// <param name="emission"></param>
    void SetEmission(float emission)
    {
        // The video texture can be null before the player has produced a frame, so the coroutines
        // keep repeating this call until the map is set.
        component.renderer.material.SetTexture("_EmissionMap", component.videoPlayer.texture);
        component.renderer.material.SetColor("_EmissionColor", new Color(emission, emission, emission));
    }

    IEnumerator FadeIn()
    {
        // Keeps the mesh hidden and reassigns the map each frame until the video texture exists,
        // so the object never shows without its map.
        while (component.renderer.material.GetTexture("_EmissionMap") == null)
        {
            component.GetComponent<MeshRenderer>().enabled = false;
            SetEmission(component.emission);
            if (component.renderer.material.GetTexture("_EmissionMap") != null)
            {
                break;
            }
            yield return null;
        }
        // Once the map exists, waits half a second, shows the mesh, then raises alpha by deltaTime
        // times fadeSpeed per step. For example, fadeSpeed 2 at 0.02 s per step adds 0.04 each
        // time, so reaching 1 takes about 25 steps.
        yield return new WaitForSeconds(0.5f);
        component.GetComponent<MeshRenderer>().enabled = true;

        while (component.fade < 1)
        {
            component.fade += Time.deltaTime * component.fadeSpeed;
            SetAlpha(component.fade);
            yield return new WaitForSeconds(0.01f);
        }
        // The loop can overshoot 1, so the final alpha is set to exactly 1.
        SetAlpha(1f);
    }

    IEnumerator SetEmissionMap()
    {
        while (component.renderer.material.GetTexture("_EmissionMap") == null)
        {
            component.GetComponent<MeshRenderer>().enabled = false;
            SetEmission(component.emission);
            if (component.renderer.material.GetTexture("_EmissionMap") != null)
            {
                break;
            }
            yield return null;
        }
        // Without fading, the video jumps to the 3 second mark before the mesh is shown.
        component.GetComponent<VideoPlayer>().time = 3d;
        component.GetComponent<MeshRenderer>().enabled = true;
    }
}
