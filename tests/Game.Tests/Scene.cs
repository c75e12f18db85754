using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts on a new device with an empty scene; Make and Fill build scene objects as the scene would hold them.</summary>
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

    // Sets a serialized field as the prefab holds it.
    protected static T Set<T>(T target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
        return target;
    }

    /// <summary>
    /// Gives every empty object field of a component an object of its own, as the scene file would: game components get
    /// theirs in turn down to depth, and extra names the components the scene puts beside the one a field names.
    /// </summary>
    protected static void Fill(Component owner, int depth = 0, IReadOnlyDictionary<string, Type[]> extra = null)
    {
        foreach (var f in owner.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
        {
            var t = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
            if (f.DeclaringType.Assembly != typeof(GameHuds).Assembly || !typeof(UnityEngine.Object).IsAssignableFrom(t)
                || !(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.GetValue(owner) is { } v && !(v is Array { Length: 0 })) continue;
            if (!f.FieldType.IsArray) { f.SetValue(owner, Create(t, f.Name, owner.transform, depth, extra)); continue; }
            var arr = Array.CreateInstance(t, t == typeof(AudioClip) ? 15 : 3);
            for (int i = 0; i < arr.Length; i++) arr.SetValue(Create(t, f.Name + i, owner.transform, depth, extra), i);
            f.SetValue(owner, arr);
        }
    }

    static UnityEngine.Object Create(Type t, string name, Transform parent, int depth, IReadOnlyDictionary<string, Type[]> extra)
    {
        if (t == typeof(AudioClip)) return Resources.Load<AudioClip>(name);
        if (t == typeof(Material)) return new Material((Shader)null) { name = name };
        if (t == typeof(GameHuds) || !typeof(Component).IsAssignableFrom(t) && t != typeof(GameObject)) return null;
        var go = new GameObject(name, typeof(RectTransform));
        go.transform.SetParent(parent, false);
        if (t == typeof(Button)) { go.AddComponent<Image>(); go.AddComponent<Outline>(); }
        foreach (var x in extra?.GetValueOrDefault(name) ?? Type.EmptyTypes) Fill(go.AddComponent(x), depth - 1, extra);
        if (t == typeof(GameObject)) return go;
        var c = t == typeof(Transform) ? go.transform : go.AddComponent(t);
        if (depth > 0 && t.Assembly == typeof(GameHuds).Assembly) Fill(c, depth - 1, extra);
        return c;
    }
}
