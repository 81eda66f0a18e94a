/*
 * Shows a string either in a plain UI Text or as a row of sprite slots, with one child object per
 * slot and an Image below each child. SetText stores the string and calls FillInfo. FillInfo asks
 * fontData for the sprites, places them in the slots from the left or the right, hides empty slots
 * and leading zeros, and shrinks the object when the visible slots are wider than limitWidth.
 * elements, elementImages and layoutElements are parallel arrays filled by the GetItems and
 * GetLayoutElement context-menu commands, and index i in one means the same slot in the others.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

public class ImageNumberFont : MonoBehaviour
{
    public ImageNumberFontData fontData;


    public void SetText(string str)
    {
        _text = str;
        FillInfo();
    }

    [SerializeField]
    private string _text;

    public Text normalText;

    //最大宽度
    public float limitWidth;
    public float CurrentWidth;

    public Vector3 targetScale;


    public GameObject[] elements;

    public LayoutElement[] layoutElements;

    public Image[] elementImages;

    public List<Sprite> elementImageTargetSprites = new List<Sprite>();

    //从前几位开始，自动去掉0
    public bool trimHead = true;
    //是否从右侧开始填充
    public bool fillinfoFromRight = true;

    [ContextMenu("FillInfo")]
    public void FillInfo()
    {
        // With a Text assigned, the string goes there and every sprite slot is hidden, so the
        // sprite path below never runs.
        if (normalText != null)
        {
            normalText.text = _text;

            for (int i = 0; i < elementImages.Length; i++)
            {
                elements[i].SetActive(false);

            }

        }
        else
        {
            elementImageTargetSprites = fontData.GetSourceSprite(_text);

            // Every slot is cleared and activated first, so sprites left over from a longer
            // earlier string don't linger.
            for (int i = 0; i < elementImages.Length; i++)
            {
                elementImages[i].sprite = null;
                elements[i].SetActive(true);
            }

            if (fillinfoFromRight)
            {
                // Right alignment shifts each sprite by the number of unused slots. With 5 slots
                // and 3 sprites the offset is 2, so the sprites go to slots 2, 3 and 4. This needs
                // no more sprites than slots.
                for (int i = elementImageTargetSprites.Count - 1; i >= 0; i--)
                {
                    elementImages[i + (elementImages.Length - elementImageTargetSprites.Count)].sprite = elementImageTargetSprites[i];
                    elementImages[elementImages.Length - elementImageTargetSprites.Count + i].SetNativeSize();
                }
            }
            else
            {
                for (int i = 0; i < elementImageTargetSprites.Count; i++)
                {
                    elementImages[i].sprite = elementImageTargetSprites[i];
                    elementImages[i].SetNativeSize();
                }

            }

            // A slot that received no sprite is hidden, so it adds nothing to GetWidth.
            for (int i = 0; i < elementImages.Length; i++)
            {
                if (elementImages[i].sprite == null)
                {
                    elements[i].SetActive(false);
                }
            }


            // Hides leading '0' slots by character index but always keeps the last one, so "007"
            // shows only 7 and "0" still shows 0. A right-aligned fill shifts the index to its slots.
            if (trimHead)
            {
                for (int i = 0; i < _text.Length; i++)
                {
                    if (_text[i] == '0' && i != _text.Length - 1)
                    {
                        elements[fillinfoFromRight ? i + elementImages.Length - elementImageTargetSprites.Count : i].SetActive(false);
                    }
                    else { break; }

                }
            }

            #region 适配大小
            // A limitWidth of zero or less leaves the scale alone. If the visible width is 250 and
            // the limit is 200, the scale becomes 0.8 on every axis.
            if (limitWidth > 0)
            {
                GetWidth();
                if (CurrentWidth > limitWidth)
                {
                    targetScale = Vector3.one * limitWidth / GetWidth();



                }
                else
                {
                    targetScale = Vector3.one;
                }
                transform.localScale = targetScale;
            }
            #endregion
        }
    }

    [ContextMenu("GetLayoutElement")]
    public void GetLayoutElement()
    {
        layoutElements = new LayoutElement[elements.Length];
        for (int i = 0; i < elements.Length; i++)
        {
            layoutElements[i] = elements[i].GetComponent<LayoutElement>();
        }
    }

    /// <summary>
    /// Adds the LayoutElement minWidth of active slots only. It also stores the sum in
    /// CurrentWidth, which FillInfo reads.
    /// </summary>
    public float GetWidth()
    {
        CurrentWidth = 0; for (int i = 0; i < elements.Length; i++)
        {
            if (elements[i].activeSelf)
            {
                CurrentWidth += layoutElements[i].minWidth;
            }
        }
        return CurrentWidth;
    }

    /// <summary>
    /// Rebuilds the slot arrays from the direct children in order and renames them Element1,
    /// Element2 and so on. Each child's first child must carry the Image.
    /// </summary>
    [ContextMenu("GetItems")]
    public void GetItems()
    {
        elements = new GameObject[transform.childCount];
        elementImages = new Image[transform.childCount];

        for (int i = 0; i < elements.Length; i++)
        {
            elements[i] = transform.GetChild(i).gameObject;
            elements[i].name = "Element" + (i + 1);
            elementImages[i] = elements[i].transform.GetChild(0).gameObject.GetComponent<Image>();
        }
        GetLayoutElement();
    }

    void Start()
    {

    }

    void Update()
    {

    }
}

[System.Serializable]
public class ImageNumberFontChar
{
    public Sprite source;
    public int minWidth;
    public int minHeight;
}
