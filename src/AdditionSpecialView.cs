/*
 * Registers this object's transform with a SpecialCameraView under targetName when the component
 * starts, finding that view first if no reference was assigned.
 */
using UnityEngine;

public class AdditionSpecialView : MonoBehaviour {
    public SpecialCameraView specialCameraView;
    public string targetName;

    public void Reset()
    {
        specialCameraView = transform.parent.gameObject.GetComponent<SpecialCameraView>();
    }

	// Use this for initialization
	void Start () {
        AddAdditionSpecialView();
	}

    public void AddAdditionSpecialView ()
    {
        // Falls back to the first SpecialCameraView found from the hierarchy root downward; if
        // none exists, registration is skipped without error.
        if (specialCameraView == null)
        {
            specialCameraView = transform.root.gameObject.GetComponentInChildren<SpecialCameraView>();
        }
        if (specialCameraView != null)
        {
            specialCameraView.AddSpecialView(targetName, transform);
        }
    }
	
}
