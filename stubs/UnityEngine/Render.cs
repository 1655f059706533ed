// Stand-in for Unity's rendering components (UnityEngine): Camera, Renderer, SpriteRenderer, TextMesh, Sprite, Material.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                foreach (GameObject g in Engine.AllActive())
                    if (g.tag == "MainCamera")
                        foreach (Component c in g.comps) if (c is Camera cam && cam.enabled) return cam;
                return null;
            }
        }
    }

    public class Sprite : Object { }

    public class Material : Object
    {
        public Vector2 mainTextureOffset { get; set; }
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public Material material { get; } = new Material();   // each renderer (and each copy) its own instance
        public override string Describe()
        {
            if (!enabled) return "hidden";
            Vector2 o = material.mainTextureOffset;
            return o.x == 0 && o.y == 0 ? null : string.Format(System.Globalization.CultureInfo.InvariantCulture, "texture offset ({0:0.##}, {1:0.##})", o.x, o.y);
        }
    }
    public class MeshRenderer : Renderer { }
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public override string Describe() { return !enabled ? "hidden" : sprite != null ? sprite.name : null; }
    }

    public class TextMesh : Component
    {
        public string text { get; set; } = "";
        public override string Describe() { return string.IsNullOrEmpty(text) ? null : text; }
    }

    public sealed class GUILayoutOption { internal GUILayoutOption() { } }
    public static class GUILayout
    {
        public static readonly List<string> Drawn = new List<string>();
        /// <summary>
        /// Label only appends its text to Drawn, where Unity draws it; the Begin, End and spacing
        /// calls do nothing, and Width and Height return options that carry no size.
        /// </summary>
        public static void Label(string text, params GUILayoutOption[] options) { Drawn.Add(text); }
        public static void BeginArea(Rect r) { }
        public static void EndArea() { }
        public static void BeginVertical(params GUILayoutOption[] options) { }
        public static void EndVertical() { }
        public static void BeginHorizontal(params GUILayoutOption[] options) { }
        public static void EndHorizontal() { }
        public static void FlexibleSpace() { }
        public static void Space(float pixels) { }
        public static GUILayoutOption Width(float w) { return new GUILayoutOption(); }
        public static GUILayoutOption Height(float h) { return new GUILayoutOption(); }
    }
}
