/*
 * Keeps trash variants gathered from this object's children by the editor command, and shows one
 * of them chosen by index.
 */
using UnityEngine;
using System.Collections.Generic;

public class TrashRandom : MonoBehaviour
{
    public int randomIndex;
    public List<GameObject> trashTypes;
    void Start()
    {
    }
    void Update()
    {
    }
    [ContextMenu("AddTrashTypes")]
    public void AddTrashTypes()
    {
        trashTypes.Clear();
        for (int i = 0; i < transform.childCount; i++)
        {
            trashTypes.Add(transform.GetChild(i).gameObject);
        }
    }
    public void SetTrashType(int targetIndex)
    {
        if (trashTypes.Count == 0) return;

        // The index wraps: with three variants, a target of 7 gives 7 % 3 = 1.
        randomIndex = targetIndex % trashTypes.Count;
        for (int i = trashTypes.Count - 1; i >= 0; i--)
        {
            if (i == randomIndex)
            {
                // Needs a parent transform: under a parent whose name contains Factory the child
                // itself is shown, elsewhere an unparented active copy is spawned at the child's
                // pose.
                if (transform.parent.name.Contains("Factory")) trashTypes[i].SetActive(true);
                else
                {
                    GameObject temTrash = (GameObject)Instantiate(trashTypes[i], trashTypes[i].transform.position, trashTypes[i].transform.rotation);
                    temTrash.transform.parent = null;
                    temTrash.gameObject.SetActive(true);
                }
            }
        }
    }
}
