/*
 * Filters a selector's results list of Image components by sprite. CullResult first drops null
 * entries, then removes every Image whose sprite is in exceptSprites. When expectSprites is not
 * empty, it then keeps only the Images whose sprite is in that list. The context-menu adders
 * append the sprites picked through GameObjectSelector without checking for duplicates.
 */
using System.Collections.Generic;
using UnityEngine;
using ExtensityMethodLibrary;
using UnityEngine.UI;

public class SelectorImageCondition : SelectorCondition {

    public List<Sprite> exceptSprites = new List<Sprite>();
    public List<Sprite> expectSprites = new List<Sprite>();

    public override void Reset()
    {
        base.Reset();
        // The cull passes cast every result to Image.
        targetSelector.targetTypeName = "Image";
    }

    [ContextMenu("Cull Result")]
    public override void CullResult()
    {
        if(targetSelector == null)
        {
            return;
        }
        // Nulls are cleared first because the passes read target.sprite with no null check.
        ExtensityMethod.ClearNullItem(ref targetSelector.results);
        for(int i = 0; i < exceptSprites.Count; i++)
        {
            CullObjectByExceptSprite(exceptSprites[i]);
        }
        if(expectSprites.Count > 0)
        {
            CullObjectByExpectSprite(expectSprites);
        }
    }

    void CullObjectByExceptSprite(Sprite exceptSprite)
    {
        // RemoveAt followed by i-- keeps the index on the element that slid into the removed slot.
        for(int i = 0; i < targetSelector.results.Count; i++)
        {
            Image target = targetSelector.results[i] as Image;
            if(target.sprite == exceptSprite)
            {
                targetSelector.results.RemoveAt(i);
                i--;
            }
        }
    }

    void CullObjectByExpectSprite(List<Sprite> expectSpriteList)
    {
        for(int i = 0; i < targetSelector.results.Count; i++)
        {
            Image target = targetSelector.results[i] as Image;
            // Here isValid means the sprite is not in the expect list. Example: with expect {A,B}
            // and result sprites A, C, B, only the Image using C is removed.
            bool isValid = true;
            for(int e = 0; e < expectSpriteList.Count; e++)
            {
                if(target.sprite == expectSpriteList[e])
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

    [ContextMenu("AddToExceptSpriteList")]
    public void AddToExceptSpriteList()
    {
        exceptSprites.AddRange(GameObjectSelector.GetSelectedTypeObject<Sprite>());
    }

    [ContextMenu("AddToExpectSpriteList")]
    public void AddToExpectSpriteList()
    {
        expectSprites.AddRange(GameObjectSelector.GetSelectedTypeObject<Sprite>());
    }
}
