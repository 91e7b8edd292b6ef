// Stand-in for the Unity engine's serializer as Instantiate uses it: a copy is a new instance (its field
// initializers run) that gets the serialized fields of the original (public and not [NonSerialized], or
// [SerializeField]); references to objects inside the copied tree point into the copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

#pragma warning disable SYSLIB0050 // the serialization flags are what Unity's serializer reads

namespace UnityEngine
{
    static class Serialization
    {
        static readonly Dictionary<Type, List<FieldInfo>> fieldCache = new Dictionary<Type, List<FieldInfo>>();

        static List<FieldInfo> SerializedFields(Type type)
        {
            List<FieldInfo> list;
            if (fieldCache.TryGetValue(type, out list)) return list;
            list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || (f.Attributes & FieldAttributes.NotSerialized) != 0) continue;
                    if (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) list.Add(f);
                }
            }
            fieldCache[type] = list;
            return list;
        }

        internal static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in SerializedFields(from.GetType()))
            {
                object value;
                if (TryCopy(f.GetValue(from), f.FieldType, map, out value)) f.SetValue(to, value);
            }
        }

        static bool TryCopy(object value, Type type, Dictionary<Object, Object> map, out object copy)
        {
            copy = value;
            if (value == null) return true;
            var o = value as Object;
            if (o != null)
            {
                Object mapped;
                if (map.TryGetValue(o, out mapped)) copy = mapped;
                return true;
            }
            Type vt = value.GetType();
            if (vt.IsPrimitive || vt.IsEnum || vt.IsValueType || value is string) return true;
            if (vt.IsArray)
            {
                var src = (Array)value;
                Type et = vt.GetElementType();
                Array dst = Array.CreateInstance(et, src.Length);
                for (int i = 0; i < src.Length; i++)
                {
                    object e;
                    if (!TryCopy(src.GetValue(i), et, map, out e)) return false;
                    dst.SetValue(e, i);
                }
                copy = dst;
                return true;
            }
            if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type et = vt.GetGenericArguments()[0];
                var dst = (IList)Activator.CreateInstance(vt);
                foreach (object item in (IList)value)
                {
                    object e;
                    if (!TryCopy(item, et, map, out e)) return false;
                    dst.Add(e);
                }
                copy = dst;
                return true;
            }
            if ((vt.Attributes & TypeAttributes.Serializable) != 0 && !(value is Delegate) && !(value is IEnumerable))
            {
                object dst = Activator.CreateInstance(vt, true);
                CopyFields(value, dst, map);
                copy = dst;
                return true;
            }
            return false;
        }
    }
}
