/*
 * Shows parking progress. SetBar sets the fill and shows the panel again if it was hidden. Hide
 * and Show scale root to zero or one, and SetType enables only the chosen parkTypes image.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 停车信息类
/// </summary>
public class ParkInfo : MonoBehaviour
{
   public RectTransform root;
    public Image bar;
    public Image[] parkTypes; 
    public bool inShowState = true;
	// Use this for initialization
	void Start () {
	
	}

    public void SetBar(float t)
    {
        bar.fillAmount = t;
        if (!inShowState)
        {
            Show();
        }
    }

    public void Hide()
    {
        inShowState = false;
        root.localScale = Vector3.zero;
    }

    public void Show()
    {
        inShowState = true;
        root.localScale = Vector3.one;
    }

    public void SetType(int index)
    {
        for (int i = 0; i < parkTypes.Length; i++)
        {
            parkTypes[i].enabled = false;
        }

        // The index must be within parkTypes, or this throws.
        parkTypes[index].enabled = true;
    }
}
