/*
 * Editor menu action that keeps a random subset of the placed mission and final objects and
 * destroys the rest. Random entries are taken out of each list, which spares them, and whatever is
 * still listed is destroyed.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelCreator : MonoBehaviour
{
    public List<GameObject> missionlist;
    public List<GameObject> finallist;
    public Transform startpoint;
    public int number = 4;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    [ContextMenu("CreatLevel")]
    void CreartLevel()
    {
        // The list needs more than number entries so one remains for the start point.
        for (int i = 0; i < number; i++)
        {
            missionlist.RemoveAt(Random.Range(0, missionlist.Count));
        }

        int index = Random.Range(0, missionlist.Count);
        // The start point copies a pose from an entry that is destroyed below.
        startpoint.position = missionlist[index].transform.position;
        startpoint.rotation = missionlist[index].transform.rotation;

        finallist.RemoveAt(Random.Range(0, finallist.Count));

        // Translate works in local space, so the lift follows the copied rotation.
        startpoint.Translate(0, 2.5f, 0);

        foreach (var item in missionlist)
        {
            DestroyImmediate(item);
        }

        foreach (var item in finallist)
        {
            DestroyImmediate(item);
        }
    }
}
