/*
 * Filters a selector's results by tag and layer. CullResult clears nulls and removes results whose
 * tag contains an except tag, then keeps only those whose tag contains an expect tag. It then
 * removes results on a layer in exceptLayers and keeps only those on a layer in expectLayers. An
 * empty tag list or a mask with no layers set skips its pass.
 */
using System.Collections.Generic;
using UnityEngine;
using ExtensityMethodLibrary;

public class SelectorTagAndLayerCondition : SelectorCondition {

    public List<string> exceptTags = new List<string>();
    public List<string> expectTags = new List<string>();
    public LayerMask exceptLayers;
    public LayerMask expectLayers;

    public override void Reset()
    {
        base.Reset();
    }

    [ContextMenu("Cull Result")]
    public override void CullResult()
    {
        if(targetSelector == null)
        {
            return;
        }
        ExtensityMethod.ClearNullItem(ref targetSelector.results);
        for(int i = 0; i < exceptTags.Count; i++)
        {
            CullObjectByExceptTag(exceptTags[i]);
        }
        if(expectTags.Count > 0)
        {
            CullObjectByExpectTag(expectTags);
        }
        // Masks with value zero are skipped; used as an expect mask, zero would remove every
        // result.
        if(exceptLayers.value != 0)
        {
            CullObjectByExceptLayer(exceptLayers);
        }
        if(expectLayers.value != 0)
        {
            CullObjectByExpectLayer(expectLayers);
        }
    }

    void CullObjectByExceptTag(string exceptTag)
    {
        if(!string.IsNullOrEmpty(exceptTag))
        {
            for(int i = 0; i < targetSelector.results.Count;i++)
            {
                // Tags are matched as substrings, not exactly, so Enemy also removes a result
                // tagged EnemyBoss.
                if(targetSelector.results[i].tag.Contains(exceptTag))
                {
                    targetSelector.results.RemoveAt(i);
                    i--;
                }
            }
        }
    }

    void CullObjectByExpectTag(List<string> expectTags)
    {
        for(int i = 0; i < targetSelector.results.Count; i++)
        {
            bool isValid = true;
            for(int e = 0; e < expectTags.Count; e++)
            {
                // Empty entries are not skipped here, and an empty tag matches every result, so it
                // keeps everything.
                if(targetSelector.results[i].tag.Contains(expectTags[e]))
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

    void CullObjectByExceptLayer(LayerMask exceptLayer)
    {
        for(int i = 0; i < targetSelector.results.Count;i++)
        {
            if(IsInLayerMask(targetSelector.results[i].gameObject, exceptLayer))
            {
                targetSelector.results.RemoveAt(i);
                i--;
            }
        }
    }

    void CullObjectByExpectLayer(LayerMask expectLayer)
    {
        for(int i = 0; i < targetSelector.results.Count; i++)
        {
            if(!IsInLayerMask(targetSelector.results[i].gameObject, expectLayer))
            {
                targetSelector.results.RemoveAt(i);
                i--;
            }
        }
    }

    public bool IsInLayerMask(GameObject obj, LayerMask layerMask)
    {
        // Tests the mask bit for the object's layer. Example: layer 8 gives 1<<8 = 256, so masks
        // with value 256 or 768 contain it and 512 does not.
        return (layerMask.value & (1 << obj.layer)) != 0;
    }
}
