/*
 * Switches control layouts by deactivating every object in contrls and then activating one; the
 * three context-menu entries choose indices 0, 1 and 2.
 */
using UnityEngine;

public class CarControlUI : MonoBehaviour 
{
	public GameObject[] contrls;
	
	// Use this for initialization
	void Start () 
	{
	
	}

	public void ChangeCtrl(int id)
	{
		
		for(int i = 0 ; i < contrls.Length; i ++)
		{
			contrls[i].SetActive(false);
		}
		// An id outside 0 to Length-1 throws after every layout is already hidden.
		contrls[id].SetActive(true);
	}

	[ContextMenu("ChangeTo1")]
	public void ChangeTo1()
	{
		ChangeCtrl(0);
	}

	[ContextMenu("ChangeTo2")]
	public void ChangeTo2()
	{
		ChangeCtrl(1);
	}

	[ContextMenu("ChangeTo3")]
	public void ChangeTo3()
	{
		ChangeCtrl(2);
	}
}
