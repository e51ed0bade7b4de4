// Stand-in for the Unity engine's Input and KeyCode (UnityEngine): keys and the mouse as the host sets them.
namespace UnityEngine
{
    public enum KeyCode
    {
        Escape = 27,
        Space = 32
    }

    public static class Input
    {
        public static Vector3 mousePosition { get { return Engine.MousePosition; } }

        public static bool GetKeyDown(KeyCode key)
        {
            return Engine.KeysDown.Contains(key);
        }

        public static bool GetKey(KeyCode key)
        {
            return Engine.KeysDown.Contains(key);
        }

        public static bool GetMouseButton(int button)
        {
            return Engine.MouseButtons.Contains(button);
        }
    }
}
