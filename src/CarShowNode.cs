/*
 * A MissionNode subtype that adds only an empty constructor.
 */
using UnityEngine;

public class CarShowNode : MissionNode {
    public CarShowNode()
    {

    }
}
