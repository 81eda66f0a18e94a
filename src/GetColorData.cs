using UnityEngine;

public class GetColorData : MonoBehaviour {
    public Color nowColor;
    public string colordata;
	
    [ContextMenu("获取颜色")]
    public void GetColor()
    {
        var color = nowColor;
        colordata = string.Empty;
        colordata = (int)(color.r * 255)+",";
        colordata += (int)(color.g * 255)+",";
        colordata += (int)(color.b * 255) + ",";
        colordata += "255";
    }
}
