using System;
using System.IO;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using Vuforia;

/// <summary>
/// Does the engine's part: builds the main scene, hands the metadata file to the cloud recognition as
/// its answer for the image in front of the camera, tracks and then loses the image, and prints what
/// the scripts set on the active objects each time.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        string json;
        try
        {
            json = File.ReadAllText(args[0]);
        }
        catch (Exception e) when (e is IOException || e is IndexOutOfRangeException || e is UnauthorizedAccessException)
        {
            Console.WriteLine("usage: dotnet run --project example -- <metadata.json>");
            return 2;
        }
        MainScene scene = MainScene.Build();
        scene.Start();
        Run(0.1f);
        scene.cloud.HostAnswer("image", json);
        scene.target.HostSetStatus(TrackableBehaviour.Status.TRACKED);
        Run(1);
        Print("--- tracked", scene);
        scene.target.HostSetStatus(TrackableBehaviour.Status.NO_POSE);
        Run(1);
        Print("--- lost", scene);
        return 0;
    }

    /// <summary>Steps frames of 1/30 s for about that many seconds, leaving downloads time to end.</summary>
    static void Run(float seconds)
    {
        for (int i = 0; i < seconds * 30; i++)
        {
            EngineHost.Frame();
            Thread.Sleep(5);
        }
    }

    static void Print(string title, MainScene scene)
    {
        Console.WriteLine(title);
        foreach (GameObject root in scene.roots) Print(root, "");
    }

    static void Print(GameObject go, string parentPath)
    {
        if (!go || !go.activeSelf) return;
        string path = parentPath + "/" + go.name;
        string values = "";
        Transform t = go.transform;
        if (t.localScale.x != 1 || t.localScale.y != 1 || t.localScale.z != 1) values += " scale=" + t.localScale;
        foreach (Component c in go.GetComponents<Component>()) values += Describe(c);
        Console.WriteLine(path + values);
        for (int i = 0; i < t.childCount; i++) Print(t.GetChild(i).gameObject, path);
    }

    /// <summary>The values a script set: its non-empty strings, true flags and non-zero numbers.</summary>
    static string Describe(Component c)
    {
        if (c is Text text) return text.text == "" ? "" : " text=\"" + text.text + "\"";
        if (c is VideoPlayer player) return " url=" + player.url + " playing=" + player.isPlaying + " frame=" + player.frame;
        if (c is CloudRecoBehaviour cloud) return " scanning=" + cloud.CloudRecoEnabled;
        if (c is AudioSource audio) return audio.isPlaying ? " audio playing " + audio.clip?.name : "";
        if (c.GetType().Assembly != typeof(TrackablesController).Assembly) return "";
        string s = "";
        foreach (FieldInfo f in c.GetType().GetFields())
        {
            object v = f.GetValue(c);
            if (v is string || (v is bool b && b) || ((v is float || v is int) && Convert.ToDouble(v) != 0)) s += " " + f.Name + "=" + v;
        }
        return s;
    }
}
