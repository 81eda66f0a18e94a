using UnityEngine;
using UnityEngine.UI;
public class MiniMapPoint : MonoBehaviour {
	public enum MiniPointType
	{
		Player,
		Other
	}
	/// <summary>
	/// The point sptite.
	/// </summary>
	public Sprite pointSptite;
	/// <summary>
	/// The type.
	/// </summary>
	public MiniPointType type = MiniPointType.Other;
	/// <summary>
	/// The image of point.
	/// </summary>
	public Image inMiniMapUI;
	/// <summary>
	/// The color of ui.
	/// </summary>
	public Color uiColor = Color.white;
	/// <summary>
	/// Always Show.
	/// </summary>
	public bool alwaysShow = true;
	/// <summary>
	/// Width of Image.
	/// </summary>
	public float width = 32;
	/// <summary>
	/// The height of Image.
	/// </summary>
	public float height = 32;
	// Use this for initialization
	void Start () {
		// OnEnable can run before MiniMap.Awake has set single; registering again in Start covers
		// that case, and AddPoint ignores duplicates.
		if(MiniMap.single != null)
		{
			MiniMap.single.AddPoint(this);
		}
	}
	void OnEnable()
	{
		if(MiniMap.single != null)
		{
			MiniMap.single.AddPoint(this);
		}
	}
	/// <summary>
	/// Disabling the object removes its icon; enabling it again builds a new one.
	/// </summary>
	void OnDisable()
	{
		if(MiniMap.single != null)
		{
			MiniMap.single.RemovePoint(this);
		}
	}
}
