// Stand-in for the Unity engine (UnityEngine): the application, settings, time, input, screen,
// cursor, layers, log and the immediate-mode GUI. Frames and input are driven by the host
// (stubs/Player) through the internal members.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Application
    {
        public static int targetFrameRate;
        internal static bool quitRequested;

        public static int loadedLevel { get; internal set; }

        public static string loadedLevelName { get { return "Level" + loadedLevel; } }

        /// <summary>The save folder: $GAME_DATA_PATH, or a folder under the user's home.</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                {
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "crew-game");
                }
                Directory.CreateDirectory(path);
                return path;
            }
        }

        /// <summary>Switches scene at the end of the frame.</summary>
        public static void LoadLevel(int index) { PlayerLoop.pendingLevel = index; }

        public static void Quit() { quitRequested = true; }
    }

    /// <summary>Settings kept in a file in the save folder, so that they survive a restart.</summary>
    public static class PlayerPrefs
    {
        static string File { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        static Dictionary<string, string> Read()
        {
            var values = new Dictionary<string, string>();
            if (!System.IO.File.Exists(File)) { return values; }
            foreach (string line in System.IO.File.ReadAllLines(File))
            {
                int split = line.IndexOf('=');
                if (split > 0) { values[line.Substring(0, split)] = line.Substring(split + 1); }
            }
            return values;
        }

        static void Write(string key, string value)
        {
            Dictionary<string, string> values = Read();
            values[key] = value;
            System.IO.File.WriteAllLines(File, values.Select(v => v.Key + "=" + v.Value));
        }

        public static bool HasKey(string key) { return Read().ContainsKey(key); }

        public static int GetInt(string key)
        {
            return Read().TryGetValue(key, out string v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i) ? i : 0;
        }

        public static float GetFloat(string key)
        {
            return Read().TryGetValue(key, out string v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : 0f;
        }

        public static void SetInt(string key, int value) { Write(key, value.ToString(CultureInfo.InvariantCulture)); }

        public static void SetFloat(string key, float value) { Write(key, value.ToString(CultureInfo.InvariantCulture)); }
    }

    public static class Time
    {
        /// <summary>Every frame is 1/60 s.</summary>
        public static float deltaTime { get { return 1f / 60f; } }
    }

    public enum KeyCode
    {
        None, A, C, D, E, Q, S, W, Z, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, DownArrow, UpArrow, LeftArrow, RightArrow,
        Escape, Tab, Space, KeypadMinus, KeypadPlus, Minus, Plus, LeftBracket, RightBracket, Mouse2
    }

    /// <summary>
    /// Keys, mouse buttons and scroll set by the host for one frame; the mouse position stays, and so
    /// does the left button while the host holds it after pressing it.
    /// </summary>
    public static class Input
    {
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static readonly bool[] mouseButtons = new bool[3];
        internal static bool mouseHeld;
        internal static float scroll;

        public static Vector3 mousePosition { get; internal set; }

        public static bool GetKey(KeyCode key) { return keys.Contains(key); }

        public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }

        public static bool GetMouseButtonDown(int button) { return mouseButtons[button]; }

        public static float GetAxisRaw(string axisName) { return axisName == "Mouse ScrollWheel" ? scroll : 0f; }

        internal static void EndFrame()
        {
            keys.Clear();
            Array.Clear(mouseButtons, 0, mouseButtons.Length);
            scroll = 0;
        }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1280;
        public static int height { get; private set; } = 800;
        public static bool fullScreen { get; private set; }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }
    }

    public enum CursorMode { Auto, ForceSoftware }

    public static class Cursor
    {
        internal static Texture2D texture;

        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) { Cursor.texture = texture; }
    }

    public static class LayerMask
    {
        static readonly List<string> layers = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };

        public static int NameToLayer(string layerName)
        {
            if (!layers.Contains(layerName)) { layers.Add(layerName); }
            return layers.IndexOf(layerName);
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
    }

    public enum TextAnchor { UpperLeft, UpperCenter }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public GUIStyleState normal = new GUIStyleState();
        public TextAnchor alignment;
        public bool wordWrap;
    }

    public static class GUIUtility
    {
        public static int hotControl { get { return 0; } }
    }

    public class Event
    {
        public int button;

        public static Event current { get; } = new Event();
    }

    /// <summary>
    /// The immediate-mode GUI: nothing is drawn, but the labels, buttons and text fields that a frame's
    /// OnGUI draws are kept for the host to show. In the next frame's first OnGUI pass, a button the host
    /// presses is true and the text field returns the text the host types; the second pass repaints.
    /// </summary>
    public static class GUI
    {
        public delegate void WindowFunction(int id);

        public static Color backgroundColor = Color.white;
        public static Color color = Color.white;
        public static bool enabled = true;

        /// <summary>The text (or its first line) of the button pressed in the next frame.</summary>
        internal static string pressed;
        /// <summary>The text typed into the text field in the next frame.</summary>
        internal static string typed;
        /// <summary>What the last frame repainted, one line each, as the host shows it.</summary>
        internal static List<string> drawn = new List<string>();
        static List<string> drawing = new List<string>();

        /// <summary>A disabled button (GUI.enabled false) can't be pressed; one press reaches one button.</summary>
        public static bool Button(Rect position, string text)
        {
            string shown = text.Replace("\n", " / ");
            drawing.Add("(" + shown + ")" + (enabled ? "" : " disabled"));
            if (!enabled || pressed == null || (pressed != shown && pressed != text.Split('\n')[0])) { return false; }
            pressed = null;
            return true;
        }

        public static void Label(Rect position, string text) { drawing.Add(text.Replace("\n", " / ")); }

        public static void DrawTexture(Rect position, Texture image) { }

        public static string TextField(Rect position, string text, int maxLength)
        {
            if (typed != null)
            {
                text = typed.Length > maxLength ? typed.Substring(0, maxLength) : typed;
                typed = null;
            }
            drawing.Add("text field: " + text);
            return text;
        }

        /// <summary>Ends an OnGUI pass: the input went to this pass, and what it drew is shown.</summary>
        internal static void EndPass()
        {
            drawn = drawing;
            drawing = new List<string>();
            pressed = null;
            typed = null;
        }

        public static Rect Window(int id, Rect clientRect, WindowFunction func, string text) { return clientRect; }
    }
}
