// Stand-in for UnityEngine (the engine is not rebuilt): Time, Input, Screen, Application, Debug, Resources,
// Random and LayerMask. Input, Screen and Application are fed by the start program (host setters).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    // A fixed step of 0.02 s a frame; Player.Frame advances it.
    public static class Time
    {
        public static float time { get { return (float)Player.time; } }
        public static float timeSinceLevelLoad { get { return (float)Player.timeSinceLevelLoad; } }
        public static float deltaTime { get { return 0.02f; } }
        public static float fixedDeltaTime { get { return 0.02f; } }
    }

    public static class Input
    {
        static Vector3 position;
        static readonly bool[] held = new bool[3], was = new bool[3], down = new bool[3], up = new bool[3];
        static HashSet<KeyCode> keysPressed = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>();
        static string typed = "";
        internal static string typedThisFrame = "";
        internal static Vector2 guiPressedAt;   // where the left button went down, GUI coordinates

        public static Vector3 mousePosition { get { return position; } }
        public static bool GetMouseButton(int button) { return held[button]; }
        public static bool GetMouseButtonDown(int button) { return down[button]; }
        public static bool GetMouseButtonUp(int button) { return up[button]; }
        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }

        // Host API. guiY is from the top of the screen; mousePosition is Unity screen space (y from the bottom).
        public static void SetMousePosition(float x, float guiY) { position = new Vector3(x, Screen.height - guiY, 0); }
        public static void SetMouseButton(int button, bool isDown) { held[button] = isDown; }
        public static void PressKey(KeyCode key) { keysPressed.Add(key); }   // down during the next frame only
        public static void TypeText(string s) { typed += s; }               // to the focused TextField, next frame

        internal static Vector2 guiMouse { get { return new Vector2(position.x, Screen.height - position.y); } }

        internal static void BeginFrame()
        {
            for (int b = 0; b < held.Length; b++)
            {
                down[b] = held[b] && !was[b];
                up[b] = !held[b] && was[b];
                was[b] = held[b];
            }
            if (down[0]) guiPressedAt = guiMouse;
            keysDown = keysPressed; keysPressed = new HashSet<KeyCode>();
            typedThisFrame = typed; typed = "";
        }

        internal static void Reset()
        {
            position = Vector3.zero;
            foreach (var a in new[] { held, was, down, up }) Array.Clear(a, 0, a.Length);
            keysPressed.Clear(); keysDown.Clear();
            typed = typedThisFrame = "";
        }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1024;
        public static int height { get; private set; } = 768;
        public static bool showCursor { get; set; } = true;
        public static void SetSize(int w, int h) { width = w; height = h; }   // host API
    }

    // The web page and its LMS are a host that is not rebuilt: ExternalCall/ExternalEval become log lines.
    public static class Application
    {
        public static bool isWebPlayer;
        public static bool isEditor;
        public static string srcValue = "";
        public static string loadedLevelName { get; internal set; }

        public static void LoadLevel(string name) { Player.pendingLevel = name; }   // done at the end of the frame
        public static void Quit() { Player.quit = true; }
        public static void ExternalEval(string script) { Player.log.Add("ExternalEval " + script); }
        public static void ExternalCall(string functionName, params object[] args)
        {
            Player.log.Add("ExternalCall " + functionName + "(" + string.Join(", ", args.Select(a => a is string s ? "\"" + s + "\"" : "" + a)) + ")");
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Player.log.Add(message == null ? "Null" : message.ToString()); }
        public static void LogWarning(object message) { Player.log.Add("Warning: " + message); }
        public static void LogError(object message) { Player.log.Add("Error: " + message); }
    }

    // The art is missing: a blank placeholder of the asked type, named by its path (one per path and type).
    public static class Resources
    {
        static readonly Dictionary<(string, Type), Object> loaded = new Dictionary<(string, Type), Object>();

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (!typeof(Object).IsAssignableFrom(systemTypeInstance)) return null;
            if (!loaded.TryGetValue((path, systemTypeInstance), out var o))
            {
                o = (Object)Activator.CreateInstance(systemTypeInstance, true);
                o.name = path;
                loaded[(path, systemTypeInstance)] = o;
            }
            return o;
        }
    }

    public static class Random
    {
        static System.Random rng = new System.Random();
        public static int seed { set { rng = new System.Random(value); } }
        public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }   // max excluded
    }

    public static class LayerMask
    {
        static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };

        // Built-in layers 0-7; any other name gets the next free user layer (8..31) the first time it is asked.
        public static int NameToLayer(string layerName)
        {
            int i = names.IndexOf(layerName);
            if (i < 0 && names.Count < 32) { names.Add(layerName); i = names.Count - 1; }
            return i;
        }
    }

    public enum KeyCode { Escape = 27, D = 100 }
}
