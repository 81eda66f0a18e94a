/*
 * Picks one listed trash object at random, shows it with the lid opened and destroys the others,
 * once at Start. The four editor menu commands copy the lid's local rotation to or from the stored
 * open and closed angles, so both poses can be set by hand in the editor.
 */
using UnityEngine;
using System.Collections.Generic;

public class TrashcanBarrier : MonoBehaviour
{
    public Transform canCap;
    public Vector3 closeCanCapRotation;
    public Vector3 openCanCapRotation;
    public List<GameObject> trashes;
    /// <summary>
    /// 随机垃圾桶交付品
    /// </summary>
    public void RandomTrash()
    {
        if (trashes.Count <= 0) return;

        // Integer Range excludes the upper bound, so with four entries the pick is 0 to 3 and
        // always falls inside the list.
        int temRandomNumber = Random.Range(0, trashes.Count);
        if (temRandomNumber < trashes.Count)
        {
            trashes[temRandomNumber].SetActive(true);
            trashes.RemoveAt(temRandomNumber);
            canCap.localRotation = Quaternion.Euler(openCanCapRotation);
        }
        else
        {
            temRandomNumber = Random.Range(0, 1);
            if (temRandomNumber == 1)
            {
                canCap.localRotation = Quaternion.Euler(openCanCapRotation);
            }
            else
            {
                canCap.localRotation = Quaternion.Euler(closeCanCapRotation);
            }
        }
        // The shown item was removed from the list just above, so it survives while every
        // remaining entry is destroyed and the list ends empty.
        for (int i = trashes.Count - 1; i >= 0; i--)
        {
            Destroy(trashes[i]);
            trashes.RemoveAt(i);
        }
    }

    private void Start()
    {
        RandomTrash();
    }
    [ContextMenu("SetOpenCanCapRotation")]
    public void SetOpenCanCapRotation()
    {
        canCap.localRotation = Quaternion.Euler(openCanCapRotation);
    }
    [ContextMenu("GetOpenCanCapRotation")]
    public void GetOpenCanCapRotation()
    {
        openCanCapRotation = canCap.localRotation.eulerAngles;
    }
    [ContextMenu("SetCloseCanCapRotation")]
    public void SetCloseCanCapRotation()
    {
        canCap.localRotation = Quaternion.Euler(closeCanCapRotation);
    }
    [ContextMenu("GetCloseCanCapRotation")]
    public void GetCloseCanCapRotation()
    {
        closeCanCapRotation = canCap.localRotation.eulerAngles;
    }
}
