using System;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>What the editor does for these tests: runs a component's context-menu item and sets a
/// field in the inspector, public or not.</summary>
static class EditorMenu
{
    const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

    /// <summary>Calls the method that carries [ContextMenu(item)], as the component's menu does.</summary>
    public static void Run(Component target, string item)
    {
        for (Type t = target.GetType(); t != null; t = t.BaseType)
            foreach (MethodInfo m in t.GetMethods(All))
                foreach (ContextMenu menu in m.GetCustomAttributes<ContextMenu>())
                    if (menu.menuItem == item)
                    {
                        try
                        {
                            m.Invoke(target, null);
                        }
                        catch (TargetInvocationException e)
                        {
                            ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                        }
                        return;
                    }
        throw new ArgumentException(target.GetType().Name + " has no menu item " + item);
    }

    public static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field, All).SetValue(target, value);
    }

    public static T Get<T>(object target, string field)
    {
        return (T)target.GetType().GetField(field, All).GetValue(target);
    }

    /// <summary>A new material, as the editor's "Create > Material" makes one.</summary>
    public static Material NewMaterial(string name)
    {
        GameObject holder = new GameObject();
        Material material = holder.AddComponent<MeshRenderer>().material;
        Object.DestroyImmediate(holder);
        material.name = name;
        return material;
    }
}
