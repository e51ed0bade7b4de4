// The player's touches, one a line: each word is also a public method that the tests call. After a
// touch one frame runs, so that Destroy and the next frame's input take effect; trigger contacts
// are the host's, as Unity's physics would report them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using Object = UnityEngine.Object;

public static class Touches
{
    // The pairs of objects whose triggers touch; each gets OnTriggerStay every frame.
    static readonly List<(GameObject, GameObject)> inside = new List<(GameObject, GameObject)>();

    public static void Run(string line)
    {
        Console.WriteLine("> " + line);
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return;
        }
        string rest = string.Join(" ", words.Skip(1));
        try
        {
            switch (words[0])
            {
                case "tap": Tap(rest); break;
                case "move": Move(Number(words[1]), Number(words[2])); break;
                case "hold": Hold(rest); break;
                case "release": Release(rest); break;
                case "key": Key((KeyCode)Enum.Parse(typeof(KeyCode), rest)); break;
                case "touch": Touch(); break;
                case "drag": Drag(Number(words[1])); break;
                case "enter": Pair(rest, Enter); break;
                case "exit": Pair(rest, Exit); break;
                case "wait": Wait(Number(words[1])); break;
                case "show": Console.WriteLine(Show(rest)); break;
                case "away": Away(Number(words[1])); break;
                case "bite": Bite(rest); break;
                case "type": Type(words[1], string.Join(" ", words.Skip(2))); break;
                case "colour": Colour(Number(words[1]), Number(words[2]), Number(words[3])); break;
                case "reward": Reward(int.Parse(words[1], CultureInfo.InvariantCulture)); break;
                case "purchase": Console.WriteLine(Purchase(rest)); break;
                default: throw new ArgumentException("unknown word " + words[0]);
            }
        }
        catch (Exception e)
        {
            Console.WriteLine("error: " + e.Message);
        }
    }

    static float Number(string text)
    {
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    // "<object> [<other>]": the whole text when it names an object, else the last word is the other.
    static void Pair(string rest, Action<string, string> touch)
    {
        int space = rest.LastIndexOf(' ');
        bool whole = space < 0 || Object.FindObjectsOfType<Transform>().Any(t => Matches(t, rest));
        touch(whole ? rest : rest.Substring(0, space), whole ? null : rest.Substring(space + 1));
    }

    // ---- the touches ----

    // Touches the newest active button of that name (or path "Parent/Child") that can be touched.
    public static void Tap(string button)
    {
        foreach (OnClick click in Object.FindObjectsOfType<OnClick>())
        {
            GameObject g = Over(click.gameObject);
            if (Matches(click.transform, button) && Touchable(g))
            {
                foreach (OnClick c in g.GetComponents<OnClick>())
                {
                    c.Click();
                }
                Frame();
                return;
            }
        }
        throw new ArgumentException("no button " + button + " to touch");
    }

    // A locked button's "Lock" child lies over it and takes the touch.
    static GameObject Over(GameObject g)
    {
        foreach (string name in new[] { "Lock", "lock" })
        {
            Transform cover = g.transform.FindChild(name);
            if (cover && cover.gameObject.activeInHierarchy && cover.GetComponent<OnClick>())
            {
                return cover.gameObject;
            }
        }
        return g;
    }

    // As in Unity: the Button is interactable and no CanvasGroup above it is switched off.
    static bool Touchable(GameObject g)
    {
        Button button = g.GetComponent<Button>();
        if (!button || !button.interactable)
        {
            return false;
        }
        for (Transform t = g.transform; t; t = t.parent)
        {
            CanvasGroup group = t.GetComponent<CanvasGroup>();
            if (group && !group.interactable)
            {
                return false;
            }
        }
        return true;
    }

    public static void Move(float horizontal, float vertical)
    {
        CrossPlatformInputManager.SetAxis("Horizontal", horizontal);
        CrossPlatformInputManager.SetAxis("Vertical", vertical);
        Frame();
    }

    public static void Hold(string button)
    {
        CrossPlatformInputManager.SetButtonDown(button);
        Frame();
    }

    public static void Release(string button)
    {
        CrossPlatformInputManager.SetButtonUp(button);
        Frame();
    }

    public static void Key(KeyCode key)
    {
        EngineHost.PressKey(key);
        Frame();
    }

    public static void Touch()
    {
        EngineHost.SetMouseButton(0, true);
        Frame();
        EngineHost.SetMouseButton(0, false);
    }

    // A finger put down mid-screen, moved dx pixels over ten frames, and lifted.
    public static void Drag(float dx)
    {
        Vector3 at = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
        EngineHost.SetMousePosition(at);
        EngineHost.SetMouseButton(0, true);
        Frame();
        for (int i = 0; i < 10; i++)
        {
            at.x += dx / 10;
            EngineHost.SetMousePosition(at);
            Frame();
        }
        EngineHost.SetMouseButton(0, false);
        Frame();
    }

    public static void Enter(string name, string other = null)
    {
        GameObject a = Find(name, false);
        GameObject b = other == null ? GameObject.FindWithTag("Player") : Find(other, false);
        if (!b)
        {
            throw new ArgumentException("no player");
        }
        if (!inside.Contains((a, b)))
        {
            inside.Add((a, b));
        }
        Contact(a, b, "OnTriggerEnter");
        Frame();
    }

    public static void Exit(string name, string other = null)
    {
        GameObject a = Find(name, false);
        GameObject b = other == null ? GameObject.FindWithTag("Player") : Find(other, false);
        inside.RemoveAll(p => p.Item1 == a && p.Item2 == b || p.Item1 == b && p.Item2 == a);
        Contact(a, b, "OnTriggerExit");
        Frame();
    }

    public static void Wait(float seconds)
    {
        int frames = Math.Max(1, (int)Math.Ceiling(seconds / EngineHost.FrameTime - 1e-4));
        for (int i = 0; i < frames; i++)
        {
            Frame();
        }
    }

    // ---- what others outside the game do ----

    // The phone sends the game to the background for that long and brings it back.
    public static void Away(float seconds)
    {
        Pause(true);
        Wait(seconds);
        Pause(false);
        Frame();
    }

    static void Pause(bool pause)
    {
        foreach (Transform t in Object.FindObjectsOfType<Transform>())
        {
            t.gameObject.SendMessage("OnApplicationPause", pause);
        }
    }

    // The enemy's behaviour tree attacks once, as its attack task calls it.
    public static void Bite(string enemy)
    {
        Find(enemy, false).GetComponent<Charactor>().Attack();
        Frame();
    }

    // The keyboard types the text into the field.
    public static void Type(string field, string text)
    {
        Find(field, false).GetComponent<InputField>().text = text;
        Frame();
    }

    // The Customization tab's colour picker (values 0 to 1) colours the leader through its card.
    public static void Colour(float r, float g, float b)
    {
        if (!GameObject.Find("CustomizationPanel"))
        {
            throw new InvalidOperationException("the Customization tab is not open");
        }
        GameObject leader = GameObject.FindWithTag("Player");
        Object.FindObjectsOfType<PlayerHealthSystem>().First(p => p.StatsOf == leader).color = new Color(r, g, b, 1);
        Frame();
    }

    // The ad service grants a reward.
    public static void Reward(int quantity)
    {
        PlayhavenManager.ReportReward(new PlayhavenReward { quantity = quantity });
        Frame();
    }

    // The ad service asks for a purchase; the answer is billing's.
    public static string Purchase(string sku)
    {
        string answer = "billing gave no answer";
        Action<string> failed = m => answer = m;
        GoogleIABManager.purchaseFailedEvent += failed;
        PlayhavenManager.ReportPurchase(new PlayhavenPurchase { productIdentifier = sku });
        GoogleIABManager.purchaseFailedEvent -= failed;
        Frame();
        return answer;
    }

    // One frame, then the stays of the contacts that last (a destroyed object leaves them).
    public static void Frame()
    {
        EngineHost.Step(EngineHost.FrameTime);
        inside.RemoveAll(p => !p.Item1 || !p.Item2);
        foreach ((GameObject a, GameObject b) in inside.ToArray())
        {
            Contact(a, b, "OnTriggerStay");
        }
    }

    static void Contact(GameObject a, GameObject b, string message)
    {
        a.SendMessage(message, b.GetComponent<Collider>());
        b.SendMessage(message, a.GetComponent<Collider>());
    }

    // ---- finding and showing ----

    // The newest active object of that name or path; with inactive, then the inactive ones too.
    public static GameObject Find(string path, bool inactive)
    {
        foreach (Transform t in inactive ? All() : Object.FindObjectsOfType<Transform>())
        {
            if (Matches(t, path))
            {
                return t.gameObject;
            }
        }
        throw new ArgumentException("no object " + path);
    }

    static IEnumerable<Transform> All()
    {
        Transform[] active = Object.FindObjectsOfType<Transform>();
        List<Transform> roots = new List<Transform>(active);
        for (int i = Host.Made.Count - 1; i >= 0; i--)
        {
            if (Host.Made[i])
            {
                roots.Add(Host.Made[i].transform);
            }
        }
        return roots.Concat(roots.SelectMany(Below));
    }

    static IEnumerable<Transform> Below(Transform t)
    {
        for (int i = 0; i < t.childCount; i++)
        {
            yield return t.GetChild(i);
            foreach (Transform d in Below(t.GetChild(i)))
            {
                yield return d;
            }
        }
    }

    static bool Matches(Transform t, string path)
    {
        string[] names = path.Split('/');
        for (int i = names.Length - 1; i >= 0; i--, t = t.parent)
        {
            if (!t || t.name != names[i])
            {
                return false;
            }
        }
        return true;
    }

    // The object's active state, then each component's public fields and properties that are
    // simple values or objects (shown by name).
    public static string Show(string path)
    {
        GameObject g = Find(path, true);
        StringBuilder s = new StringBuilder(g.name + ": " + (g.activeInHierarchy ? "active" : "inactive") + ", tag " + g.tag);
        foreach (Component c in g.GetComponents<Component>())
        {
            s.Append("\n  " + c.GetType().Name + ":");
            foreach (MemberInfo m in c.GetType().GetMembers(BindingFlags.Public | BindingFlags.Instance))
            {
                string value = Value(c, m);
                if (value != null)
                {
                    s.Append(" " + m.Name + "=" + value);
                }
            }
        }
        return s.ToString();
    }

    static string Value(Component c, MemberInfo m)
    {
        Type declaring = m.DeclaringType;
        if (declaring == typeof(Object) || declaring == typeof(Component) || declaring == typeof(MonoBehaviour) || declaring == typeof(object))
        {
            return null;
        }
        Type type;
        object value;
        try
        {
            if (m is FieldInfo f)
            {
                type = f.FieldType;
                value = f.GetValue(c);
            }
            else if (m is PropertyInfo p && p.CanRead && p.GetIndexParameters().Length == 0)
            {
                type = p.PropertyType;
                value = p.GetValue(c);
            }
            else
            {
                return null;
            }
        }
        catch (Exception)
        {
            return null;
        }
        if (typeof(Object).IsAssignableFrom(type))
        {
            return value as Object ? ((Object)value).name : "null";
        }
        string text = Convert.ToString(value, CultureInfo.InvariantCulture);
        bool simple = type.IsPrimitive || type.IsEnum || type == typeof(string) || type.IsValueType && type.Namespace == "UnityEngine";
        return simple && text != type.FullName ? text : null;
    }
}
