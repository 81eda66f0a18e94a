/*
 * Filters a selector's Renderer results by the materials in sharedMaterials, and by the texture
 * each of those materials holds under texturePropertyName. CullResult clears nulls and then runs
 * four passes in order: except-material, expect-material, except-texture and expect-texture. Each
 * pass narrows the list that the previous one left. A renderer matches a material or texture when
 * any one of its slots does, so multi-material renderers are judged slot by slot. The adders
 * append the selected Materials or Textures without removing duplicates.
 */
using System.Collections.Generic;
using UnityEngine;
using ExtensityMethodLibrary;

public class SelectorRendererCondition : SelectorCondition {
    public List<Material> exceptMaterials = new List<Material>();
    public List<Material> expectMaterials = new List<Material>();
    public List<Texture> exceptTextures = new List<Texture>();
    public List<Texture> expectTextures = new List<Texture>();
    /// <summary>
    /// Shared by both texture passes; changing it changes which texture property is read from every
    /// material.
    /// </summary>
    public string texturePropertyName = "_MainTex";

    public override void Reset()
    {
        base.Reset();
        targetSelector.targetTypeName = "Renderer";
    }

    [ContextMenu("Cull Result")]
    public override void CullResult()
    {
        if(targetSelector == null)
        {
            return;
        }
        ExtensityMethod.ClearNullItem(ref targetSelector.results);
        // Except lists run one pass per entry, while each expect list runs a single pass, because
        // a result needs to match only one of that list's entries.
        for(int i = 0; i < exceptMaterials.Count; i++)
        {
            CullObjectByExceptMaterial(exceptMaterials[i]);
        }
        if(expectMaterials.Count > 0)
        {
            CullObjectByExpectMaterial(expectMaterials);
        }
        for(int i = 0; i < exceptTextures.Count; i++)
        {
            CullObjectByExceptTexture(texturePropertyName, exceptTextures[i]);
        }
        if(expectTextures.Count > 0)
        {
            CullObjectByExpectTexture(texturePropertyName, expectTextures);
        }
    }

    void CullObjectByExceptMaterial(Material exceptMaterial)
    {
        for(int i = 0; i < targetSelector.results.Count; i++)
        {
            Renderer target = targetSelector.results[i] as Renderer;
            // One matching slot is enough to remove the renderer, even if its other slots hold
            // different materials.
            if(ContainTargetMaterial(target, exceptMaterial))
            {
                targetSelector.results.RemoveAt(i);
                i--;
            }
        }
    }

    /// <summary>
    /// A renderer survives only if at least one of its slots holds one of the expected materials;
    /// all other renderers are removed.
    /// </summary>
    void CullObjectByExpectMaterial(List<Material> expectMaterialList)
    {
        for(int i = 0; i < targetSelector.results.Count; i++)
        {
            Renderer target = targetSelector.results[i] as Renderer;
            bool isValid = true;
            for(int e = 0; e < expectMaterialList.Count; e++)
            {
                if(ContainTargetMaterial(target, expectMaterialList[e]))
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
    /// Scans each slot and stops at the first match; a renderer with no slots returns false. A null
    /// targetMaterial matches an empty slot.
    /// </summary>
    public bool ContainTargetMaterial(Renderer targetRenderer, Material targetMaterial)
    {
        bool isContained = false;
        for(int i = 0; i < targetRenderer.sharedMaterials.Length; i++)
        {
            if(targetRenderer.sharedMaterials[i] == targetMaterial)
            {
                isContained = true;
                break;
            }
        }
        return isContained;
    }

    void CullObjectByExceptTexture(string targetPropertyName, Texture exceptTexture)
    {
        for(int i = 0; i < targetSelector.results.Count; i++)
        {
            Renderer target = targetSelector.results[i] as Renderer;
            if(ContainTargetTexture(target, targetPropertyName, exceptTexture))
            {
                targetSelector.results.RemoveAt(i);
                i--;
            }
        }
    }

    void CullObjectByExpectTexture(string targetPropertyName, List<Texture> expectTextureList)
    {
        for(int i = 0; i < targetSelector.results.Count; i++)
        {
            Renderer target = targetSelector.results[i] as Renderer;
            bool isValid = true;
            for(int e = 0; e < expectTextureList.Count; e++)
            {
                if(ContainTargetTexture(target, targetPropertyName, expectTextureList[e]))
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
    /// Empty slots are skipped before GetTexture is called on them. Example: slots [null, M], where
    /// M holds texture T under _MainTex, give true for T. For a null targetTexture they also give
    /// true if M has no texture assigned there.
    /// </summary>
    public bool ContainTargetTexture(Renderer targetRenderer, string propertyName, Texture targetTexture)
    {
        bool isContained = false;
        for(int i = 0; i < targetRenderer.sharedMaterials.Length; i++)
        {
            if(targetRenderer.sharedMaterials[i] == null)
            {
                continue;
            }
            if(targetRenderer.sharedMaterials[i].GetTexture(propertyName) == targetTexture)
            {
                isContained = true;
                break;
            }
        }
        return isContained;
    }

    /// <summary>
    /// Appends the selected Material assets as they are, so the same material can be listed more
    /// than once.
    /// </summary>
    [ContextMenu("AddMaterialToExceptList")]
    public void AddMaterialToExceptList()
    {
        exceptMaterials.AddRange(GameObjectSelector.GetSelectedTypeObject<Material>());
    }

    [ContextMenu("AddMaterialToExpectList")]
    public void AddMaterialToExpectList()
    {
        expectMaterials.AddRange(GameObjectSelector.GetSelectedTypeObject<Material>());
    }

    [ContextMenu("AddTextureToExceptList")]
    public void AddTextureToExceptList()
    {
        exceptTextures.AddRange(GameObjectSelector.GetSelectedTypeObject<Texture>());
    }

    [ContextMenu("AddTextureToExpectList")]
    public void AddTextureToExpectList()
    {
        expectTextures.AddRange(GameObjectSelector.GetSelectedTypeObject<Texture>());
    }
}
