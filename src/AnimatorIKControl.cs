/*
 * Drives Animator IK goals and hints from scene transforms. Each IKConfigure or IKHintConfigure
 * entry pairs a goal or hint with a target transform, an on switch and a weight. During the IK
 * pass, OnAnimatorIK walks both lists and pushes each target's position (and, for goals, its
 * rotation) with its weight to the animator, or zeroes the weight when the entry is off or has no
 * target. The weight setters only change the stored values, which take effect on the next IK pass.
 * At Start the mesh renderers on goal targets are hidden, and the context-menu entries switch them
 * back on or off.
 */
using System.Collections.Generic;
using UnityEngine;
using ExtensityMethodLibrary;

[System.Serializable]
public class IKConfigure{
    public bool ikActive = false;
    public AvatarIKGoal targetIk;
    public Transform targetTransform;
    public float weight = 1;
}

[System.Serializable]
public class IKHintConfigure{
    public bool ikActive = false;
    public AvatarIKHint targetIkHint;
    public Transform targetTransform;
    public float weight = 1;
}

[RequireComponent(typeof(Animator))]
public class AnimatorIKControl : MonoBehaviour {
    /// <summary>
    /// The IK pass is skipped while this is null; RequireComponent adds an Animator to the object
    /// but does not fill this field.
    /// </summary>
    public Animator animator;
    public List<IKConfigure> iKConfigures = new List<IKConfigure>();
    public List<IKHintConfigure> iKHintConfigures = new List<IKHintConfigure>();

    void Start()
    {
        DisableRender();
    }

    [ContextMenu("DisableRender")]
    public void DisableRender()
    {
        ToggleTargetTransformRender(false);
    }

    [ContextMenu("EnableRender")]
    public void EnableRender()
    {
        ToggleTargetTransformRender(true);
    }

    /// <summary>
    /// Only goal entries are visited, so hint targets keep whatever renderer state they have;
    /// entries with no target or no MeshRenderer are skipped.
    /// </summary>
    void ToggleTargetTransformRender(bool enable)
    {
        for(int i = 0; i < iKConfigures.Count; i++)
        {
            if(iKConfigures[i].targetTransform != null)
            {
                MeshRenderer render = iKConfigures[i].targetTransform.GetComponent<MeshRenderer>();
                if(render != null)
                {
                    render.enabled = enable;
                }
            }
        }
    }

    /// <summary>
    /// Unity calls this during the animator's IK pass; goals are applied before hints, and both
    /// lists are walked again on every pass.
    /// </summary>
    void OnAnimatorIK()
    {
        if(animator != null)
        {
            for(int i = 0; i < iKConfigures.Count; i++)
            {
                OnAnimatorIK(iKConfigures[i]);
            }
            for(int i = 0; i < iKHintConfigures.Count; i++)
            {
                OnAnimatorIKHint(iKHintConfigures[i]);
            }
        }
    }

    /// <summary>
    /// The same weight drives both position and rotation. The else branch zeroes both weights, so a
    /// goal that is switched off or has lost its target has no effect on this pass.
    /// </summary>
    public void OnAnimatorIK(IKConfigure configure)
    {
        if(configure.ikActive && configure.targetTransform != null) {                   
            animator.SetIKPositionWeight(configure.targetIk,configure.weight);
            animator.SetIKRotationWeight(configure.targetIk,configure.weight);
            animator.SetIKPosition(configure.targetIk, configure.targetTransform.position);
            animator.SetIKRotation(configure.targetIk, configure.targetTransform.rotation);

        }        
        else {
            animator.SetIKPositionWeight(configure.targetIk,0);
            animator.SetIKRotationWeight(configure.targetIk,0);
        }
    }

    /// <summary>
    /// Hints take only a position and a position weight; the target's rotation is ignored.
    /// </summary>
    public void OnAnimatorIKHint(IKHintConfigure hintConfigure)
    {
        if(hintConfigure.ikActive && hintConfigure.targetTransform != null) {                   
            animator.SetIKHintPosition(hintConfigure.targetIkHint, hintConfigure.targetTransform.position);
            animator.SetIKHintPositionWeight(hintConfigure.targetIkHint,hintConfigure.weight);
        }        
        else {
            animator.SetIKHintPositionWeight(hintConfigure.targetIkHint,0);
        }
    }

    /// <summary>
    /// Sets the weight on every goal entry without clamping; the new value is read on the next IK
    /// pass.
    /// </summary>
    public void SetIkControlWeight(float targetWeight)
    {
        for(int i = 0; i < iKConfigures.Count; i++)
        {
            iKConfigures[i].weight = targetWeight;
        }
    }

    /// <summary>
    /// Every entry whose goal matches is updated, so duplicate entries for one goal all get the
    /// weight; if nothing matches, nothing changes.
    /// </summary>
    public void SetTargetIkControlWeight(AvatarIKGoal targetIk, float targetWeight)
    {
        for(int i = 0; i < iKConfigures.Count; i++)
        {
            if(iKConfigures[i].targetIk == targetIk)
            {
                iKConfigures[i].weight = targetWeight;
            }
        }
    }

    public void SetIkHintControlWeight(float targetWeight)
    {
        for(int i = 0; i < iKHintConfigures.Count; i++)
        {
            iKHintConfigures[i].weight = targetWeight;
        }
    }

    /// <summary>
    /// Works like SetTargetIkControlWeight, but on the hint list.
    /// </summary>
    public void SetTargetIkHintControlWeight(AvatarIKHint targetIkHint, float targetWeight)
    {
        for(int i = 0; i < iKHintConfigures.Count; i++)
        {
            if(iKHintConfigures[i].targetIkHint == targetIkHint)
            {
                iKHintConfigures[i].weight = targetWeight;
            }
        }
    }
}
