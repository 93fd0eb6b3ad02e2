using System;
using System.IO;
using System.Threading;
using StbImageWriteSharp;
using UnityEngine;
using Vuforia;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test gets the main scene as the example builds it, started and one frame on, with the console
/// captured; the scene is destroyed after the test.
/// </summary>
public abstract class SceneTest : IDisposable
{
    protected readonly StringWriter output = new StringWriter();
    protected readonly MainScene scene;
    protected TrackablesController tc { get { return scene.trackables; } }

    protected SceneTest()
    {
        Console.SetOut(output);
        PlayerPrefs.DeleteAll();
        SimpleCloudHandler.jsonResponse = null;
        SystemInfo.deviceModel = "PC";
        scene = MainScene.Build();
        scene.Start();
        EngineHost.Frame();
    }

    public void Dispose()
    {
        scene.Unload();
        EngineHost.Frame();
        Console.SetOut(new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true });
    }

    /// <summary>The cloud answers with this metadata, then the image target is tracked.</summary>
    protected void Scan(string json)
    {
        scene.cloud.HostAnswer("image", json.Replace('\'', '"'));
        scene.target.HostSetStatus(TrackableBehaviour.Status.TRACKED);
    }

    protected void Lose()
    {
        scene.target.HostSetStatus(TrackableBehaviour.Status.NO_POSE);
    }

    protected static void Frames(int count, float deltaTime = 1f / 30f)
    {
        for (int i = 0; i < count; i++) EngineHost.Frame(deltaTime);
    }

    /// <summary>Steps frames until the condition holds, leaving downloads time to end.</summary>
    protected static void Until(Func<bool> condition)
    {
        for (int i = 0; i < 1000 && !condition(); i++)
        {
            EngineHost.Frame();
            Thread.Sleep(2);
        }
        Assert.True(condition());
    }

    /// <summary>A blank PNG of that size, as a file URL.</summary>
    protected static string Png(int width, int height, byte[] rgba = null)
    {
        string path = Path.Combine(Path.GetTempPath(), "ar-test-" + width + "x" + height + ".png");
        using (FileStream file = File.Create(path))
        {
            new ImageWriter().WritePng(rgba ?? new byte[width * height * 4], width, height, ColorComponents.RedGreenBlueAlpha, file);
        }
        return new Uri(path).AbsoluteUri;
    }
}
