/*
 * Swaps a chosen material into the shared material slots of a set of renderers. At start a random
 * entry from targetMaterialList replaces sourceMaterial the first time, and after that it replaces
 * whichever material was applied last.
 */
using System.Collections.Generic;
using UnityEngine;
using ExtensityMethodLibrary;
using DG.Tweening;
public class RandomSkin : MonoBehaviour {
    public Material sourceMaterial;
    public Material randomMaterial;
    public Material nowUsedMaterial;
    public List<Material> targetMaterialList = new List<Material>();
    public List<Renderer> targetRendererList = new List<Renderer>();


    public void Start () {
        RandomSkip();
	}

 
    [ContextMenu("RandomSkip")]
    public void RandomSkip () {
        // Random.Range with ints excludes its upper bound, so with 3 materials it yields 0 to 299,
        // and the modulo maps that onto index 0, 1 or 2.
        randomMaterial = targetMaterialList[Random.Range(0,targetMaterialList.Count*100)%targetMaterialList.Count];
        ReplaceWithRandomMaterial();
    }

    [ContextMenu("ReplaceWithRandomMaterial")]
    //change source material to random material
    public void ReplaceWithRandomMaterial()
    {
        if(randomMaterial == null)
        {
            Debug.LogError("Target Random Material is null");
            return;
        }

        //repalce material
        bool replaced = false;
        for(int x = 0 ; x <targetRendererList.Count ; x++)
        {
            if(targetRendererList[x] != null)
            {
                // sharedMaterials hands back an array, so the edited array must be assigned back
                // for the change to reach the renderer.
                Material[] materialAry = targetRendererList[x].sharedMaterials;
                if(nowUsedMaterial == null)
                {
                    ReplaceMaterialArray(ref materialAry,sourceMaterial,randomMaterial);
                }else{
                    ReplaceMaterialArray(ref materialAry,nowUsedMaterial,randomMaterial);
                }
                // This is set for any non-null renderer, whether or not a slot matched, so
                // nowUsedMaterial advances whenever the list holds a renderer.
                replaced = true;
                targetRendererList[x].sharedMaterials = materialAry;
            }
        }
        if(replaced)
        {
            nowUsedMaterial = randomMaterial;
        }
    }


    [ContextMenu("GetRendererList")]
    //obtain target renderer list
    public void GetRendererList()
    {
         targetRendererList.Clear();
         // Passing true includes renderers on inactive children.
         targetRendererList.AddRange(gameObject.GetComponentsInChildren<Renderer>(true));
    }


    public static void ReplaceMaterialArray(ref Material[] current, Material old, Material targetNew)
    {
        // Every matching slot is replaced, so [A,B,A] with old A and new C becomes [C,B,C].
        for (int j = 0; j < current.Length; j++)
        {
           if(old == current[j])
           {
                current[j] = targetNew;
           }   
        }
    }


}
