/*
 * Filters a selector's Text results by font. CullResult clears nulls and removes every Text whose
 * font is in exceptFonts. When expectFonts is not empty, it then keeps only the Texts that use one
 * of those fonts. The two context-menu adders append the selected Font assets, duplicates
 * included.
 */
using System.Collections.Generic;
using UnityEngine;
using ExtensityMethodLibrary;
using UnityEngine.UI;

public class SelectorTextCondition : SelectorCondition {

    public List<Font> exceptFonts = new List<Font>();
    public List<Font> expectFonts = new List<Font>();

    public override void Reset()
    {
        base.Reset();
        // The cull passes cast every result to Text.
        targetSelector.targetTypeName = "Text";
    }

    [ContextMenu("Cull Result")]
    public override void CullResult()
    {
        if(targetSelector == null)
        {
            return;
        }
        ExtensityMethod.ClearNullItem(ref targetSelector.results);
        for(int i = 0; i < exceptFonts.Count; i++)
        {
            CullObjectByExceptFont(exceptFonts[i]);
        }
        if(expectFonts.Count > 0)
        {
            CullObjectByExpectFont(expectFonts);
        }
    }

    void CullObjectByExceptFont(Font exceptFont)
    {
        for(int i = 0; i < targetSelector.results.Count; i++)
        {
            Text target = targetSelector.results[i] as Text;
            // Fonts are compared by asset reference; a null entry removes the Texts that have no
            // font.
            if(target.font == exceptFont)
            {
                targetSelector.results.RemoveAt(i);
                i--;
            }
        }
    }

    void CullObjectByExpectFont(List<Font> expectFontList)
    {
        for(int i = 0; i < targetSelector.results.Count; i++)
        {
            Text target = targetSelector.results[i] as Text;
            // isValid stays true when the font matches none of the expected fonts, and such Texts
            // are removed.
            bool isValid = true;
            for(int e = 0; e < expectFontList.Count; e++)
            {
                if(target.font == expectFontList[e])
                {
                    isValid = false;
                    break;
                }
            }
            if(isValid)
            {
                targetSelector.results.RemoveAt(i);
                i--;
            }
        }
    }

    /// <summary>
    /// Adds the selected Font assets to exceptFonts.
    /// </summary>
    [ContextMenu("AddToExceptSpriteList")]
    public void AddToExceptSpriteList()
    {
        exceptFonts.AddRange(GameObjectSelector.GetSelectedTypeObject<Font>());
    }

    /// <summary>
    /// Adds the selected Font assets to expectFonts.
    /// </summary>
    [ContextMenu("AddToExpectSpriteList")]
    public void AddToExpectSpriteList()
    {
        expectFonts.AddRange(GameObjectSelector.GetSelectedTypeObject<Font>());
    }
}
