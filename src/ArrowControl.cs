using System.Collections.Generic;
using UnityEngine;

public class ArrowControl : MonoBehaviour {

    /// <summary>
    /// Static registry: only the first enabled component with a given material scrolls it. Others
    /// sharing that material stay still.
    /// </summary>
    public static List<Material> arrowMaterialList = new List<Material>();
    public Material arrow;
    public float offsetSpeed;
    public Vector2 materialOffset;
    bool moveMaterial;
    private Vector2 saveOffset = Vector2.zero;

    private void OnEnable()
    {
        if (!arrowMaterialList.Contains(arrow))
        {
            arrowMaterialList.Add(arrow);
            moveMaterial = true;
            // The offset is saved so that disabling puts the material back as it was found.
            saveOffset = arrow.mainTextureOffset;
            materialOffset = saveOffset;
            arrow.mainTextureOffset = materialOffset;
        }

    }
    // Update is called once per frame
    void Update () {
        if(moveMaterial)
        {
            materialOffset.y += offsetSpeed * Time.deltaTime;
            // Wraps at one full texture repeat.
            if (materialOffset.y >= 1)
            {
                materialOffset.y = 0;
            }
            arrow.mainTextureOffset = materialOffset;   
        }
	}

    private void OnDisable()
    {
        // Once released, the material scrolls again for the next component to be enabled.
        if (moveMaterial)
        {
            moveMaterial = false;
            if (arrowMaterialList.Contains(arrow))
            {
                arrowMaterialList.Remove(arrow);
            }
            arrow.mainTextureOffset = saveOffset;
        }
    }
}
