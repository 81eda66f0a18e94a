/*
 * An empty component with no fields or methods beyond MonoBehaviour.
 */
using UnityEngine;

public class MissionCtrl : MonoBehaviour {
}
