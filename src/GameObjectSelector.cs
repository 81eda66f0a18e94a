using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Editor tool: collects the components named by targetTypeName (the type or one of its base
/// types, e.g. "Renderer") under targetRoot, or in the whole scene when targetRoot is empty.
/// The SelectorCondition components beside it then cull the results.
/// </summary>
public class GameObjectSelector : MonoBehaviour
{
    /// <summary>
    /// The picked objects, as the editor's selection: Select puts the results' GameObjects here,
    /// and the conditions take their lists from it through GetSelectedTypeObject.
    /// </summary>
    public static List<Object> selection = new List<Object>();

    public GameObject[] targetRoot = new GameObject[0];
    public string targetTypeName = "Transform";
    public List<Component> results = new List<Component>();

    [ContextMenu("Select")]
    public void Select()
    {
        results.Clear();
        // Like ComponentSearch, both branches skip inactive objects.
        Component[] found;
        if (targetRoot.Length < 1)
        {
            found = FindObjectsOfType<Component>();
            AddResults(found);
        }
        else
        {
            for (int i = 0; i < targetRoot.Length; i++)
            {
                found = targetRoot[i].GetComponentsInChildren<Component>();
                AddResults(found);
            }
        }

        selection.Clear();
        for (int i = 0; i < results.Count; i++)
        {
            selection.Add(results[i].gameObject);
        }
    }

    void AddResults(Component[] found)
    {
        for (int i = 0; i < found.Length; i++)
        {
            if (IsTargetType(found[i]) && !results.Contains(found[i]))
            {
                results.Add(found[i]);
            }
        }
    }

    bool IsTargetType(Component target)
    {
        for (System.Type type = target.GetType(); type != null; type = type.BaseType)
        {
            if (type.Name == targetTypeName)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// The selected objects that are a T, in selection order.
    /// </summary>
    public static List<T> GetSelectedTypeObject<T>() where T : Object
    {
        List<T> list = new List<T>();
        for (int i = 0; i < selection.Count; i++)
        {
            T target = selection[i] as T;
            if (target != null)
            {
                list.Add(target);
            }
        }
        return list;
    }
}
