// Stand-in of the Unity engine's Input: keys, mouse buttons, mouse position, scroll and axes are set by
// the driver (the example or a test); "Down" and "Up" hold for the one frame after the change, and a
// named button's "Down" for the one frame after its axis goes from 0 to non-zero.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), pressed = new HashSet<KeyCode>(), released = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly HashSet<string> buttonsPressed = new HashSet<string>(), buttonsDown = new HashSet<string>();
        public static Vector3 mousePosition;
        public static Vector2 mouseScrollDelta;
        public static bool anyKey { get { return held.Count > 0; } }
        public static bool anyKeyDown { get { return down.Count > 0; } }
        public static int touchCount { get { return 0; } }

        internal static void Reset()
        {
            held.Clear(); pressed.Clear(); released.Clear(); down.Clear(); up.Clear(); axes.Clear();
            buttonsPressed.Clear(); buttonsDown.Clear();
            mousePosition = Vector3.zero; mouseScrollDelta = Vector2.zero;
        }
        internal static void BeginFrame()
        {
            down.Clear(); up.Clear();
            down.UnionWith(pressed); up.UnionWith(released);
            pressed.Clear(); released.Clear();
            buttonsDown.Clear(); buttonsDown.UnionWith(buttonsPressed); buttonsPressed.Clear();
        }

        /// <summary>The driver presses or releases a key; GetKeyDown/Up see it in the next frame.</summary>
        public static void SetKey(KeyCode key, bool isDown)
        {
            if (isDown && held.Add(key)) pressed.Add(key);
            if (!isDown && held.Remove(key)) released.Add(key);
        }
        public static void SetMouseButton(int button, bool isDown) { SetKey(KeyCode.Mouse0 + button, isDown); }
        /// <summary>The driver moves an axis, or holds (non-zero) and releases (0) a named button.</summary>
        public static void SetAxis(string axisName, float value)
        {
            if (GetAxis(axisName) == 0f && value != 0f) buttonsPressed.Add(axisName);
            axes[axisName] = value;
        }

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
        public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }
        public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out var v) ? v : 0f; }
        public static float GetAxisRaw(string axisName) { return GetAxis(axisName); }
        public static bool GetButton(string buttonName) { return GetAxis(buttonName) != 0f; }
        public static bool GetButtonDown(string buttonName) { return buttonsDown.Contains(buttonName); }
        /// <summary>A key by the engine's name for it ("a", "r", "up", "left shift"...); unknown names throw as in the engine.</summary>
        public static bool GetKey(string name) { return GetKey(KeyByName(name)); }
        static KeyCode KeyByName(string name)
        {
            string n = name.Replace(" ", "");
            if (n.Length == 1 && char.IsDigit(n[0])) n = "Alpha" + n;
            if (n == "up" || n == "down" || n == "left" || n == "right") n += "Arrow";
            if (System.Enum.TryParse(n, true, out KeyCode key)) return key;
            throw new System.ArgumentException("Input Key named: " + name + " is unknown");
        }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127, KeypadEnter = 271, UpArrow = 273, DownArrow, RightArrow, LeftArrow,
        RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306, LeftAlt = 308,
        Mouse0 = 323, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5, Mouse6
    }
}
