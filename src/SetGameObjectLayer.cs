/*
 * Applies the named layer to this object through ExtensityMethod.SetGameObjectLayer, in Awake or
 * in Start depending on initInAwake, or on demand from the context menu.
 */
using UnityEngine;
using ExtensityMethodLibrary;
public class SetGameObjectLayer : MonoBehaviour {
    public string targetlayerName = "Ground";
    public bool initInAwake = true;

    public void Awake () {
        if (initInAwake)
        {
            SetToTargetLayer();
        }
	}
	
    public void Start () {
        // Exactly one of Awake and Start applies the layer, as decided by initInAwake.
        if(!initInAwake)
        {
            SetToTargetLayer();
        }
		
	}

    [ContextMenu("SetToTargetLayer")]
    public void SetToTargetLayer()
    {
        ExtensityMethod.SetGameObjectLayer(gameObject, LayerMask.NameToLayer(targetlayerName), true);
    }
    
}
