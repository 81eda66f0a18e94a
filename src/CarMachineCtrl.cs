/*
 * An empty component with only an explicit parameterless constructor.
 */
using UnityEngine;

public class CarMachineCtrl : MonoBehaviour {

	public CarMachineCtrl(){}
}
