// Host component: one entry of a button's onClick, which Unity keeps as editor data. Target is the
// component or GameObject the button calls, Method the handler, Argument its one argument as text.
// A button with several entries has several OnClick components, called in order. Method
// "Instantiate" makes a copy of the prefab that Target holds, as a spawner the editor wires would.
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

public class OnClick : MonoBehaviour
{
    public Object Target;
    public string Method;
    public string Argument;

    public void Click()
    {
        if (Method == "Instantiate")
        {
            Instantiate(Target);
            return;
        }
        int count = string.IsNullOrEmpty(Argument) ? 0 : 1;
        foreach (MethodInfo m in Target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public))
        {
            if (m.Name == Method && m.GetParameters().Length == count)
            {
                object[] args = count == 0 ? null : new object[] { Convert(m.GetParameters()[0].ParameterType) };
                m.Invoke(Target, BindingFlags.DoNotWrapExceptions, null, args, null);
                return;
            }
        }
        throw new MissingMethodException(Target.GetType().Name, Method);
    }

    object Convert(Type type)
    {
        if (type == typeof(string))
        {
            return Argument;
        }
        if (type.IsPrimitive)
        {
            return System.Convert.ChangeType(Argument, type, CultureInfo.InvariantCulture);
        }
        GameObject g = Named(Argument);
        if (g == null)
        {
            throw new ArgumentException("no object named " + Argument);
        }
        if (type == typeof(GameObject))
        {
            return g;
        }
        foreach (Component c in g.GetComponents<Component>())
        {
            if (type.IsInstanceOfType(c))
            {
                return c;
            }
        }
        throw new ArgumentException(Argument + " has no " + type.Name);
    }

    // An object argument is the nearest one of that name: the button itself, then under each of
    // its parents in turn (the editor links objects of the same prefab), then in the whole scene.
    GameObject Named(string name)
    {
        for (Transform t = transform; t; t = t.parent)
        {
            Transform found = Within(t, name);
            if (found)
            {
                return found.gameObject;
            }
        }
        return GameObject.Find(name);
    }

    static Transform Within(Transform t, string name)
    {
        if (t.name == name)
        {
            return t;
        }
        for (int i = 0; i < t.childCount; i++)
        {
            Transform found = Within(t.GetChild(i), name);
            if (found)
            {
                return found;
            }
        }
        return null;
    }
}
