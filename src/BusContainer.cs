/*
 * Lazily creates one BusContainer on a new GameObject and hands out passengers at random, removing
 * each from inbusPersons as it is returned. Awake instantiates the "peoplePrefabLoader" resource
 * as soon as the component is added.
 */
using UnityEngine;
using System.Collections.Generic;
public class BusContainer : MonoBehaviour {
    
    public List<DancePeople> inbusPersons = new List<DancePeople>();

    public GameObject peoplePrefabLoader;
    static BusContainer sington;

    public static BusContainer GetSington() {
        if (sington==null) {
            GameObject Sington= new GameObject();
            Sington.name = "BusContainerSington";
            sington = Sington.AddComponent<BusContainer>();
        }
        return sington;
    }

    public DancePeople GetRandomInBusPerson() {
        // Random.Range with ints excludes the upper bound, so the index is valid when at least one
        // passenger is listed; e.g. Count 4 gives 0 to 3.
        int index = Random.Range(0,inbusPersons.Count) ;
        DancePeople inbusPerson = inbusPersons[index];
        inbusPersons.RemoveAt(index);
        return inbusPerson;
    }

    public void Awake() {
        peoplePrefabLoader =(GameObject) Instantiate(Resources.Load("peoplePrefabLoader"));
    }

}
