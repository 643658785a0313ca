// Stand-in for the Unity engine: keys, buttons, axes and the mouse, held and released by the host.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode { Space, Return, Escape, LeftShift }
    public enum CursorLockMode { None }

    public static class Input
    {
        static HashSet<string> held = new HashSet<string>(), before = new HashSet<string>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static Vector3 mousePosition;

        /// <summary>Holds a key by name ("d", "space", "left shift", "mouse 0") or a named button ("Run").</summary>
        public static void Hold(string name) => held.Add(name);
        public static void Release(string name) => held.Remove(name);
        /// <summary>Sets an axis that no key drives, such as "Mouse ScrollWheel".</summary>
        public static void SetAxis(string name, float value) => axes[name] = value;

        public static bool GetKey(string name) => held.Contains(name);
        public static bool GetKeyDown(string name) => held.Contains(name) && !before.Contains(name);
        public static bool GetKeyUp(string name) => !held.Contains(name) && before.Contains(name);
        public static bool GetKey(KeyCode key) => GetKey(Name(key));
        public static bool GetKeyDown(KeyCode key) => GetKeyDown(Name(key));
        public static bool GetKeyUp(KeyCode key) => GetKeyUp(Name(key));

        public static bool GetButton(string name) => GetKey(Button(name));
        public static bool GetButtonDown(string name) => GetKeyDown(Button(name));
        public static bool GetButtonUp(string name) => GetKeyUp(Button(name));

        public static bool GetMouseButton(int button) => GetKey("mouse " + button);
        public static bool GetMouseButtonDown(int button) => GetKeyDown("mouse " + button);

        public static float GetAxis(string name)
        {
            switch (name)
            {
                case "Horizontal": return Pair("d", "right") - Pair("a", "left");
                case "Vertical": return Pair("w", "up") - Pair("s", "down");
                default: return axes.TryGetValue(name, out float value) ? value : 0;
            }
        }

        static float Pair(string key, string arrow) => GetKey(key) || GetKey(arrow) ? 1 : 0;
        static string Button(string name) => name == "Jump" ? "space" : name;

        // LeftShift is "left shift", as the engine names keys.
        static string Name(KeyCode key) => string.Concat(key.ToString().Select((c, i) => i > 0 && char.IsUpper(c) ? " " + c : c.ToString())).ToLower();

        internal static void EndFrame() => before = new HashSet<string>(held);

        internal static void Reset()
        {
            held.Clear();
            before.Clear();
            axes.Clear();
            mousePosition = Vector3.zero;
        }
    }

    public static class Cursor
    {
        public static CursorLockMode lockState;
        public static bool visible = true;
    }
}
