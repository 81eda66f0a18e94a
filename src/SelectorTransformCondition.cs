/*
 * Filters a selector's results on one local transform component, compared against targetValue.
 * Each context-menu method reads one axis of local position, local rotation (as Euler angles) or
 * local scale. It removes every result for which CompareFloat with the current flag returns false.
 * None of these methods overrides CullResult or clears nulls first; each axis filter runs only
 * when its own method is called.
 */
using UnityEngine;
using ExtensityMethodLibrary;
public class SelectorTransformCondition : SelectorCondition {
    /// <summary>
    /// The value each chosen component is compared with. It is read as a position, an angle in
    /// degrees or a scale, depending on which method runs.
    /// </summary>
    public float targetValue;
    /// <summary>
    /// 表示比较的规则
    /// </summary>
    public int flag;

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    [ContextMenu("CullTranformLocalPositionX")]
    public void CullTranformLocalPositionX()
    {
        // Survivors satisfy the comparison. For example, flag 1 with targetValue 0 keeps only
        // results whose localPosition.x is greater than 0.
        for(int i = 0; i < targetSelector.results.Count; i++)
        {
            if(!CompareFloat(targetSelector.results[i].transform.localPosition.x, targetValue, flag))
            {
                targetSelector.results.RemoveAt(i);
                i--;
            }
        }
    }

    [ContextMenu("CullTranformLocalPositionY")]
    public void CullTranformLocalPositionY()
    {
        for(int i = 0; i < targetSelector.results.Count; i++)
        {
            if(!CompareFloat(targetSelector.results[i].transform.localPosition.y, targetValue, flag))
            {
                targetSelector.results.RemoveAt(i);
                i--;
            }
        }
    }

    [ContextMenu("CullTranformLocalPositionZ")]
    public void CullTranformLocalPositionZ()
    {
        for(int i = 0; i < targetSelector.results.Count; i++)
        {
            if(!CompareFloat(targetSelector.results[i].transform.localPosition.z, targetValue, flag))
            {
                targetSelector.results.RemoveAt(i);
                i--;
            }
        }
    }

    [ContextMenu("CullTranformLocalRotationX")]
    public void CullTranformLocalRotationX()
    {
        for(int i = 0; i < targetSelector.results.Count; i++)
        {
            // Euler angles read back in the 0–360 range, so a rotation shown as -90 reads 270.
            // Flag -1 with targetValue 0 therefore removes every result.
            if(!CompareFloat(targetSelector.results[i].transform.localRotation.eulerAngles.x, targetValue, flag))
            {
                targetSelector.results.RemoveAt(i);
                i--;
            }
        }
    }

    [ContextMenu("CullTranformLocalRotationY")]
    public void CullTranformLocalRotationY()
    {
        for(int i = 0; i < targetSelector.results.Count; i++)
        {
            if(!CompareFloat(targetSelector.results[i].transform.localRotation.eulerAngles.y, targetValue, flag))
            {
                targetSelector.results.RemoveAt(i);
                i--;
            }
        }
    }

    [ContextMenu("CullTranformLocalRotationZ")]
    public void CullTranformLocalRotationZ()
    {
        for(int i = 0; i < targetSelector.results.Count; i++)
        {
            if(!CompareFloat(targetSelector.results[i].transform.localRotation.eulerAngles.z, targetValue, flag))
            {
                targetSelector.results.RemoveAt(i);
                i--;
            }
        }
    }

    [ContextMenu("CullTranformLocalScaleX")]
    public void CullTranformLocalScaleX()
    {
        for(int i = 0; i < targetSelector.results.Count; i++)
        {
            // Example: flag 0 with targetValue 1 keeps only results whose local x scale is exactly
            // 1.
            if(!CompareFloat(targetSelector.results[i].transform.localScale.x, targetValue, flag))
            {
                targetSelector.results.RemoveAt(i);
                i--;
            }
        }
    }

    [ContextMenu("CullTranformLocalScaleY")]
    public void CullTranformLocalScaleY()
    {
        for(int i = 0; i < targetSelector.results.Count; i++)
        {
            if(!CompareFloat(targetSelector.results[i].transform.localScale.y, targetValue, flag))
            {
                targetSelector.results.RemoveAt(i);
                i--;
            }
        }
    }

    [ContextMenu("CullTranformLocalScaleZ")]
    public void CullTranformLocalScaleZ()
    {
        for(int i = 0; i < targetSelector.results.Count; i++)
        {
            if(!CompareFloat(targetSelector.results[i].transform.localScale.z, targetValue, flag))
            {
                targetSelector.results.RemoveAt(i);
                i--;
            }
        }
    }

    /// <summary>
    /// 根据规则对两个浮点数比较大小
    /// </summary>
    /// <param name="a">valueA</param>
    /// <param name="b">valueB</param>
    /// <param name="flag">-1表示a小于b返回真,0表示a等于b返回真,1表示a大于b返回真</param>
    public bool CompareFloat(float a, float b, int flag)
    {
        // Any flag other than -1, 0 or 1 leaves the result false, so every cull method then
        // removes all results.
        bool result = false;
        if(flag == 0)
        {
            // Equality is exact with no tolerance, so values differing only in their last bits
            // count as different.
            if(a == b)
            {
                result = true;
            }
        }
        else if(flag == 1)
        {
            // A strict comparison: a equal to b fails for both flag 1 and flag -1.
            if(a > b)
            {
                result = true;
            }
        }
        else if(flag == -1)
        {
            if(a < b)
            {
                result = true;
            }
        }
        return result;
    }
}
