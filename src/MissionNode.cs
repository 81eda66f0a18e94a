/*
 * Runs a tree of mission steps laid out in the transform hierarchy. MissionStart activates a node
 * and starts its first child, or every child when the node is parallel. MissionComplete can
 * complete the parent first, then starts a sibling chosen by jumpType. The object name is reset to
 * nodeName on Start and gets a Running or Done suffix to show state, and the settings are captured
 * and restored as string data.
 */
using System.Collections.Generic;
using UnityEngine;

public class MissionNode : EasyPrefabExData {
	[Header("是否为父节点")]
	public bool isParent = false;
	[Header("是否为并行")]
	public bool isParallel = false;
	[Header("是否自动完成")]
	public bool isAutoComplete = false;
	[Header("完成时完成父节点")]
	public bool isCompleteParent = false;

	public bool isActive = false;

	public enum JumpType
	{
		NEXT,
		BACK,
		JUMP
	}
	public JumpType jumpType;
	/// <summary>
	/// Zero-based sibling index, used only when jumpType is JUMP; pointing it at this node's own
	/// index restarts the node.
	/// </summary>
	public int JumpTo;

	public string nodeName = string.Empty;

	#region Mission Building
	private void Start() {
		MissionInit();
	}

	public override void GetExData ()
	{
		base.GetExData ();
		// jumpType is stored under its enum type name, which the base SetExData does not match, so
		// the override below restores it from the value text.
		RegisterValue (jumpType, "jumpType");
		RegisterValue (JumpTo, "JumpTo");
		RegisterValue (isParent, "isParent");
		RegisterValue (isParallel, "isParallel");
		RegisterValue (isAutoComplete, "isAutoComplete");
		RegisterValue (isCompleteParent, "isCompleteParent");
		// nodeName comes from the object name at capture and is restored by the base string
		// branch, so Start renames the rebuilt object back.
		nodeName = gameObject.name;
		RegisterValue (nodeName, "nodeName");
	}

	public override void SetExData (List<EasyPrefabsStringData> list)
	{
		base.SetExData (list);
		for (int i = 0; i < list.Count; i++) {
			if (list [i].Name == "jumpType") {
				// Value text that matches no enum name leaves jumpType unchanged.
				if (list [i].value == JumpType.BACK.ToString ()) {
					jumpType = JumpType.BACK;
				}
				if (list [i].value == JumpType.JUMP.ToString ()) {
					jumpType = JumpType.JUMP;
				}
				if (list [i].value == JumpType.NEXT.ToString ()) {
					jumpType = JumpType.NEXT;
				}
			}
		}
	}

	public virtual void MissionInit() {
		name = nodeName;
	}

	public virtual void MissionStart() {
		isActive = true;
		name = nodeName+"--Running...";
		if (isParent) {
			if (!isParallel) {
				// Sequential: only the first child starts here; later children are reached through
				// that child's jumps.
				if (transform.childCount > 0) {
					Transform tarNode = transform.GetChild (0);
					if (tarNode.GetComponent<MissionNode> () != null) {
						tarNode.GetComponent<MissionNode> ().MissionStart ();
					}
				}
			} else {
				for (int i = 0; i < transform.childCount; i++) {
					Transform tarNode = transform.GetChild (i);
					if (tarNode.GetComponent<MissionNode> () != null) {
						tarNode.GetComponent<MissionNode> ().MissionStart ();
					}
				}
			}
		}
		// This runs after the children were started, within the same call. Example: a sequential
		// parent with auto-completing children A and B set to NEXT starts A, which completes and
		// starts B, all before the parent's own auto-complete check.
		if (isAutoComplete) {
			MissionComplete ();
		}
	}

	public virtual void MissionComplete() {
		name = nodeName +"--Done";
		isActive = false;
		// The parent completes and jumps before this node jumps. A root node has no parent to
		// complete.
		if (isCompleteParent && transform.parent != null) {
			if (transform.parent.GetComponent<MissionNode> () != null) {
				transform.parent.GetComponent<MissionNode> ().MissionComplete ();
			}
		}
		MissionJump ();
	}

	#endregion

	#region Mission Behaviour
	/// <summary>
	/// Targets are siblings. A missing target, or one without MissionNode, starts nothing and ends
	/// the chain, as does a root node, which has no siblings to jump to.
	/// </summary>
	public void MissionJump() {
		if (transform.parent == null) {
			return;
		}
		if (jumpType == JumpType.NEXT) {
			// Example: at index 2 of 4 children, NEXT starts child 3; the last child starts
			// nothing.
			if (transform.parent.childCount> transform.GetSiblingIndex() + 1) {
				Transform tarNode = transform.parent.GetChild (transform.GetSiblingIndex() + 1);
				if (tarNode.GetComponent<MissionNode> () != null) {
					tarNode.GetComponent<MissionNode> ().MissionStart ();
				}
			}
		}
		if (jumpType == JumpType.BACK) {
			if (transform.GetSiblingIndex () > 0) {
				Transform tarNode = transform.parent.GetChild (transform.GetSiblingIndex() - 1);
				if (tarNode.GetComponent<MissionNode> () != null) {
					tarNode.GetComponent<MissionNode> ().MissionStart ();
				}
			}
		}
		if (jumpType == JumpType.JUMP) {
			if (transform.parent.childCount>JumpTo) {
				Transform tarNode = transform.parent.GetChild (JumpTo);
				if (tarNode.GetComponent<MissionNode> () != null) {
					tarNode.GetComponent<MissionNode> ().MissionStart ();
				}
			}	
		}
	}
	#endregion
}
