// Stand-in for the Unity engine's media: textures (decoded with StbImageSharp), the web camera (a
// picture file that the host names), WWW downloads, audio, animation, renderers and materials.
// Plain state; nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using StbImageSharp;

namespace UnityEngine
{
    public class Texture : Object
    {
        public virtual int width { get; protected set; }
        public virtual int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        Color32[] pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        /// <summary>Decodes an image file's bytes; null when they are no image.</summary>
        internal static Texture2D Decode(byte[] bytes)
        {
            ImageResult image;
            try
            {
                image = ImageResult.FromMemory(bytes, ColorComponents.RedGreenBlueAlpha);
            }
            catch (Exception)
            {
                return null;
            }
            Texture2D texture = new Texture2D(image.Width, image.Height) { pixels = new Color32[image.Width * image.Height] };
            byte[] d = image.Data;
            for (int i = 0; i < texture.pixels.Length; i++)
            {
                texture.pixels[i] = new Color32(d[4 * i], d[4 * i + 1], d[4 * i + 2], d[4 * i + 3]);
            }
            return texture;
        }

        /// <summary>Row by row from the picture's top.</summary>
        public Color32[] GetPixels32() { return pixels ?? (pixels = new Color32[width * height]); }
    }

    public struct WebCamDevice
    {
        public string name { get; internal set; }
    }

    /// <summary>The device's one camera sees the picture file that the host names in Picture; with
    /// none, it sees a black 16x16 frame, as Unity gives before the first frame.</summary>
    public class WebCamTexture : Texture
    {
        public static string Picture;
        /// <summary>
        /// The requested size and frame rate are ignored; the size is always that of the picture.
        /// </summary>
        public WebCamTexture(string deviceName, int requestedWidth, int requestedHeight, int requestedFPS) { name = deviceName; }
        public static WebCamDevice[] devices { get { return new[] { new WebCamDevice { name = "Camera" } }; } }
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Play only sets the flag. The picture is seen whether or not the camera is playing, while
        /// Unity gives no frames before Play.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        static string seen;
        static Texture2D frame;

        static Texture2D Frame()
        {
            if (frame == null || seen != Picture)
            {
                seen = Picture;
                frame = (Picture == null ? null : Texture2D.Decode(File.ReadAllBytes(Picture))) ?? new Texture2D(16, 16);
            }
            return frame;
        }

        public override int width { get { return Frame().width; } }
        public override int height { get { return Frame().height; } }
        public Color32[] GetPixels32() { return Frame().GetPixels32(); }
    }

    /// <summary>A real download (http, https or file) off the main thread.</summary>
    public class WWW : IDisposable
    {
        readonly Task<byte[]> download;
        readonly string url;

        public WWW(string url)
        {
            this.url = url;
            download = Task.Run(async () =>
            {
                Uri uri = new Uri(url);
                if (uri.IsFile) return await File.ReadAllBytesAsync(uri.LocalPath);
                using (HttpClient client = new HttpClient())
                {
                    return await client.GetByteArrayAsync(uri);
                }
            });
        }

        public bool isDone { get { return download.IsCompleted; } }
        public string error { get { return isDone && !download.IsCompletedSuccessfully ? download.Exception.InnerException.Message : null; } }
        public byte[] bytes { get { return isDone && error == null ? download.Result : null; } }
        /// <summary>Decodes anew on each read, as Unity makes a new texture each time.</summary>
        public Texture2D texture { get { return bytes == null ? null : Texture2D.Decode(bytes); } }
        /// <summary>
        /// The clip is empty and named after the URL, whereas Unity decodes the downloaded bytes
        /// into audio samples.
        /// </summary>
        public AudioClip GetAudioClip() { return bytes == null ? null : new AudioClip { name = url }; }
        /// <summary>The download holds nothing native here.</summary>
        public void Dispose() { }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true until Stop is called, whereas in Unity it turns false once a clip
        /// that does not loop ends.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public enum WrapMode { Default = 0, Once = 1, Loop = 2 }

    public class AnimationClip : Object
    {
        public float length { get; set; }
    }

    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
        public WrapMode wrapMode { get; set; }
        public bool isPlaying { get; private set; }
        public string playing { get; private set; }
        public void AddClip(AnimationClip clip, string newName) { clips[newName] = clip; }
        public AnimationClip GetClip(string name) { return clips.TryGetValue(name, out AnimationClip clip) ? clip : null; }
        /// <summary>
        /// Both Play overloads always return true, even for a name with no clip, while Unity
        /// returns false when there is nothing to play. isPlaying never ends on its own.
        /// </summary>
        public bool Play() { isPlaying = true; return true; }
        public bool Play(string animation) { playing = animation; return Play(); }
        public void Stop() { isPlaying = false; }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public int playedState { get; private set; } = -1;
        public bool GetBool(string name) { return bools.TryGetValue(name, out bool value) && value; }
        public void SetBool(string name, bool value) { bools[name] = value; }
        /// <summary>
        /// Only the state hash is recorded; no state runs.
        /// </summary>
        public void Play(int stateNameHash) { playedState = stateNameHash; }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public Color color { get; set; } = Color.white;
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
        public void SetTexture(string name, Texture value) { textures[name] = value; }
        public Texture GetTexture(string name) { return textures.TryGetValue(name, out Texture t) ? t : null; }
        public void SetColor(string name, Color value) { colors[name] = value; }
    }

    public class Renderer : Component
    {
        Material instance;
        public bool enabled { get; set; } = true;
        /// <summary>
        /// The first read gives a new white Material, while Unity gives a copy of the renderer's
        /// shared material.
        /// </summary>
        public Material material { get { return instance ?? (instance = new Material()); } set { instance = value; } }
    }

    public class MeshRenderer : Renderer { }

    public class Sprite : Object { }
}
