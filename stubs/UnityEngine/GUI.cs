// Stand-in for the Unity 4 engine (UnityEngine.dll), not the engine itself: IMGUI, which records
// every call and answers a tap, and the assets. The game's art is not in the repository, so every
// loaded texture, skin and clip is a blank placeholder named as Unity names the asset.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class GUI
    {
        public class Record
        {
            public string kind, skin, text;
            public Rect rect;
            public bool enabled;

            public override string ToString()
            {
                return kind + " " + (kind == "button" ? skin + " " + rect + (enabled ? "" : " disabled") : text + " " + rect);
            }
        }

        internal static List<Record> records = new List<Record>();
        static readonly Stack<Vector2> groups = new Stack<Vector2>();

        public static GUISkin skin { get; set; }
        public static bool enabled { get; set; } = true;
        public static int depth { get; set; }

        // Each script's OnGUI starts from the default state, as in Unity.
        internal static void BeginScript()
        {
            skin = null;
            enabled = true;
            depth = 0;
            groups.Clear();
        }

        static Rect Add(string kind, Rect r, string text)
        {
            foreach (var g in groups) { r.x += g.x; r.y += g.y; }
            records.Add(new Record { kind = kind, skin = skin ? skin.name : "", text = text, rect = r, enabled = enabled });
            return r;
        }

        public static bool Button(Rect position, string text)
        {
            Rect r = Add("button", position, text);
            if (!enabled || Player.tap == null || !r.Contains(Player.tap.Value)) return false;
            Player.tap = null;
            return true;
        }

        public static void Label(Rect position, string text) { Add("label", position, text); }
        public static void DrawTexture(Rect position, Texture image) { Add("texture", position, image ? image.name : "(none)"); }
        public static void DrawTextureWithTexCoords(Rect position, Texture image, Rect texCoords) { DrawTexture(position, image); }
        public static void BeginGroup(Rect position) { groups.Push(new Vector2(position.x, position.y)); }
        public static void EndGroup() { groups.Pop(); }
    }

    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

    public class GUIStyleState
    {
        public Texture2D background = new Texture2D(64, 64);
    }

    public class GUIStyle
    {
        public GUIStyleState normal = new GUIStyleState(), active = new GUIStyleState();
        public int fontSize;
        public FontStyle fontStyle;
    }

    public class GUISkin : Object
    {
        public GUIStyle button = new GUIStyle(), label = new GUIStyle();
    }

    public class Texture : Object
    {
        public int width, height;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class GUITexture : Behaviour
    {
        public Texture texture;
        public Rect pixelInset;
    }

    public class AudioClip : Object
    {
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        // One placeholder per path, so changes to a loaded skin stay, as in Unity. As in Unity, a
        // script's constructor may not load.
        public static Object Load(string path, Type type)
        {
            if (Player.constructing) throw new InvalidOperationException("Load is not allowed to be called from a MonoBehaviour constructor, call it in Awake or Start instead.");
            Object asset;
            if (!loaded.TryGetValue(path, out asset))
            {
                asset = type == typeof(Texture2D) ? new Texture2D(64, 64) : (Object)Activator.CreateInstance(type);
                asset.name = path.Split('/').Last();
                loaded[path] = asset;
            }
            return asset;
        }
    }
}
