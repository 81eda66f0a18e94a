using UnityEngine;
using UnityEngine.UI;
public class ONOFF : MonoBehaviour {
	/// <summary>
	/// The on image.
	/// </summary>
	public Image on;
	/// <summary>
	/// The on activate sprite.
	/// </summary>
	public Sprite onActivateSprite;
	/// <summary>
	/// The on not activate sprite.
	/// </summary>
	public Sprite onNoActivateSprite;
	/// <summary>
	/// The off image.
	/// </summary>
	public Image off;
	/// <summary>
	/// The off activate sprite.
	/// </summary>
	public Sprite offActivateSprite;
	/// <summary>
	/// The off not activate sprite.
	/// </summary>
	public Sprite offNoActivateSprite;
	Toggle toggle;
	// Use this for initialization
	void Start () {
		// A Toggle must be on the same object.
		toggle = GetComponent<Toggle>();
	}
	
	// Update is called once per frame
	void Update () {
		// Polling every frame keeps the sprites matched to isOn even when it is changed from code.
		SetState(toggle.isOn);
	}
	void ChangeOnImageShow(bool isActivate)
	{
		if (isActivate)
		{
			on.sprite = onActivateSprite;
		} else 
		{
			on.sprite = onNoActivateSprite;
		}
	}
	void ChangeOffImageShow(bool isActivate)
	{
		if (isActivate)
		{
			off.sprite = offActivateSprite;
		} else
		{
			off.sprite = offNoActivateSprite;
		}
	}
	/// <summary>
	/// Sets the state.
	/// </summary>
	/// <param name="stateValue">State value.</param>
	public void SetState(bool stateValue)
	{
		// Exactly one image shows its active sprite: on when true, off when false.
		if (stateValue)
		{
			ChangeOnImageShow(true);
			ChangeOffImageShow(false);
		} else
		{
			ChangeOnImageShow(false);
			ChangeOffImageShow(true);
		}
	}
}
