using UnityEngine;
using System.Collections.Generic;

public class LevelListMaker : MonoBehaviour {
	/// <summary>
	/// The copy level reference.
	/// </summary>
	public GameObject copyLevel;
	/// <summary>
	/// The pagebg object.
	/// </summary>
	public GameObject pagebg;
	/// <summary>
	/// The position offset.
	/// </summary>
	public Vector2 positionOffset;
	/// <summary>
	/// The x count of tile.
	/// </summary>
	public int tileX = 5;
	/// <summary>
	/// The y count of tile.
	/// </summary>
	public int tileY = 2;
	/// <summary>
	/// The distance of tile.
	/// </summary>
	public float tileXDistance = 10;
	/// <summary>
	/// The distance of y.
	/// </summary>
	public float tileYDistance = 10;
	/// <summary>
	/// The page distance.
	/// </summary>
	public float pageDistance = 1280;
	/// <summary>
	/// The y dir.
	/// </summary>
	public bool useYDir = false;
	/// <summary>
	/// The auto maker.
	/// </summary>
	public bool autoMaker;
	/// <summary>
	/// The make number of list.
	/// </summary>
	public int makeNumber = 30;
	/// <summary>
	/// The auto freash position.
	/// </summary>
	public bool freashPosition = false;
	List<GameObject> list = new List<GameObject>();
	// Use this for initialization
	void Awake () {
		if (autoMaker)
		{
			MakeList(makeNumber);
		}
	}
	/// <summary>
	/// 算出每一頁會有多少的按鈕個數.
	/// </summary>
	/// <returns>The page count per.</returns>
	public int GetPageCountPer()
	{
		return tileX * tileY;
	}
	/// <summary>
	/// 算一個按鈕在第幾頁.
	/// </summary>
	/// <returns>The level page.</returns>
	/// <param name="nowlevel">Nowlevel.</param>
	public int GetLevelPage(int nowlevel)
	{
		// Levels start at 1 and pages at 0. With 5x2 tiles, levels 1 to 10 are on page 0 and level
		// 11 is on page 1.
		return Mathf.CeilToInt(((nowlevel - 1) / GetPageCountPer()));
	}
	/// <summary>
	/// Makes the list.
	/// </summary>
	/// <returns>The list.</returns>
	/// <param name="number">Number.</param>
	public List<GameObject> MakeList(int number)
	{
		list.Clear();
		int count = 0;
		int pageCount = 0;
		// The large bound only caps the loop; the normal exit is the return once number buttons
		// exist. A number of zero or less still yields one button, because the check comes after
		// the first copy.
		for (int i = 0; i < 1000000; i++)
		{
			GameObject newLevel = GameObject.Instantiate(copyLevel) as GameObject;
			newLevel.transform.SetParent(copyLevel.transform.parent);
			newLevel.transform.localScale = copyLevel.transform.localScale;
			newLevel.name = copyLevel.name + "_" + count;
			list.Add(newLevel);
			count++;
			if (number <= count)
			{
				FreashPosition();
				// Templates are destroyed once the list is complete and are not part of the
				// returned list.
				Destroy(copyLevel);
				Destroy(pagebg);
				return list;
			}
			// A background is added at the first button and after each full page. With 30 buttons
			// and 10 per page, backgrounds 0, 1 and 2 are made, since the last button returns
			// before this check.
			if (pagebg != null && (i + 1) / (tileX * tileY) == pageCount)
			{
				GameObject newPageBg = GameObject.Instantiate(pagebg) as GameObject;
				newPageBg.transform.parent = pagebg.transform.parent;
				newPageBg.transform.localScale = pagebg.transform.localScale;
				newPageBg.name = pagebg.name + "_" + pageCount;
				if (useYDir)
				{
					newPageBg.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, pageCount * pageDistance);
				} else 
				{
					newPageBg.GetComponent<RectTransform>().anchoredPosition = new Vector2(pageCount * pageDistance, 0);
				}
				// As first sibling the background is drawn behind the buttons.
				newPageBg.GetComponent<RectTransform>().SetSiblingIndex(0);
				pageCount++;
			}
		}
		return list;
	}
	/// <summary>
	/// Freashs the position.
	/// </summary>
	void FreashPosition()
	{
		int count = 0;
		// Fills each row in X, then the rows in Y, then the next page. Example: 5x2 tiles,
		// tileXDistance 10, pageDistance 1280; index 11 lands at page 1, x 1, y 0, giving (1290,
		// 0) plus positionOffset.
		for (int pageCount = 0; pageCount < 1000000; pageCount++)
		{
			for (int y = 0; y < tileY; y++)
			{
				for (int x = 0; x < tileX; x++)
				{
					if (useYDir)
					{
						list[count].GetComponent<RectTransform>().anchoredPosition = new Vector2(tileXDistance * x, pageDistance * pageCount + tileYDistance * y) + positionOffset;
					} else
					{
						list[count].GetComponent<RectTransform>().anchoredPosition = new Vector2(pageDistance * pageCount + tileXDistance * x, tileYDistance * y) + positionOffset;
					}
					count++;
					if (count >= list.Count)
					{
						return;
					}
				}
			}
		} 
	}
	void Update()
	{
		// FreashPosition indexes list[0] first, so it must not run on an empty list.
		if (list.Count == 0)
		{
			return ;
		}
		if (freashPosition)
		{
			FreashPosition();
		}
	}
}
