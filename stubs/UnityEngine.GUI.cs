// Stand-in for UnityEngine (the engine is not rebuilt): immediate-mode GUI without rendering. Each control
// appends what it draws (kind, text, screen rect) to Player.drawn and answers the host's pointer and typed
// text; GL, GUIUtility and styles only hold values.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
    public static class GUI
    {
        static GUISkin currentSkin = new GUISkin();
        static readonly Stack<KeyValuePair<Vector2, Rect?>> scrollViews = new Stack<KeyValuePair<Vector2, Rect?>>();
        static Vector2 offset;           // from the coordinates of the current scroll view to the screen
        static Rect? clip;               // the visible area of the current scroll view
        static bool downUsed, upUsed, focusTaken;
        static Rect? focused;            // the focused TextField, known by its screen rect
        static string focusedName = "", nextName = "", typed = "";

        public static GUISkin skin { get { return currentSkin; } set { currentSkin = value ?? new GUISkin(); } }
        public static Matrix4x4 matrix { get; set; }

        public static void Label(Rect position, string text) { Record("Label", text, position); }
        public static void Label(Rect position, GUIContent content) { Record("Label", content?.text, position); }
        public static void Label(Rect position, string text, GUIStyle style) { Record("Label", text, position); }
        public static void Box(Rect position, string text) { Record("Box", text, position); }
        public static void Box(Rect position, string text, GUIStyle style) { Record("Box", text, position); }
        public static void DrawTexture(Rect position, Texture image) { Record("DrawTexture", image?.name, position); }

        // True when the left button goes up inside after going down inside; the first control takes the event.
        public static bool Button(Rect position, string text, GUIStyle style)
        {
            Rect r = Record("Button", text, position);
            nextName = "";
            TakeMouseDown(r);
            if (!Input.GetMouseButtonUp(0) || upUsed || !Under(r) || !r.Contains(Input.guiPressedAt)) return false;
            return upUsed = true;
        }

        public static string TextField(Rect position, string text, GUIStyle style) { return TextField(position, text, -1, style); }

        // A mouse-down inside gives the field keyboard focus; typed text goes to the focused field ('\b' deletes).
        public static string TextField(Rect position, string text, int maxLength, GUIStyle style)
        {
            Rect r = Place(position);
            text = text ?? "";
            if (TakeMouseDown(r)) { focused = r; focusTaken = true; }
            if (focused == r)
            {
                focusedName = nextName;
                foreach (char ch in typed)
                    if (ch == '\b') { if (text.Length > 0) text = text.Substring(0, text.Length - 1); }
                    else if (!char.IsControl(ch) && (maxLength < 0 || text.Length < maxLength)) text += ch;
                typed = "";
            }
            nextName = "";
            Player.drawn.Add(new GuiRecord { kind = "TextField", text = text, rect = r });
            return text;
        }

        public static void SetNextControlName(string name) { nextName = name ?? ""; }
        public static string GetNameOfFocusedControl() { return focused == null ? "" : focusedName; }

        // Controls inside are given in view coordinates; they are recorded and hit-tested at their screen rect.
        public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect)
        {
            Rect r = Record("ScrollView", "", position);
            scrollPosition.x = System.Math.Max(0, System.Math.Min(scrollPosition.x, viewRect.width - position.width));   // clamped, as Unity does
            scrollPosition.y = System.Math.Max(0, System.Math.Min(scrollPosition.y, viewRect.height - position.height));
            scrollViews.Push(new KeyValuePair<Vector2, Rect?>(offset, clip));
            offset = new Vector2(r.x - viewRect.x - scrollPosition.x, r.y - viewRect.y - scrollPosition.y);
            clip = r;
            return scrollPosition;
        }

        public static void EndScrollView()
        {
            if (scrollViews.Count == 0) return;
            var saved = scrollViews.Pop();
            offset = saved.Key; clip = saved.Value;
        }

        public static float HorizontalScrollbar(Rect position, float value, float size, float leftValue, float rightValue)
        {
            Record("HorizontalScrollbar", value.ToString(CultureInfo.InvariantCulture), position);
            return value;
        }

        static Rect Place(Rect r) { return new Rect(r.x + offset.x, r.y + offset.y, r.width, r.height); }
        static bool Under(Rect r) { return r.Contains(Input.guiMouse) && (clip == null || clip.Value.Contains(Input.guiMouse)); }

        static Rect Record(string kind, string text, Rect position)
        {
            Rect r = Place(position);
            Player.drawn.Add(new GuiRecord { kind = kind, text = text, rect = r });
            return r;
        }

        static bool TakeMouseDown(Rect r)
        {
            if (!Input.GetMouseButtonDown(0) || downUsed || !Under(r)) return false;
            return downUsed = true;
        }

        internal static void Begin()
        {
            downUsed = upUsed = focusTaken = false;
            typed = Input.typedThisFrame;
            nextName = "";
            scrollViews.Clear(); offset = Vector2.zero; clip = null;
        }

        // A mouse-down that no TextField took drops the keyboard focus.
        internal static void End()
        {
            if (Input.GetMouseButtonDown(0) && !focusTaken) { focused = null; focusedName = ""; }
        }

        internal static void Reset() { Begin(); focused = null; focusedName = ""; }
    }

    public static class GUIUtility
    {
        public static void RotateAroundPivot(float angle, Vector2 pivotPoint) { }
    }

    // GL draws nothing here.
    public static class GL
    {
        public const int LINES = 1, TRIANGLES = 4, QUADS = 7;
        public static void Begin(int mode) { }
        public static void End() { }
        public static void Color(Color c) { }
        public static void Vertex3(float x, float y, float z) { }
        public static void PushMatrix() { }
        public static void PopMatrix() { }
        public static void LoadPixelMatrix(float left, float right, float bottom, float top) { }
    }

    public class GUIContent
    {
        public string text;
        public GUIContent(string text) { this.text = text; }
    }

    public class GUIStyleState
    {
        public Color textColor = new Color(0, 0, 0, 1);
    }

    public class RectOffset
    {
        public RectOffset() { }
        public RectOffset(int left, int right, int top, int bottom) { }
    }

    // Text metric of the stand-in: 7 px a character, 16 px a line.
    public class GUIStyle
    {
        public const float charWidth = 7, lineHeight = 16;

        public string name = "";
        public Font font;
        public int fontSize;
        public FontStyle fontStyle;
        public GUIStyleState normal = new GUIStyleState(), focused = new GUIStyleState();
        public RectOffset border = new RectOffset();
        public bool stretchWidth = true;
        public TextAnchor alignment;

        public Vector2 CalcSize(GUIContent content)
        {
            string[] lines = (content?.text ?? "").Split('\n');
            return new Vector2(lines.Max(l => l.Length) * charWidth, lines.Length * lineHeight);
        }

        // Lines wrap at width.
        public float CalcHeight(GUIContent content, float width)
        {
            int perRow = System.Math.Max(1, (int)(width / charWidth));
            return (content?.text ?? "").Split('\n').Sum(l => System.Math.Max(1, (l.Length + perRow - 1) / perRow)) * lineHeight;
        }
    }

    public class GUISettings
    {
        public Color cursorColor = Color.white;
    }

    public class GUISkin : Object
    {
        public Font font;
        public GUIStyle box = new GUIStyle { name = "box" }, label = new GUIStyle { name = "label" },
            button = new GUIStyle { name = "button" };
        public GUIStyle[] customStyles = new GUIStyle[0];   // host API: looked up by name by GetStyle
        public GUISettings settings = new GUISettings();

        // A style by name (custom styles first, then the built-in ones); a default style when there is none.
        public GUIStyle GetStyle(string styleName)
        {
            return (customStyles ?? new GUIStyle[0]).Concat(new[] { box, label, button })
                .FirstOrDefault(s => s != null && string.Equals(s.name, styleName, System.StringComparison.OrdinalIgnoreCase))
                ?? new GUIStyle { name = styleName };
        }
    }

    public enum FontStyle { Normal, Bold }

    public enum TextAnchor { UpperLeft, MiddleCenter }
}
