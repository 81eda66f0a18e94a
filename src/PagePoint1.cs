/*
 * Draws one page dot per page of a PageSelect and highlights the current page. Start clears the
 * list and calls Creat after 0.1 seconds. Creat destroys any old dots and builds new Image
 * children laid out at a fixed step from positionOffset. Every frame, each dot is reset to the
 * unselected sprite and the dot at nowPage gets the chosen sprite; positions are also reapplied
 * when freashPositionInRuntime is set.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// 页码1类
/// </summary>
public class PagePoint1 : MonoBehaviour
{
    public Sprite choosePoint, noChoosePoint;
    public float xDistance=10,
     yDistance;
    public List<Image> points=new List<Image>();

    public Vector2 positionOffset;
    public PageSelect selector;
    public bool freashPositionInRuntime;
    // Use this for initialization
    void Start()
    {
        points.Clear();
        Invoke("Creat", 0.1f);
    }

    public void Creat()
    {

        for (int i = 0; i < points.Count; i++)
        {
            if (points[i] != null)
            {
                Destroy(points[i].gameObject);
            }
        }


        for (int i = 0; i < selector.maxPage; i++)
        {
            GameObject point = new GameObject();
            // The size starts at zero and is set later by SetNativeSize in FreashPoint, once a
            // sprite is assigned.
            point.AddComponent<Image>().rectTransform.sizeDelta = Vector2.zero;
            point.name = "point" + i;
            point.transform.SetParent(transform);
            point.transform.localScale = Vector3.one;
            points.Add(point.GetComponent<Image>());
        }
        FreashPosition();
    }

	void FreashPosition()
	{
		for (int i = 0; i < points.Count; i++)
		{
			// With xDistance 10, yDistance 0 and a zero offset, dot 2 sits at (20, 0).
			points[i].GetComponent<RectTransform>().anchoredPosition = new Vector2(i * xDistance, i * yDistance) + positionOffset;
        }
    }
    void FreashPoint()
    {
        // Skipped until Creat has made the dots. nowPage must be below the dot count.
        if (points.Count != 0)
        {
            for (int i = 0; i < points.Count; i++)
            {
                points[i].sprite = noChoosePoint;
                points[i].SetNativeSize();
            }

            points[selector.nowPage].sprite = choosePoint;
            points[selector.nowPage].SetNativeSize();
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (freashPositionInRuntime)
        {
            FreashPosition();
        }
        FreashPoint();
    }
}
