// Stand-in for the Unity engine's Object (UnityEngine): Unity's null rules, Instantiate, Destroy, DontDestroyOnLoad, FindObjectOfType(s).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum HideFlags
    {
        HideAndDontSave = 61
    }

    public class Object
    {
        string m_Name = "";
        internal bool m_Destroyed;

        public HideFlags hideFlags;

        public string name
        {
            get { return this is Component c ? c.gameObject.name : m_Name; }
            set
            {
                if (this is Component c)
                {
                    c.gameObject.name = value;
                }
                else
                {
                    m_Name = value;
                }
            }
        }

        // A destroyed object compares equal to null, as in Unity.
        static bool Compare(Object a, Object b)
        {
            bool aNull = (object)a == null;
            bool bNull = (object)b == null;
            if (aNull && bNull)
            {
                return true;
            }
            if (aNull)
            {
                return b.m_Destroyed;
            }
            if (bNull)
            {
                return a.m_Destroyed;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator ==(Object a, Object b) { return Compare(a, b); }
        public static bool operator !=(Object a, Object b) { return !Compare(a, b); }
        public static implicit operator bool(Object exists) { return !Compare(exists, null); }

        public override bool Equals(object other)
        {
            return (other == null || other is Object) && Compare(this, other as Object);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public static Object Instantiate(Object original)
        {
            return Cloner.Instantiate(original, false, Vector3.zero, Quaternion.identity);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Cloner.Instantiate(original, true, position, rotation);
        }

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        public static void Destroy(Object obj, float t)
        {
            if ((object)obj != null)
            {
                Engine.PendingDestroys.Add(new Engine.PendingDestroy { Target = obj, Due = Engine.Time + t });
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            // The flag goes on the root of the target's hierarchy, unlike Unity, which applies
            // DontDestroyOnLoad only to root GameObjects and warns for a child.
            GameObject go = target is Component c ? c.gameObject : target as GameObject;
            if ((object)go != null)
            {
                go.transform.root.gameObject.m_Kept = true;
            }
        }

        public static Object FindObjectOfType(Type type)
        {
            // The search runs from the most recently registered component backwards, so the newest
            // match wins, while Unity promises no order.
            for (int i = Engine.Components.Count - 1; i >= 0; i--)
            {
                Component c = Engine.Components[i];
                if (type.IsInstanceOfType(c) && c.gameObject.activeInHierarchy)
                {
                    return c;
                }
            }
            return null;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> found = new List<T>();
            for (int i = Engine.Components.Count - 1; i >= 0; i--)
            {
                if (Engine.Components[i] is T c && Engine.Components[i].gameObject.activeInHierarchy)
                {
                    found.Add(c);
                }
            }
            return found.ToArray();
        }
    }
}
