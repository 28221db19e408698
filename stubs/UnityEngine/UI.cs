// Stand-in for Unity: UI text, immediate-mode GUI labels kept for the example to print, and the renderer's
// material, which keeps its shader values by name.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class GUI
    {
        /// <summary>The labels drawn in the last frame.</summary>
        public static readonly List<string> labels = new List<string>();

        public static void Label(Rect position, string text, GUIStyle style) => labels.Add(text);
    }

    public class GUIStyle
    {
        public TextAnchor alignment;
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public enum TextAnchor { UpperLeft }

    public class Renderer : Component
    {
        Material instance;

        public Material material => instance ??= new Material();
    }

    public class Material
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public void SetInt(string name, int value) => values[name] = value;
        public int GetInt(string name) => values.TryGetValue(name, out object value) ? (int)value : 0;
        public void SetVectorArray(string name, Vector4[] vectors) => values[name] = vectors.Clone();
        public Vector4[] GetVectorArray(string name) => values.TryGetValue(name, out object value) ? (Vector4[])value : null;
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}
