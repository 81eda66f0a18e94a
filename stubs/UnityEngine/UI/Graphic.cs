// Stand-in for Unity's UI graphics (Graphic, Text, Image) and the fonts and groups they use: data holders, nothing is drawn.
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public class Font : Object
    {
    }

    public enum TextAnchor
    {
        UpperLeft,
        UpperCenter,
        UpperRight,
        MiddleLeft,
        MiddleCenter,
        MiddleRight,
        LowerLeft,
        LowerCenter,
        LowerRight
    }

    public class TextGenerator
    {
        public int fontSizeUsedForBestFit { get; internal set; }
    }

    public class CanvasGroup : Behaviour
    {
        private float m_Alpha = 1f;

        public float alpha
        {
            get { return m_Alpha; }
            set { m_Alpha = Mathf.Clamp01(value); }
        }
    }
}

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : UIBehaviour
    {
        public virtual Color color { get; set; } = Color.white;

        public RectTransform rectTransform
        {
            get { return transform as RectTransform; }
        }
    }

    public abstract class MaskableGraphic : Graphic
    {
    }

    public class Text : MaskableGraphic
    {
        private readonly TextGenerator m_TextCache = new TextGenerator();

        public virtual string text { get; set; } = string.Empty;

        public Font font { get; set; }

        public bool resizeTextForBestFit { get; set; }

        public int resizeTextMaxSize { get; set; } = 40;

        // No text is laid out, so best fit always has room for its largest size.
        public TextGenerator cachedTextGenerator
        {
            get
            {
                m_TextCache.fontSizeUsedForBestFit = resizeTextMaxSize;
                return m_TextCache;
            }
        }
    }

    public class Image : MaskableGraphic
    {
        private float m_FillAmount = 1f;

        public Sprite sprite { get; set; }

        public float fillAmount
        {
            get { return m_FillAmount; }
            set { m_FillAmount = Mathf.Clamp01(value); }
        }

        // Sizes the rect to the sprite's pixel size.
        public virtual void SetNativeSize()
        {
            if (sprite == null || rectTransform == null)
                return;
            // Unity divides the sprite's rect by its pixels per unit relative to the canvas's
            // reference before setting sizeDelta; this stub uses the raw pixel size with no such
            // scaling.
            rectTransform.sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height);
        }
    }
}
