// Stand-in for the Unity engine: the base of every engine object, with destruction, copying and
// lookup. A destroyed object compares equal to null, as the scripts expect.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal bool destroyed;
        [NonSerialized] private string objectName;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        internal static bool IsAlive(Object o)
        {
            return !ReferenceEquals(o, null) && !o.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aliveA = IsAlive(a), aliveB = IsAlive(b);
            return aliveA && aliveB ? ReferenceEquals(a, b) : aliveA == aliveB;
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return RuntimeHelpers.GetHashCode(this);
        }

        public override string ToString()
        {
            return name;
        }

        // Carried out at the end of the frame, or later by the delay in seconds.
        public static void Destroy(Object obj, float t = 0f)
        {
            if (IsAlive(obj))
                Engine.Destroy(obj, t);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            // Only a GameObject can be copied here; passing a component fails the cast, whereas
            // Unity copies that component's whole GameObject and returns the matching component.
            return (T)(Object)Engine.Instantiate((GameObject)(Object)original, null, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)(Object)Engine.Instantiate((GameObject)(Object)original, position, rotation);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            T[] found = FindObjectsOfType<T>();
            return found.Length > 0 ? found[0] : null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var found = new List<T>();
            // Only components are collected, so asking for GameObject finds nothing here, unlike
            // Unity.
            foreach (GameObject go in Engine.objects)
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is T match)
                            found.Add(match);
            return found.ToArray();
        }

        // Every field but the engine's own bookkeeping; references into the copied hierarchy are
        // pointed at the copies.
        internal static void CopyFields(object from, object to, Dictionary<Object, Object> copies)
        {
            for (Type t = from.GetType(); t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsDefined(typeof(NonSerializedAttribute), false))
                        continue;
                    object value = f.GetValue(from);
                    if (value is Object o && copies.TryGetValue(o, out Object copy))
                        value = copy;
                    f.SetValue(to, value);
                }
        }
    }
}
