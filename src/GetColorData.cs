/*
 * Context-menu command that writes nowColor as an "r,g,b,255" string of 0 to 255 values,
 * truncating each, so r 0.5 gives 127; the alpha written is always 255.
 */
using UnityEngine;

public class GetColorData : MonoBehaviour {
    public Color nowColor;
    public string colordata;
	
    [ContextMenu("获取颜色")]
    public void GetColor()
    {
        colordata = string.Empty;
        colordata = (int)(nowColor.r * 255)+",";
        colordata += (int)(nowColor.g * 255)+",";
        colordata += (int)(nowColor.b * 255) + ",";
        colordata += "255";
    }
}
