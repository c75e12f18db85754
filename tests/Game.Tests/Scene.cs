using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts on a new device with an empty scene; Make builds scene objects as the scene would hold them.</summary>
public abstract class SceneTest
{
    protected SceneTest()
    {
        Host.Echo = false;
        Host.Reset();
    }

    protected static T Make<T>(string name, Transform parent = null) where T : Component
    {
        var go = new GameObject(name, typeof(RectTransform));
        if (parent != null) go.transform.SetParent(parent, false);
        return go.AddComponent<T>();
    }
}
