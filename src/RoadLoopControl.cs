/*
 * Gives each renderer a material whose texture repeats along V as many times as the parent's
 * integer x scale. Materials are shared between all instances in a static list, where index n - 1
 * holds scale n.
 */
using System.Collections.Generic;
using UnityEngine;

public class RoadLoopControl : MonoBehaviour {
    public Material normalScaleMaterial;
    public List<Material> scaleMaterialList = new List<Material>();
    public List<Renderer> rendererList = new List<Renderer>();

	public static List<Material> allScaleMaterialList = new List<Material>();

	// Use this for initialization
	void Start () {
        SetScaleLoopRoadMaterial();
	}
	
	// Update is called once per frame
	void Update () {
        currentScaleMaterialList = allScaleMaterialList;
	}

	public List<Material> currentScaleMaterialList = new List<Material>();

    [ContextMenu("SetScaleLoopRoadMaterial")]
    public void SetScaleLoopRoadMaterial()
    {
        // The cast truncates, so a scale of 2.7 picks the scale-2 material.
        int scale = (int)transform.parent.localScale.x;
        for (int j = 0; j < rendererList.Count; j++)
        {
            rendererList[j].sharedMaterial = GetTargetScaleMaterial(scale, scaleMaterialList);
        }
    }

    public static Material GetTargetScaleMaterial(int scaleValue, List<Material> oldList)
    {
        if(allScaleMaterialList.Count == 0)
        {
            // The static list is seeded once, from the first caller's list.
            allScaleMaterialList.AddRange(oldList);
        }
        if (scaleValue > allScaleMaterialList.Count)
        {
            Material tar = null;
			// Example: with 2 materials and scale 4, LoopRoadScale3 is cloned from the second
			// entry with V tiling 3, then LoopRoadScale4 is cloned from that copy with V tiling 4.
			for (int i = allScaleMaterialList.Count+1; i <= scaleValue; i++) {
                tar = new Material(allScaleMaterialList[i-2]);
                tar.name = "LoopRoadScale" + i;
                tar.mainTextureScale = new Vector2(tar.mainTextureScale.x, i);
                allScaleMaterialList.Add(tar);
            }
            
        }
        
        return allScaleMaterialList[scaleValue - 1];
    }

}
