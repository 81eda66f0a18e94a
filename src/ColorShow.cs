/*
 * Runs in edit mode too. Each frame it writes targetColor, taken from the text when one is set,
 * into currentMax. Whenever the assigned texture changes, it ranks all of the texture's pixels and
 * keeps the first listCount by red, by blue and by green. preTexture remembers the last texture
 * ranked, so the ranking only runs again on a change.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class ColorValue
{
	public Color32 color;
	public Vector3 colorRGBValue;

	public void SetColor(Color32 targetColor)
	{
		color = targetColor;
		// Channel bytes land in the vector as 0 to 255, with x for red, y for green and z for
		// blue.
		colorRGBValue.x = targetColor.r;
		colorRGBValue.y = targetColor.g;
		colorRGBValue.z = targetColor.b;
	}
}

//颜色显示
[ExecuteInEditMode]
public class ColorShow : MonoBehaviour 
{
	public Text targetText;
	public Color32 targetColor;

	public ColorValue currentMax;

	public Texture2D targetTexture,preTexture;
	public int listCount = 3;

	public List<ColorValue> maxR = new List<ColorValue>();
	public List<ColorValue> maxB = new List<ColorValue>();
	public List<ColorValue> maxG = new List<ColorValue>();

	void Start()
	{
		
	}
	void Update()
	{
		if (targetTexture != preTexture) {
			UpdateValue();
		}
		if(targetText != null)
		{
			targetColor = targetText.color;
		}
		currentMax.SetColor(targetColor);
	}
	[ContextMenu("UpdateValue")]
	public void UpdateValue()
	{
		if (targetTexture == null) {
			return;
		}
		// Recorded before the work, so Update stops calling this until the texture reference
		// changes again.
		preTexture = targetTexture;
		List<Color32> pixels = new List<Color32>();
		pixels.AddRange(targetTexture.GetPixels32());
		pixels.Sort(delegate(Color32 a,Color32 b) 
		{
			return FloatCompare(a.r,b.r);
		});
		maxR.Clear();
		for (int i = 0; i < listCount; i++) {
			ColorValue cv = new ColorValue();
			cv.SetColor(pixels[i]);
			maxR.Add(cv);
		}
		pixels.Sort(delegate(Color32 a,Color32 b) 
			{
				return FloatCompare(a.b,b.b);
			});
		maxB.Clear();
		for (int i = 0; i < listCount; i++) {
			ColorValue cv = new ColorValue();
			cv.SetColor(pixels[i]);
			maxB.Add(cv);
		}
		pixels.Sort(delegate(Color32 a,Color32 b) 
			{
				return FloatCompare(a.g,b.g);
			});
		maxG.Clear();
		for (int i = 0; i < listCount; i++) {
			ColorValue cv = new ColorValue();
			cv.SetColor(pixels[i]);
			maxG.Add(cv);
		}
		
	}
	public int FloatCompare(float a,float b)
	{
		// Returning -1 for the larger value sorts high values first, so reds 10, 200, 90 order as
		// 200, 90, 10 and index 0 holds the maximum.
		if(a > b)
		{
			return -1;
		}
		else if(a < b)
		{
			return 1;
		}
		else
		{
			return 0;
		}

	}
}
