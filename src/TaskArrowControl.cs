/*
 * Empty component type, used as the field type in TaskArrowListControl.
 */
using UnityEngine;

public class TaskArrowControl : MonoBehaviour
{

}
