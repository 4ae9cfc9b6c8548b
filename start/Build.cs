// The start's building blocks: what a scene file would hold, made in code.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Build
{
    /// A new object under a parent (or a root), with the given components added in order.
    public static GameObject Obj(string name, Transform parent, params Type[] components)
    {
        var g = new GameObject(name);
        if (parent != null) g.transform.SetParent(parent, false);
        foreach (var t in components) g.AddComponent(t);
        return g;
    }
    public static GameObject Obj(string name, GameObject parent, params Type[] components) { return Obj(name, parent == null ? null : parent.transform, components); }

    /// A component on a new child named after it.
    public static T Child<T>(GameObject parent, string name) where T : Component { return Obj(name, parent, typeof(T)).GetComponent<T>(); }

    public static Text Text(GameObject parent, string name, string text = "")
    {
        var t = Child<Text>(parent, name);
        t.text = text;
        return t;
    }

    /// A prefab (an asset: never in the scene, copied by Instantiate and the pool).
    public static GameObject Prefab(string name, params Type[] components)
    {
        var g = Engine.Prefab(name);
        foreach (var t in components) g.AddComponent(t);
        return g;
    }

    /// A clip of the given length on an Animation, with events (time, method) that call the game by SendMessage.
    public static AnimationClip Clip(Animation anim, string name, float length, params (float time, string method)[] events)
    {
        var clip = new AnimationClip { name = name, length = length };
        foreach (var e in events) clip.AddEvent(new AnimationEvent { time = e.time, functionName = e.method });
        anim.AddClip(clip, name);
        return clip;
    }

    public static T[] Many<T>(int count, Func<int, T> make) { return Enumerable.Range(0, count).Select(make).ToArray(); }
}
