// Stand-in for the ExtensityMethodLibrary helpers: list clean-up, layers and destroying that also works outside play mode.
using System.Collections.Generic;
using UnityEngine;

namespace ExtensityMethodLibrary
{
    public static class ExtensityMethod
    {
        /// <summary>
        /// Removes the entries that are null or destroyed.
        /// </summary>
        public static void ClearNullItem<T>(ref List<T> list) where T : Object
        {
            list.RemoveAll(item => item == null);
        }

        /// <summary>
        /// Destroys the GameObject of every entry, then empties the list.
        /// </summary>
        public static void ClearListItemGameObject<T>(ref List<T> list) where T : Component
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i] != null)
                {
                    list[i].gameObject.DestroyObject();
                }
            }
            list.Clear();
        }

        public static void SetGameObjectLayer(GameObject target, int layer, bool includeChildren)
        {
            target.layer = layer;
            if (includeChildren)
            {
                foreach (Transform child in target.transform)
                {
                    SetGameObjectLayer(child.gameObject, layer, true);
                }
            }
        }

        /// <summary>
        /// Destroy while the game plays, DestroyImmediate in the editor's context-menu tools.
        /// </summary>
        public static void DestroyObject(this GameObject target)
        {
            if (Application.isPlaying)
            {
                Object.Destroy(target);
            }
            else
            {
                Object.DestroyImmediate(target);
            }
        }
    }
}
