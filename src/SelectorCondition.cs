using UnityEngine;
using ExtensityMethodLibrary;

/// <summary>
/// Base of the editor tools that narrow down the results of a GameObjectSelector on the same
/// object. Each condition's CullResult removes the results that do not meet it.
/// </summary>
public class SelectorCondition : MonoBehaviour
{
    public GameObjectSelector targetSelector;

    /// <summary>
    /// Joins the condition to the selector on this object, adding one if there is none.
    /// </summary>
    public virtual void Reset()
    {
        targetSelector = GetComponent<GameObjectSelector>();
        if (targetSelector == null)
        {
            targetSelector = gameObject.AddComponent<GameObjectSelector>();
        }
    }

    /// <summary>
    /// Removes the results that were destroyed since the selector collected them.
    /// </summary>
    public virtual void CullResult()
    {
        if (targetSelector == null)
        {
            return;
        }
        ExtensityMethod.ClearNullItem(ref targetSelector.results);
    }
}
