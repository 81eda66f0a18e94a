/*
 * Declares an empty OnDisable hook, so disabling does nothing.
 */
using UnityEngine;

public class UseCarBackCameraTrigger : MonoBehaviour 
{
	void OnDisable()
	{
	}
}
