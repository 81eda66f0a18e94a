/*
 * Switches a chosen set of behaviours, renderers and colliders off when the object starts, and
 * lets them be switched off or on again from the inspector's context menu. GetComponents fills the
 * three arrays, from this object alone or, with includeChild, from its children as well, and Reset
 * runs it when the component is added or reset in the editor. SetDisableComponent and
 * SetEnbleComponent pass each array to the matching ToggleComponent overload.
 */
using UnityEngine;

public class DisableComponent : MonoBehaviour
{
    public Behaviour[] behaviours;
    public Renderer[] renderers;
    public Collider[] colliders;

    public bool includeChild;

    public void Reset()
    {
        GetComponents();
    }

    [ContextMenu("GetComponents")]
    public void GetComponents()
    {
        if (includeChild)
        {
            // The child search also returns this object's own components and by default skips
            // inactive children. In either branch the behaviours array picks up this component
            // too, since it is a Behaviour.
            behaviours = gameObject.GetComponentsInChildren<Behaviour>();
            renderers = gameObject.GetComponentsInChildren<Renderer>();
            colliders = gameObject.GetComponentsInChildren<Collider>();
        }
        else
        {
            behaviours = gameObject.GetComponents<Behaviour>();
            renderers = gameObject.GetComponents<Renderer>();
            colliders = gameObject.GetComponents<Collider>();
        }
    }

    void Start()
    {
        SetDisableComponent ();
    }

    /// <summary>
    /// Null entries are skipped, so a slot cleared in the inspector or a destroyed component does
    /// not stop the loop.
    /// </summary>
    public void ToggleComponent(Behaviour[] components, bool enable)
    {
        for (int j = 0; j < components.Length; j++)
        {
            if (components[j] != null)
            {
                components [j].enabled = enable;
            }
        }
    }

    public void ToggleComponent(Renderer[] components, bool enable)
    {
        for (int j = 0; j < components.Length; j++)
        {
            if (components[j] != null)
            {
                components [j].enabled = enable;
            }
        }
    }

    public void ToggleComponent(Collider[] components, bool enable)
    {
        for (int j = 0; j < components.Length; j++)
        {
            if (components[j] != null)
            {
                components [j].enabled = enable;
            }
        }
    }

    [ContextMenu("SetDisableComponent")]
    public void SetDisableComponent()
    {
        ToggleComponent(behaviours, false);
        ToggleComponent(renderers, false);
        ToggleComponent(colliders, false);
    }
    [ContextMenu("SetEnbleComponent")]
    public void SetEnbleComponent()
    {
        ToggleComponent(behaviours, true);
        ToggleComponent(renderers, true);
        ToggleComponent(colliders, true);
    }
}
