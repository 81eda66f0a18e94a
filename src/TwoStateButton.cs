/*
 * Switches a button Image between icons[0] (normal) and icons[1] (selected); when isHide is false,
 * the object is also hidden when normal and shown when selected.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class TwoStateButton : MonoBehaviour 
{
	public string buttonName;

	public Sprite[] icons;
	public bool isHide = true;


	[ContextMenu("ChangeToNormal")]
	public void ChangeToNormal()
	{
		if(!isHide)
		{
			gameObject.SetActive(false);
		}
		GetComponent<Image>().sprite = icons[0];
	}
	
	[ContextMenu("ChangeToSelect")]
	public void ChangeToSelect()
	{
		if(!isHide)
		{
			gameObject.SetActive(true);
		}
		GetComponent<Image>().sprite = icons[1];
	}

	/// <summary>
	/// Any id other than 0 shows the object, but icons[id] must exist.
	/// </summary>
	public void ChangeTo(int id)
	{
		GetComponent<Image>().sprite = icons[id];
		if(!isHide)
		{
			if(id == 0)
			{
				gameObject.SetActive(false);
			}
			else
			{
				gameObject.SetActive(true);
			}
		}
	}
}
