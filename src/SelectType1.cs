/*
 * Turns drags on a UI element into paged scrolling. While the user drags, rectTransfrom moves
 * directly and nowPage tracks the nearest page; when the drag ends, a fast last movement can step
 * one page further. Outside a drag, Update eases the element toward the current page's position,
 * measured from the anchored position saved in Awake. OnPointerDown must come before the end of a
 * drag so that oldPage holds the page the gesture started on, and nowPage is kept within 0 to
 * maxPage - 1.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class SelectType1 : PageSelect, IPointerUpHandler, IPointerDownHandler, IDragHandler, IEndDragHandler{
	/// <summary>
	/// 是否拖動中
	/// </summary>
	public bool draging = false;
	/// <summary>
	/// 拖動速度比例
	/// </summary>
	public float moveScale = 3;
	/// <summary>
	/// 换页速度
	/// </summary>
	public float moveSpeed = 5;
	/// <summary>
	///drag多快才換一頁，數字越小拖越快
	/// </summary>
	public float movePageByDragSpeed = 50;
	/// <summary>
	/// 以X轴移动
	/// </summary>
	public bool moveX = true;
	/// <summary>
	/// 页与页的距离
	/// </summary>
	public float pageDistance = 1280;
	/// <summary>
	/// The rect transfrom.
	/// </summary>
	public RectTransform rectTransfrom;
	/// <summary>
	/// 以Y轴移动
	/// </summary>
	public bool moveY = false;
	/// <summary>
	/// 是否固定范围.
	/// </summary>
	public bool fixLimit = false;
	Vector2 oldPosition;
	Vector2 oldAnchoredPosition;
	int oldPage = 0;
	Vector2 lastDragDelta = Vector2.zero;
	float screenScale;
	void Awake()
	{
		// Converts pointer pixels to a screen width of 800 units; with Screen.width 1600 the
		// factor is 0.5, so a 10 px move with moveScale 3 shifts the panel 15.
		screenScale = 800.0f / Screen.width;
		oldAnchoredPosition = rectTransfrom.anchoredPosition;
	}
	#region IPointerUpHandler implementation
	public void OnPointerUp(PointerEventData eventData)
	{
	}
	#endregion
	#region IPointerDownHandler implementation
	public void OnPointerDown(PointerEventData eventData)
	{
		oldPage = nowPage; 
	}
	#endregion
	#region IEndDragHandler implementation
	public void OnEndDrag(PointerEventData eventData)
	{
		draging = false;
		// If the drag has already crossed to another page, that page stands. Only a drag that
		// stayed on its starting page can be flicked one page on by its last frame's delta; for
		// example, delta.x 60 is above 50 and goes back one page.
		if (nowPage != oldPage)
		{
			return ;
		}
		if (moveX)
		{
			if (lastDragDelta.x > movePageByDragSpeed)
			{
				nowPage--;
			}	
			if (lastDragDelta.x < -movePageByDragSpeed)
			{
				nowPage++;
			}	
		}
		if (moveY)
		{
			if (lastDragDelta.y > movePageByDragSpeed)
			{
				nowPage--;
			}	
			if (lastDragDelta.y < -movePageByDragSpeed)
			{
				nowPage++;
			}	
		}
		if (nowPage < 0)
		{
			nowPage = 0;
		}
		if (nowPage > maxPage - 1)
		{
			nowPage = maxPage - 1;
		}
	}
	#endregion
	#region IDragHandler implementation
	public void OnDrag(PointerEventData eventData)
	{
		Vector2 moveVec = rectTransfrom.anchoredPosition - oldAnchoredPosition;
		if (moveX)
		{
			// Pages lie at negative offsets, so a move of -700 with pageDistance 1280 rounds -0.55
			// to -1, which gives page 1.
			nowPage = - Mathf.RoundToInt(moveVec.x / pageDistance);
		}
		if (moveY)
		{
			nowPage = - Mathf.RoundToInt(moveVec.y / pageDistance);
		}
		if (nowPage < 0)
		{
			nowPage = 0;
		}
		if (nowPage > maxPage - 1)
		{
			nowPage = maxPage - 1;
		}
		moveVec = eventData.delta * moveScale * screenScale;
		if (!moveX)
		{
			moveVec.x = 0;
		}
		if (!moveY)
		{
			moveVec.y = 0;
		}
		rectTransfrom.anchoredPosition += moveVec;
		if (fixLimit)
		{
			if (moveX)
			{
				// Keeps the panel between its starting position and the last page, which is
				// (maxPage - 1) * pageDistance away.
				if (rectTransfrom.anchoredPosition.x - oldAnchoredPosition.x < - ((maxPage - 1) * pageDistance))
				{
					moveVec = rectTransfrom.anchoredPosition;
					moveVec.x = - (maxPage - 1) * pageDistance + oldAnchoredPosition.x;
					rectTransfrom.anchoredPosition = moveVec;
				}	
				if (rectTransfrom.anchoredPosition.x - oldAnchoredPosition.x > 0)
				{
					moveVec = rectTransfrom.anchoredPosition;
					moveVec.x = 0 + oldAnchoredPosition.x;
					rectTransfrom.anchoredPosition = moveVec;
				}
			}
			if (moveY)
			{
				if (rectTransfrom.anchoredPosition.y - oldAnchoredPosition.y < - ((maxPage - 1) * pageDistance))
				{
					moveVec = rectTransfrom.anchoredPosition;
					moveVec.y = - (maxPage - 1) * pageDistance + oldAnchoredPosition.y;
					rectTransfrom.anchoredPosition = moveVec;
				}	
				if (rectTransfrom.anchoredPosition.y - oldAnchoredPosition.y > 0)
				{
					moveVec = rectTransfrom.anchoredPosition;
					moveVec.y = 0 + oldAnchoredPosition.y;
					rectTransfrom.anchoredPosition = moveVec;
				}
			}
		}
		draging = eventData.dragging;
		lastDragDelta = eventData.delta;
	}
	#endregion

	// Update is called once per frame
	void Update () {
		if (!draging)
		{
			if (moveX)
			{
				// Lerp with moveSpeed * Time.deltaTime closes a share of the remaining gap each
				// frame; for example, 5 * 0.02 covers a tenth of it.
				rectTransfrom.anchoredPosition = Vector2.Lerp(rectTransfrom.anchoredPosition,
					new Vector2(- (nowPage * pageDistance) + oldAnchoredPosition.x , oldAnchoredPosition.y)
					, moveSpeed * Time.deltaTime);
			}
			if (moveY)
			{
				rectTransfrom.anchoredPosition = Vector2.Lerp(rectTransfrom.anchoredPosition,
					new Vector2(oldAnchoredPosition.x, - (nowPage * pageDistance) + oldAnchoredPosition.y)
					, moveSpeed * Time.deltaTime);
			}
		}
	}
}
