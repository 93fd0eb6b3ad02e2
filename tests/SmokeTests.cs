using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SmokeTests
{
    [Fact]
    public void MainObjectsStartThroughTheEngine()
    {
        GameObject root = new GameObject("ApplicationManager");
        root.SetActive(false);
        ApplicationManager manager = root.AddComponent<ApplicationManager>();
        manager.TrackablesEventController = root.AddComponent<TrackablesController>();
        root.SetActive(true);
        EngineHost.Frame();
        Assert.Same(manager, ApplicationManager.Instance);
        Object.Destroy(root);
        Assert.True(ApplicationManager.Instance == null);
    }
}
