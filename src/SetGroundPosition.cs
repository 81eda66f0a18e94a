/*
 * Moves a game object onto the highest ground surface near it, during Awake, Start or from the
 * context menu. SetTOGround passes the object and upOffset to SetToGroundPosiiton, which asks
 * GetGroundPosition for a point, adds the offset, and keeps the result in groundPosiiton.
 */
using UnityEngine;
using System.Linq;

class SetGroundPosition :MonoBehaviour
{
	public LayerMask groundLayer;
	
	public int groundDetectOffset = 1;
	public float upOffset = 0.05f;

	public bool setTOGroundInAwake;
	public bool setTOGroundStart;

	public Vector3 groundPosiiton = Vector3.zero;

	void Awake()
	{
		if(setTOGroundInAwake)
		{
			SetTOGround();
		}
	}

	// Use this for initialization
	void Start () 
	{
		if(setTOGroundStart)
		{
			SetTOGround();
		}
	}
	
	[ContextMenu("SetTOGround")]
	public void SetTOGround()
	{
		SetToGroundPosiiton(gameObject,upOffset);
	}

	void SetToGroundPosiiton(GameObject targetObject,float targetUpOffset)
	{	
		// Deactivating first keeps the object's own colliders out of the raycast, so it cannot
		// land on itself.
		targetObject.SetActive(false);
		groundPosiiton = GetGroundPosition(targetObject.transform.position) + targetUpOffset *Vector3.up;
		targetObject.transform.position = groundPosiiton;
		targetObject.SetActive(true);
	}

	public Vector3 GetGroundPosition(Vector3 sourcePosition)
	{
		return GetGroundPosition(sourcePosition,groundDetectOffset,groundLayer);
	}

	/// <summary>
	/// Casts from detectOffset above the source down to detectOffset below it and keeps the highest
	/// hit; with no hit it returns the lower end. Example: source y=3, offset 1 casts from y=4 over
	/// length 2 and falls back to y=2.
	/// </summary>
	public static Vector3 GetGroundPosition(Vector3 sourcePosition,float detectOffset,int layerMask)
	{
		Vector3 result = sourcePosition - Vector3.up *detectOffset;

		RaycastHit[] hits = Physics.RaycastAll(sourcePosition + Vector3.up * detectOffset,-Vector3.up,detectOffset *2,layerMask);
		for(int i = 0 ;i<hits.Length; i++)
		{
			//判断地面 去除触发器
			if(hits[i].collider.isTrigger && ! hits[i].collider.name.Contains("Ground"))
			{
				continue;
			}
			
			if(hits[i].point.y > result.y)
			{
				result = hits[i].point;
			}
		}
		return result;
	}
}
