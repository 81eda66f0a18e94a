// Stand-in for Unity's Gizmos and immediate-mode GUI: there is no editor view or screen to draw on, so
// drawing does nothing; GUI keeps the texts of the frame's OnGUI pass for the host.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;

        public static void DrawLine(Vector3 from, Vector3 to)
        {
        }

        public static void DrawCube(Vector3 center, Vector3 size)
        {
        }

        public static void DrawSphere(Vector3 center, float radius)
        {
        }

        public static void DrawIcon(Vector3 center, string name)
        {
        }
    }

    public static class GUI
    {
        // The texts drawn in this frame's OnGUI pass, for the host (Host.GuiTexts).
        internal static readonly List<string> drawn = new List<string>();

        // Nobody can type into it, so the text comes back unchanged.
        public static string TextArea(Rect position, string text)
        {
            drawn.Add(text);
            return text;
        }
    }
}
