/*
 * Checks that a QueueLoader holding two local files raises LOAD_COMPLETE exactly once, with itself
 * as the event data, after both loaders have finished.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class QueueLoaderTests
{
    [Fact]
    public void QueueOfTwoFiles_FiresLoadCompleteOnce_WithBothLoadersComplete()
    {
        EngineHost.Reset();
        // Loading runs in coroutines, so a CoroutineManager object has to exist after the reset.
        new GameObject("CoroutineManager").AddComponent<CoroutineManager>();
        string dir = Directory.CreateTempSubdirectory("queueloader").FullName;
        string a = "file://" + Path.Combine(dir, "a.unity3d");
        string b = "file://" + Path.Combine(dir, "b.unity3d");
        File.WriteAllText(Path.Combine(dir, "a.unity3d"), "UnityFS a");
        File.WriteAllText(Path.Combine(dir, "b.unity3d"), "UnityFS b");

        QueueLoader queue = new QueueLoader("two", 2);
        queue.Add(a);
        queue.Add(b);
        int completes = 0;
        object sender = null;
        queue.AddEventListener(UEvent.LOAD_COMPLETE, ue => { completes++; sender = ue.data; });
        queue.Start();

        Assert.True(EngineHost.RunUntil(() => completes > 0));
        // Five more frames give any extra completion event time to fire before the count is
        // checked.
        EngineHost.Frame(5);
        Assert.Equal(1, completes);
        Assert.Same(queue, sender);
        Assert.True(queue.GetLoader(a).isComplete);
        Assert.True(queue.GetLoader(b).isComplete);
        Directory.Delete(dir, true);
    }
}
