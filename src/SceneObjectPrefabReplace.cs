/*
 * Swaps this object for a new instance of targetPrefab. The instance takes over the object's
 * parent, sibling slot, local position, rotation and, unless ignoreLocalScale is set, its scale;
 * the original is then destroyed at once.
 */
using UnityEngine;


public class SceneObjectPrefabReplace : MonoBehaviour 
{
	public GameObject targetPrefab;
	public bool usePrefabName;
	public bool ignoreLocalScale;

	[ContextMenu("ReplaceWithPrefab")]
	public void ReplaceWithPrefab()
	{
		GameObject instance = Instantiate (targetPrefab);
		// The prefab name drops the clone suffix; CopyTransformInfo replaces it with the old name
		// unless usePrefabName is set.
		instance.name = targetPrefab.name;
		CopyTransformInfo (transform, instance.transform, usePrefabName, ignoreLocalScale);
		DestroyImmediate (gameObject);
	}

	static void CopyTransformInfo(Transform source,Transform target,bool usePrefabName,bool ignoreLocalScale)
	{
		if (!usePrefabName) {
			target.name = source.name;
		}
		// Saved before reparenting, which keeps world placement and can therefore change local
		// scale, so that the prefab's own scale can be restored.
		Vector3 localScale = target.localScale;
		target.parent = source.parent;
		target.SetSiblingIndex (source.GetSiblingIndex ());
		target.localPosition = source.localPosition;
		target.localRotation = source.localRotation;
		if (!ignoreLocalScale) {
			target.localScale = source.localScale;
		} else {
			target.localScale = localScale;
		}
	}
}
