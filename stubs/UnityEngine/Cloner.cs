// Stand-in for the Unity engine's serializer (UnityEngine, internal): Instantiate's deep copy and the defaults of serialized fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        const int MaxDepth = 10;

        static readonly Dictionary<Type, FieldInfo[]> s_Serialized = new Dictionary<Type, FieldInfo[]>();
        static readonly Dictionary<Type, FieldInfo[]> s_State = new Dictionary<Type, FieldInfo[]>();

        // The engine's own components: every field is state to copy, and no serializer defaults apply.
        static bool IsBuiltIn(Type t)
        {
            return t.Assembly == typeof(Object).Assembly && (t.Namespace == "UnityEngine" || t.Namespace == "UnityEngine.UI" || t.Namespace == "TMPro");
        }

        static bool IsEngineBase(Type t)
        {
            return t == null || t == typeof(object) || t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour);
        }

        static bool IsList(Type t)
        {
            return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
        }

        // The field types Unity's serializer writes.
        static bool IsSerializable(Type t, bool allowCollection)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
            {
                return true;
            }
            if (t.IsArray)
            {
                return allowCollection && t.GetArrayRank() == 1 && IsSerializable(t.GetElementType(), false);
            }
            if (IsList(t))
            {
                return allowCollection && IsSerializable(t.GetGenericArguments()[0], false);
            }
            if (t.Namespace != null && t.Namespace.StartsWith("System") || t.IsAbstract || t.IsInterface || typeof(Delegate).IsAssignableFrom(t))
            {
                return false;
            }
            return t.IsValueType && t.Assembly == typeof(Object).Assembly || t.IsDefined(typeof(SerializableAttribute), false);
        }

        static FieldInfo[] SerializedFields(Type type)
        {
            if (!s_Serialized.TryGetValue(type, out FieldInfo[] fields))
            {
                List<FieldInfo> list = new List<FieldInfo>();
                for (Type t = type; !IsEngineBase(t); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(Declared))
                    {
                        if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && IsSerializable(f.FieldType, true))
                        {
                            list.Add(f);
                        }
                    }
                }
                fields = list.ToArray();
                s_Serialized[type] = fields;
            }
            return fields;
        }

        static FieldInfo[] StateFields(Type type)
        {
            if (!s_State.TryGetValue(type, out FieldInfo[] fields))
            {
                List<FieldInfo> list = new List<FieldInfo>();
                for (Type t = type; !IsEngineBase(t); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(Declared))
                    {
                        if (!f.IsDefined(typeof(NonSerializedAttribute), false))
                        {
                            list.Add(f);
                        }
                    }
                }
                fields = list.ToArray();
                s_State[type] = fields;
            }
            return fields;
        }

        static object Create(Type t)
        {
            return t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(t, true)
                : RuntimeHelpers.GetUninitializedObject(t);
        }

        // ---- serializer defaults: no serialized string, list, array or [Serializable] object stays null ----

        internal static void ApplyDefaults(Component c)
        {
            if (c is MonoBehaviour && !IsBuiltIn(c.GetType()))
            {
                Defaults(c, c.GetType(), 0);
            }
        }

        static void Defaults(object target, Type type, int depth)
        {
            foreach (FieldInfo f in SerializedFields(type))
            {
                Type ft = f.FieldType;
                object value = f.GetValue(target);
                bool plainClass = !ft.IsValueType && ft != typeof(string) && !ft.IsArray && !IsList(ft) && !typeof(Object).IsAssignableFrom(ft);
                if (value == null)
                {
                    if (ft == typeof(string))
                    {
                        f.SetValue(target, "");
                    }
                    else if (ft.IsArray)
                    {
                        f.SetValue(target, Array.CreateInstance(ft.GetElementType(), 0));
                    }
                    else if (IsList(ft))
                    {
                        f.SetValue(target, Activator.CreateInstance(ft));
                    }
                    else if (plainClass && depth < MaxDepth)
                    {
                        value = Create(ft);
                        Defaults(value, ft, depth + 1);
                        f.SetValue(target, value);
                    }
                }
                else if (plainClass && depth < MaxDepth)
                {
                    Defaults(value, value.GetType(), depth + 1);
                }
            }
        }

        // ---- Instantiate ----

        // The clone is placed at the root, at the given position and rotation when place is set.
        internal static Object Instantiate(Object original, bool place, Vector3 position, Quaternion rotation)
        {
            if ((object)original == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            // An original that is neither a GameObject nor a Component, such as a Material, fails
            // this cast with InvalidCastException here, while Unity's Instantiate clones such
            // objects too.
            GameObject source = original is Component oc ? oc.gameObject : (GameObject)original;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            List<Component> sources = new List<Component>();
            GameObject root = CloneTree(source, null, map, sources);
            root.name = source.name + "(Clone)";
            if (place)
            {
                root.transform.position = position;
                root.transform.rotation = rotation;
            }
            foreach (Component src in sources)
            {
                Component dst = (Component)map[src];
                if (src is Behaviour b)
                {
                    ((Behaviour)dst).SetEnabledSilently(b.enabled);
                }
                bool builtIn = IsBuiltIn(src.GetType());
                foreach (FieldInfo f in builtIn ? StateFields(src.GetType()) : SerializedFields(src.GetType()))
                {
                    f.SetValue(dst, Copy(f.GetValue(src), map, 0));
                }
                ApplyDefaults(dst);
            }
            if (!root.m_Template && !Engine.Building && root.activeInHierarchy)
            {
                Engine.Activate(root);
            }
            return original is GameObject ? root : map[original];
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<Component> sources)
        {
            Transform st = src.transform;
            GameObject g = new GameObject(src.name, st is RectTransform);
            g.tag = src.tag;
            g.m_Active = src.activeSelf;
            Transform t = g.transform;
            t.localPosition = st.localPosition;
            t.localRotation = st.localRotation;
            t.localScale = st.localScale;
            if (st is RectTransform sr)
            {
                ((RectTransform)t).sizeDelta = sr.sizeDelta;
            }
            if ((object)parent != null)
            {
                t.m_Parent = parent;
                parent.m_Children.Add(t);
            }
            map[src] = g;
            map[st] = t;
            for (int i = 1; i < src.m_Components.Count; i++)
            {
                Component c = (Component)Activator.CreateInstance(src.m_Components[i].GetType(), true);
                g.Attach(c);
                map[src.m_Components[i]] = c;
                sources.Add(src.m_Components[i]);
            }
            foreach (Transform child in st.m_Children)
            {
                CloneTree(child.gameObject, t, map, sources);
            }
            return g;
        }

        // Lists, arrays, dictionaries and [Serializable] objects are copied; references into the cloned hierarchy point at the clones.
        static object Copy(object value, Dictionary<Object, Object> map, int depth)
        {
            if (value == null)
            {
                return null;
            }
            if (value is Object o)
            {
                return map.TryGetValue(o, out Object clone) ? clone : o;
            }
            Type t = value.GetType();
            if (t.IsValueType || value is string)
            {
                return value;
            }
            if (value is Array a)
            {
                Array copy = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++)
                {
                    copy.SetValue(Copy(a.GetValue(i), map, depth), i);
                }
                return copy;
            }
            if (IsList(t))
            {
                IList copy = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)value)
                {
                    copy.Add(Copy(item, map, depth));
                }
                return copy;
            }
            if (value is IDictionary && t.IsGenericType)
            {
                return Activator.CreateInstance(t, value);
            }
            if (depth < MaxDepth && IsSerializable(t, false))
            {
                object copy = Create(t);
                foreach (FieldInfo f in SerializedFields(t))
                {
                    f.SetValue(copy, Copy(f.GetValue(value), map, depth + 1));
                }
                return copy;
            }
            return value;
        }
    }
}
