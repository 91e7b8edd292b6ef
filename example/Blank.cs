// Blank placeholders for the host's scene and prefab builders: engine scenes are not written as assets, so a
// builder creates the objects that the scripts look up or bind. Fill() gives every empty engine or NGUI field
// of a script (label, sprite, object, transform, ...) a blank child named after the field, so builders only
// set what matters; arrays get the lengths the scripts index.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

#pragma warning disable SYSLIB0050 // [NonSerialized] fields are the scripts' own state, as in Unity

public static class Blank
{
    public static GameObject Obj(string name, Transform parent = null, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.parent = parent;
        go.SetActive(active);
        return go;
    }

    public static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component
    {
        return Obj(name, parent, active).AddComponent<T>();
    }

    /// <summary>Fills the empty fields of c; lengths gives "field", length pairs for the arrays.</summary>
    public static T Fill<T>(T c, params object[] lengths) where T : Component { return FillUnder(c, c.transform, lengths); }

    /// <summary>As Fill, with the placeholders made under the given parent.</summary>
    public static T FillUnder<T>(T c, Transform parent, params object[] lengths) where T : Component
    {
        var sizes = new Dictionary<string, int>();
        for (int i = 0; i + 1 < lengths.Length; i += 2) sizes[(string)lengths[i]] = (int)lengths[i + 1];

        foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            Type t = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
            if (f.IsNotSerialized || !IsEngineType(t)) continue;
            object value = f.GetValue(c);
            if (!f.FieldType.IsArray)
            {
                if (value == null) f.SetValue(c, Make(t, f.Name, parent));
                continue;
            }
            var array = (Array)value;
            int n;
            if (sizes.TryGetValue(f.Name, out n) && (array == null || array.Length == 0)) array = Array.CreateInstance(t, n);
            if (array == null) continue;
            for (int i = 0; i < array.Length; i++)
            {
                if (array.GetValue(i) == null) array.SetValue(Make(t, f.Name + i, parent), i);
            }
            f.SetValue(c, array);
        }
        return c;
    }

    static bool IsEngineType(Type t)
    {
        return t.Assembly == typeof(GameObject).Assembly && (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t) && !t.IsAbstract);
    }

    static object Make(Type t, string name, Transform parent)
    {
        GameObject go = Obj(name, parent);
        if (t == typeof(GameObject)) return go;
        if (t == typeof(Transform)) return go.transform;
        return go.AddComponent(t);
    }
}
