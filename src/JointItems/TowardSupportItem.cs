/*
 * Turns a part to face a linked target, makes the target share that rotation, then refreshes every
 * connected joint item so the chain follows. Init and FreshItem run this same pass, and
 * BeginAction and EndAction do nothing, so this part moves only when something calls FreshItem.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace JointItems
{
    public class TowardSupportItem : JointItem
    {
        public Transform itemRoot;
        public Transform targetConnect;
        public bool rotationAdjust;
        public Vector3 rotationAdjustValue;
        
        public List<JointItemConfigure> subJointItem;
        public JointItem[] connectedItems;
        public List<GameObject> subJointItemFinishGameObject = new List<GameObject>();

        public TowardSupportItem()
        {
        }

        public void Reset()
        {
            // Reset runs in the editor and links the sibling whose name swaps "Root" for "Target",
            // so ArmRoot finds ArmTarget; Find leaves the field null when there is no such
            // sibling.
            if (transform.parent != null)
            {
                targetConnect = transform.parent.Find(name.Replace("Root", "Target"));
            }
        }

        [ContextMenu("FreshItem")]
        public override void FreshItem()
        {
            TowardLookAtForward();

            for (int i = 0; i < connectedItems.Length; i++)
            {
                connectedItems[i].FreshItem();
            }
        }
        [ContextMenu("TowardLookAtForward")]
        public void TowardLookAtForward()
        {
            itemRoot.LookAt(targetConnect, itemRoot.up);
            if (rotationAdjust)
            {
                itemRoot.Rotate(rotationAdjustValue, Space.Self);
            }

            if (targetConnect != null)
            {
                // Copying the rotation back keeps the target aligned with the root, including the
                // extra Rotate adjustment.
                targetConnect.rotation = itemRoot.rotation;
            }
        }

        public override void BeginAction(int targetDirect, Action<GameObject> callBack)
        {
        }


        public override void EndAction()
        {
        }

        public override void Init()
        {
            FreshItem();
        }

    }
}
