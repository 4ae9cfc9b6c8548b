// The one generic step of the start: what a scene file leaves unset is filled the way Unity's serializer and
// the scene's own art would have it. Unassigned strings, arrays and lists are empty, serializable classes are
// made; fields of engine types get blank objects (a child named after the field); a field of a game script type
// gets the scene's one instance of that type, if there is exactly one.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Wire
{
    static readonly Assembly game = typeof(Menu).Assembly, engine = typeof(GameObject).Assembly;

    public static void Fill()
    {
        var all = Resources.FindObjectsOfTypeAll<MonoBehaviour>().Where(m => m.GetType().Assembly == game).ToList();
        var live = all.Where(m => !m.gameObject.IsAsset).ToList();
        foreach (var mb in all)
            for (Type t = mb.GetType(); t != null && t.Assembly == game; t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null || f.IsNotSerialized || f.IsInitOnly) continue;
                    if (f.GetValue(mb) != null) continue;
                    object v = Default(f.FieldType, f.Name, mb, live);
                    if (v != null) f.SetValue(mb, v);
                }
    }

    static object Default(Type type, string name, MonoBehaviour owner, List<MonoBehaviour> live)
    {
        if (type == typeof(string)) return "";
        if (type.IsArray) return Array.CreateInstance(type.GetElementType(), 0);
        if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(type);
        if (type == typeof(GameObject)) return Build.Obj(name, owner.gameObject);
        if (type == typeof(Transform) || type == typeof(RectTransform)) return Build.Obj(name, owner.gameObject).transform;
        if (typeof(Component).IsAssignableFrom(type))
        {
            if (type.Assembly == game)
            {
                if (owner.gameObject.IsAsset) return null;
                var found = live.Where(type.IsInstanceOfType).ToList();
                return found.Count == 1 ? found[0] : null;
            }
            return type.IsAbstract ? null : Build.Obj(name, owner.gameObject, type).GetComponent(type);
        }
        if (typeof(UnityEngine.Object).IsAssignableFrom(type) && type.Assembly == engine && !type.IsAbstract)
        {
            var o = (UnityEngine.Object)Activator.CreateInstance(type, true);
            o.name = name;
            return o;
        }
        if (type.IsClass && type.IsSerializable && type.GetConstructor(Type.EmptyTypes) != null && !typeof(Delegate).IsAssignableFrom(type)) return Activator.CreateInstance(type);
        return null;
    }
}
