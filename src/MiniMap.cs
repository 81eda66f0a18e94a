using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
public class MiniMap : MonoBehaviour {
	/// <summary>
	/// The points of mini map.
	/// </summary>
	public List<MiniMapPoint> points;
	/// <summary>
	/// The limits in world.
	/// </summary>
	public Transform[] limits;
	/// <summary>
	/// The map's RectTransform.
	/// </summary>
	public RectTransform map;
	/// <summary>
	/// The center for follow player.
	/// </summary>
	public RectTransform center;
	/// <summary>
	/// The day map Image.
	/// </summary>
	public Image dayMap;
	/// <summary>
	/// The night map Image.
	/// </summary>
	public Image nightMap;
	/// <summary>
	/// Scale for world distance fit MiniMap map.
	/// </summary>
	public float scale = 1;
	/// <summary>
	/// The position offset.
	/// </summary>
	public Vector2 centeroffset;
	/// <summary>
	/// The follow player.
	/// </summary>
	public bool followPlayer;
	/// <summary>
	/// Is Angle Follow Player.
	/// </summary>
	public bool isAngleFollowPlayer;
	/// <summary>
	/// The single.
	/// </summary>
	public static MiniMap single;
	/// <summary>
	/// The use Y for range.
	/// </summary>
	public bool useRange;
	/// <summary>
	/// The range.
	/// </summary>
	public float range = 1;
	//RectTransform of this
	private RectTransform rectTransform;
	//Use for get position 
	static private Vector2 positionSave = Vector2.zero;
	//Use for save of postion
	static private Vector3 vec3Save = Vector3.zero;
	//Use for save of angle
	static private float angleSave = 0;
	/// <summary>
	/// Sets the shared instance that MiniMapPoint uses to register; only the most recently awakened
	/// MiniMap is reachable this way.
	/// </summary>
	void Awake () {
		rectTransform = GetComponent<RectTransform>();
		single = this;
	}
	/// <summary>
	/// Toggles the day time map.
	/// </summary>
	/// <param name="isDayTime"><c>true</c> if is day time; otherwise, <c>false</c>.</param>
	public void ToggleDayTimeMap(bool isDayTime)
	{
		// Either map image may be unassigned; when both are set, exactly one is shown.
		if (dayMap != null)
		{
			dayMap.enabled = isDayTime;
		}
		if (nightMap != null)
		{
			nightMap.enabled = !isDayTime;
		}
	}
	// Use this for initialization
	void Start () {
		// limits[0] is the top edge and limits[1] the bottom, so this is half the map's height,
		// used as the circle radius when useRange is set.
		range = (limits[0].transform.position.y - limits[1].transform.position.y) / 2;
	}
	
	// Update is called once per frame
	void Update () {
		FreashPoints();
	}
	void FreashPoints()
	{
		for (int i = 0; i < points.Count; i++)
		{
			// World X and Z map to map X and Y, so height is ignored. Example: world (10, y, 20),
			// scale 2, centeroffset (5, 0) gives anchored position (25, 40).
			positionSave.x = points[i].transform.position.x;
			positionSave.y = points[i].transform.position.z;
			points[i].inMiniMapUI.rectTransform.anchoredPosition = centeroffset + positionSave * scale;
			// Negated because a positive yaw turns clockwise seen from above, while a positive UI
			// Z rotation turns counterclockwise.
			points[i].inMiniMapUI.transform.localEulerAngles = new Vector3(0, 0, - points[i].transform.eulerAngles.y); 
			if (points[i].alwaysShow)
			{
				// Icons flagged alwaysShow are pulled back to the edge instead of leaving the
				// visible area.
				vec3Save = points[i].inMiniMapUI.transform.position;
				if (!useRange)
				{
					// The limits order is 0 top, 1 bottom, 2 left, 3 right.
					if(vec3Save.y > limits[0].position.y) 
					{
						vec3Save.y = limits[0].position.y;
					}
					if(vec3Save.y < limits[1].position.y)
					{
						vec3Save.y = limits[1].position.y;
					}
					if(vec3Save.x < limits[2].position.x)
					{
						vec3Save.x = limits[2].position.x;
					}
					if(vec3Save.x > limits[3].position.x)
					{
						vec3Save.x = limits[3].position.x;
					}
				} else {
					// Recomputed every frame so that moving the limits changes the radius.
					range = (limits[0].transform.position.y - limits[1].transform.position.y) / 2;
					float savedZ = vec3Save.z;
					// Z is matched to the center before measuring, so only distance in the map
					// plane counts, and it is restored afterwards.
					vec3Save.z = center.position.z;
					if (Vector3.Distance(vec3Save, center.position) > range)
					{
						vec3Save = center.position + (vec3Save - center.position).normalized * range;
					}
					vec3Save.z = savedZ;
				}
				points[i].inMiniMapUI.transform.position = vec3Save;
			}
			if (followPlayer && points[i].type == MiniMapPoint.MiniPointType.Player)
			{
				// Moves the map opposite to the player's icon so that the player stays at the
				// map's origin.
				map.anchoredPosition = - (points[i].inMiniMapUI.rectTransform.anchoredPosition);
			}
			if (isAngleFollowPlayer && points[i].type == MiniMapPoint.MiniPointType.Player)
			{
				center.localEulerAngles = - points[i].inMiniMapUI.transform.localEulerAngles;
			}
		}
	}
	/// <summary>
	/// Removes the point.
	/// </summary>
	/// <param name="miniPoint">Mini point.</param>
	public void RemovePoint(MiniMapPoint miniPoint)
	{
		for (int i = 0; i < points.Count; i++)
		{
			if (points[i] == miniPoint)
			{
				// Every entry equal to miniPoint is removed along with its icon.
				Destroy(points[i].inMiniMapUI.gameObject);
				points.RemoveAt(i);
			}
		}
	}
	/// <summary>
	/// Adds the point.
	/// </summary>
	/// <param name="miniPoint">Mini point.</param>
	public void AddPoint(MiniMapPoint miniPoint)
	{
		// A point is registered at most once, so repeated calls from Start and OnEnable add
		// nothing.
		for (int i = 0;i < points.Count; i++)
		{
			if (points[i] == miniPoint)
			{
				return;
			}
		}
		GameObject newPoint = new GameObject();
		newPoint.name = miniPoint.gameObject.name;
		miniPoint.inMiniMapUI = newPoint.AddComponent<Image>();
		miniPoint.inMiniMapUI.sprite = miniPoint.pointSptite;
		// SetParent keeps the world scale by default, so local scale is reset afterwards to keep
		// width and height as given.
		newPoint.transform.SetParent(map);
		miniPoint.inMiniMapUI.rectTransform.sizeDelta = new Vector2(miniPoint.width, miniPoint.height);
		newPoint.transform.localScale = Vector3.one;
		miniPoint.inMiniMapUI.color = miniPoint.uiColor;
		points.Add(miniPoint);
	}
}
