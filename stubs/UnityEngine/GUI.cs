// Stand-in for Unity 3's immediate-mode GUI: nothing is drawn; every call of a frame is recorded
// (kind, control name, text or value) for the host to print, and a click or typing that the host asked
// for is given to the control showing that text or bearing that name on the next frame.
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public class GUIStyle { }

    public class GUISkin : Object { }

    public static class GUI
    {
        public class Control
        {
            public string Kind, Name, Text;
            public override string ToString() => Kind + (Name != null ? " [" + Name + "]" : "") + ": " + Text;
        }

        static string requestedClick, click;
        static (string name, string text)? requestedType, typed;
        static string nextName;
        public static List<Control> Controls { get; private set; } = new List<Control>();
        public static GUISkin skin { get; set; }

        /// <summary>On the next frame, the button, toggle or grid cell showing this text is clicked.</summary>
        public static void Click(string text) => requestedClick = text;
        /// <summary>On the next frame, the text field or slider of that name (or showing that text) gets this text.</summary>
        public static void Type(string name, string text) => requestedType = (name, text);

        internal static void Reset() { requestedClick = null; requestedType = null; BeginFrame(); }

        internal static void BeginFrame()
        {
            click = requestedClick; typed = requestedType;
            requestedClick = null; requestedType = null; nextName = null;
            Controls = new List<Control>();
        }

        static string Record(string kind, string text)
        {
            var name = nextName;
            nextName = null;
            Controls.Add(new Control { Kind = kind, Name = name, Text = text });
            return name;
        }

        static bool Clicked(string text)
        {
            if (click == null || click != text) return false;
            click = null;
            return true;
        }

        static string Typed(string name, string shown)
        {
            if (typed == null || (name != null ? typed.Value.name != name : typed.Value.name != shown)) return null;
            var text = typed.Value.text;
            typed = null;
            return text;
        }

        public static void SetNextControlName(string name) => nextName = name;
        public static void Label(Rect position, string text) => Record("Label", text);
        public static void Label(Rect position, string text, GUIStyle style) => Record("Label", text);
        public static void Box(Rect position, Texture image) => Record("Box", image?.name);
        public static void Box(Rect position, string text) => Record("Box", text);
        public static void DrawTexture(Rect position, Texture image) => Record("Texture", image?.name);
        public static void TextArea(Rect position, string text, GUIStyle style) => Record("TextArea", text);

        public static bool Button(Rect position, string text)
        {
            Record("Button", text);
            return Clicked(text);
        }

        public static bool Button(Rect position, string text, GUIStyle style) => Button(position, text);

        public static bool Toggle(Rect position, bool value, string text)
        {
            Record("Toggle", text + " = " + value);
            return Clicked(text) ? !value : value;
        }

        public static int SelectionGrid(Rect position, int selected, string[] texts, int xCount)
        {
            Record("SelectionGrid", string.Join(" | ", texts) + " = " + selected);
            for (var i = 0; i < texts.Length; i++)
                if (Clicked(texts[i])) return i;
            return selected;
        }

        public static string TextField(Rect position, string text)
        {
            var name = nextName;
            var result = Typed(name, text) ?? text;
            Record("TextField", result);
            return result;
        }

        public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
        {
            var name = nextName;
            var text = Typed(name, value.ToString(CultureInfo.InvariantCulture));
            if (text != null) value = System.Math.Clamp(float.Parse(text, CultureInfo.InvariantCulture), leftValue, rightValue);
            Record("HorizontalSlider", value.ToString(CultureInfo.InvariantCulture));
            return value;
        }

        public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect) => scrollPosition;
        public static void EndScrollView() { }
    }
}
