// A stand-in for the Unity engine: the immediate-mode GUI, the screen and the input of one frame.
using System;

namespace UnityEngine
{
    public static class GUI
    {
        public static GUISkin skin;

        public static void DrawTexture(Rect position, Texture image) => Engine.Say($"DrawTexture {position} {Name(image)}");

        /// <summary>True when the host's click of this frame lies inside the button.</summary>
        public static bool Button(Rect position, string text, GUIStyle style)
        {
            // The text argument is ignored and nothing is drawn; only a line is recorded. Unity's
            // GUI.Button draws its text and reacts to real mouse input rather than a host-set
            // click.
            bool clicked = Engine.click is { } c && c.x >= position.x && c.x < position.x + position.width
                && c.y >= position.y && c.y < position.y + position.height;
            Engine.Say($"Button {position} {Name(style.normal.background)}{(clicked ? " clicked" : "")}");
            return clicked;
        }

        public static void Box(Rect position, string text, GUIStyle style) => Engine.Say($"Box {position} {Name(style.normal.background)}");

        static string Name(Object o) => o?.name ?? "none";
    }

    [Serializable]
    public class GUIStyle
    {
        public GUIStyleState normal = new GUIStyleState();
        public GUIStyleState hover = new GUIStyleState();
        public GUIStyleState active = new GUIStyleState();
        public Font font;
        public int fontSize;
        public TextAnchor alignment;
    }

    public class GUIStyleState
    {
        public Texture2D background;
        public Color textColor;
    }

    public enum TextAnchor { MiddleCenter }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color yellow => new Color(1, 0.92f, 0.016f, 1);
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public override string ToString() => FormattableString.Invariant($"({x:0.##}, {y:0.##}, {width:0.##}, {height:0.##})");
    }

    public class GUISkin : Object { }
    public class GUITexture : Behaviour { }
    public class Texture : Object { }
    public class Texture2D : Texture { }
    public class Font : Object { }

    public enum ScreenOrientation { LandscapeLeft }

    public static class Screen
    {
        public static int width, height;
        public static ScreenOrientation orientation;
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Engine.keyDown == key;
    }
}
