// Stand-in for Unity Standard Assets' CrossPlatformInputManager (UnityStandardAssets.CrossPlatformInput):
// virtual axes and buttons that the on-screen joystick and buttons (here the host) set. A press or
// release made at frame F is read in frame F + 1, as in the real package.
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    /// <summary>
    /// Keeps axes and buttons in two dictionaries keyed by name; reading an unknown name gives 0 or
    /// false without adding it, while setting a button adds it, starting from frame -2 so no Down
    /// or Up reads true before a set.
    /// </summary>
    public static class CrossPlatformInputManager
    {
        class VirtualButton
        {
            public bool held;
            public int pressedFrame = -2;
            public int releasedFrame = -2;
        }

        static Dictionary<string, float> axes = new Dictionary<string, float>();
        static Dictionary<string, VirtualButton> buttons = new Dictionary<string, VirtualButton>();

        public static float GetAxis(string name)
        {
            float value;
            axes.TryGetValue(name, out value);
            return value;
        }

        public static void SetAxis(string name, float value)
        {
            axes[name] = value;
        }

        public static bool GetButton(string name)
        {
            return buttons.ContainsKey(name) && buttons[name].held;
        }

        public static bool GetButtonDown(string name)
        {
            return buttons.ContainsKey(name) && buttons[name].pressedFrame + 1 == Time.frameCount;
        }

        public static bool GetButtonUp(string name)
        {
            return buttons.ContainsKey(name) && buttons[name].releasedFrame + 1 == Time.frameCount;
        }

        public static void SetButtonDown(string name)
        {
            VirtualButton button = Button(name);
            button.held = true;
            button.pressedFrame = Time.frameCount;
        }

        public static void SetButtonUp(string name)
        {
            VirtualButton button = Button(name);
            button.held = false;
            button.releasedFrame = Time.frameCount;
        }

        static VirtualButton Button(string name)
        {
            if (!buttons.ContainsKey(name))
            {
                buttons[name] = new VirtualButton();
            }
            return buttons[name];
        }
    }
}
