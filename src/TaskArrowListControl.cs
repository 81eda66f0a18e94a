/*
 * Holds one TaskArrowControl reference set in the inspector; no behaviour.
 */
using UnityEngine;

public class TaskArrowListControl : MonoBehaviour 
{
	public TaskArrowControl taskArrowControls;
}
