/*
 * When the rigidbody leaves kinematic mode, turns every wheel collider off and back on after
 * freshInterval seconds. Reset fills both references from this object and its children.
 */
using UnityEngine;
using DG.Tweening;
public class RigidbodyisKinematicChecker : MonoBehaviour {
    //数据
    public Rigidbody targetRigidbody;
    public WheelCollider[] wheels;
    public bool preIskinematicState;
    public float freshInterval = 1;
    //方法
    public void Reset()
    {
        targetRigidbody = gameObject.GetComponent<Rigidbody>();
        wheels = targetRigidbody.gameObject.GetComponentsInChildren<WheelCollider>();


    }
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// preIskinematicState starts false, so a body that is non-kinematic from the start
		// triggers no refresh.
		if(targetRigidbody!=null&&preIskinematicState!=targetRigidbody.isKinematic)
        {
            preIskinematicState = targetRigidbody.isKinematic;
            if(!targetRigidbody.isKinematic)
            {
                FreshWheelCollider();
            }
        }
	}
    [ContextMenu("FreshWheelCollider")]
    public void FreshWheelCollider()
    {
        
        FreshWheelEnable(false);
        // Passing false for ignoreTimeScale makes the delay follow Time.timeScale.
        DOVirtual.DelayedCall(freshInterval,()=>FreshWheelEnable(true), false);
    }
    public void FreshWheelEnable(bool enable)
    {
        for (int i = 0; i < wheels.Length; i++)
        {
            if(wheels[i]!=null)
                wheels[i].enabled = enable;
        }
    }
}
