/*
 * Each frame mirrors the Loading value into the fill image and slides the marker along x between
 * MinPos and MaxPos. Two context-menu commands capture the marker's current x as either end.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingPos : MonoBehaviour {
    public Loading loadvulae;
    public float MaxPos;
    public float MinPos;
    public Image schledule;
    public RectTransform rectpos;
    public void SetPos(float value)
    {
        
        if(rectpos)
        {
            // Linear interpolation with y kept; e.g. MinPos -100, MaxPos 300 and value 0.25 give x
            // 0.
            Vector2 pos = new Vector2(MinPos + (MaxPos - MinPos)*value, rectpos.anchoredPosition.y);
            rectpos.anchoredPosition = pos;
        }
        schledule.fillAmount = value;
    }
	
	void Update () {
        SetPos(loadvulae.value);
	}

    [ContextMenu("获取MinPos")]
    public void GetCurrentPos()
    {
        MinPos = rectpos.anchoredPosition.x;
    }

    [ContextMenu("获取MaxPos")]
    public void GetCurrentPos2()
    {
        MaxPos = rectpos.anchoredPosition.x;
    }
}
