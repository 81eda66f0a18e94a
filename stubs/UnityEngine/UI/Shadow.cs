// Stand-in for Unity's UI vertex effects (UIVertex, BaseVertexEffect, Shadow): they edit a vertex list when one is handed to them; nothing is drawn.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public struct UIVertex
    {
        public Vector3 position;
        public Color32 color;
    }
}

namespace UnityEngine.UI
{
    public abstract class BaseVertexEffect : UIBehaviour
    {
        public abstract void ModifyVertices(List<UIVertex> verts);
    }

    public class Shadow : BaseVertexEffect
    {
        protected Shadow()
        {
        }

        public Color effectColor { get; set; } = new Color(0f, 0f, 0f, 0.5f);

        public Vector2 effectDistance { get; set; } = new Vector2(1f, -1f);

        public override void ModifyVertices(List<UIVertex> verts)
        {
            if (!IsActive())
                return;
            ApplyShadow(verts, effectColor, 0, verts.Count, effectDistance.x, effectDistance.y);
        }

        // Turns verts[start..end) into the shadow (moved by x, y and given color) and appends an
        // unchanged copy of them, so the original shape comes after its shadow and a further call on
        // the appended range casts the next shadow from the original place.
        protected void ApplyShadow(List<UIVertex> verts, Color32 color, int start, int end, float x, float y)
        {
            for (int i = start; i < end; i++)
            {
                UIVertex vertex = verts[i];
                verts.Add(vertex);
                vertex.position = new Vector3(vertex.position.x + x, vertex.position.y + y, vertex.position.z);
                vertex.color = color;
                verts[i] = vertex;
            }
        }
    }
}
