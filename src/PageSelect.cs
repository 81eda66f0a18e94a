using UnityEngine;
public class PageSelect : MonoBehaviour {
	/// <summary>
	/// The now page.
	/// </summary>
	public int nowPage = 0;
	/// <summary>
	/// The max page.
	/// </summary>
	public int maxPage = 5;
}
