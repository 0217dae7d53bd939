// A stand-in for the Unity engine, written for this game: input that the host sets, the cursor and
// the application.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { Space, Escape }

    public static class Input
    {
        private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        private static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        private static readonly HashSet<int> buttons = new HashSet<int>();
        public static Vector3 mousePosition;

        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var value) ? value : 0;
        public static bool GetKeyUp(KeyCode key) => keys.Contains(key);
        public static bool GetMouseButtonUp(int button) => buttons.Contains(button);
        public static bool anyKey => keys.Count > 0;

        // Host: an axis is held until set again; a release lasts the next frame.
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;
        public static void ReleaseKey(KeyCode key) => keys.Add(key);
        public static void ReleaseMouseButton(int button) => buttons.Add(button);

        internal static void EndFrame()
        {
            keys.Clear();
            buttons.Clear();
        }

        internal static void Clear()
        {
            EndFrame();
            axes.Clear();
            mousePosition = Vector3.zero;
        }
    }

    public enum CursorLockMode { None, Locked, Confined }

    public static class Cursor
    {
        public static CursorLockMode lockState;
        public static bool visible = true;
    }

    public static class Application
    {
        public static string persistentDataPath = ".";
        // Host: tells that Quit was called.
        public static bool quitCalled { get; internal set; }

        public static void Quit() => quitCalled = true;
    }
}
