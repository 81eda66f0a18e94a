/*
 * Backs a colour picker that holds one colour as RGB bytes plus hue in degrees and saturation and
 * brightness in percent. Every change goes through SetColorValue, whose ColorValue setter derives
 * all six numbers from the new colour. The h, s, v, r, g and b setters rebuild a colour from the
 * other stored values and hand it there, and SetH to SetB feed parsed input fields into them.
 * SetColorValue may move the hue arrow and the saturation-brightness dot and may redraw the
 * hue-dependent texture, and it always writes the numbers back to the fields.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ColorSlot : MonoBehaviour {
	[SerializeField]
	int _h;
	public int h
	{
		get{ return _h;}
		// Hue is stored before the colour is rebuilt because a grey keeps the previous hue in the
		// ColorValue setter. The texture is redrawn since it depends on hue, while the arrow is
		// left where it is.
		set{ _h = value; SetColorValue(HSB2Color32(value,s,v),false,true); }
	}
	public InputField hInputField;
	public Vector3 hArrowBeginPositon;
	public Vector3 hArrowEndPosition;
	public RectTransform hArrowTransform;

	public Vector3 svDotBeginPositon;
	public Vector3 svDotEndPosition;
	public RectTransform svDotTransform;

	[SerializeField]
	int maxH = 359;

	[SerializeField]
	int _s;
	public int s
	{
		get{ return _s;}
		// Nothing stores the value directly: _s is read back from the built colour, so setting s
		// to 100 while v is 0 yields black, which reads back as s 0.
		set{ SetColorValue(HSB2Color32(h,value,v),true,false); }
	}
	public InputField sInputField;
	public void SetH(InputField targetInput)
	{
		h = GetIntValue(targetInput,h,maxH);
	}
	[SerializeField]
	int _v;
	public int v
	{
		get{ return _v;}
		set{ SetColorValue(HSB2Color32(h,s,value),true,false); }
	}
	public InputField vInputField;
	public void SetS(InputField targetInput)
	{
		s = GetIntValue(targetInput,s);
	}
	public void SetV(InputField targetInput)
	{
		v = GetIntValue(targetInput,v);
	}
	[SerializeField]
	int _r;
	public int r
	{
		get{ return _r;}
		set{ SetColorValue(RGB2Color32(value,g,b),true,false); }
	}
	public InputField rInputField;
	public void SetR(InputField targetInput)
	{
		r = GetIntValue(targetInput,r);
	}
	[SerializeField]
	int _g;
	public int g
	{
		get{ return _g;}
		set{ SetColorValue(RGB2Color32(r,value,b),true,false); }
	}
	public InputField gInputField;
	public void SetG(InputField targetInput)
	{
		g = GetIntValue(targetInput,g);
	}
	[SerializeField]
	int _b;
	public int b
	{
		get{ return _b;}
		set{ SetColorValue(RGB2Color32(r,g,value),true,false); }
	}
	public InputField bInputField;
	public void SetB(InputField targetInput)
	{
		b = GetIntValue(targetInput,b);
	}

	public int maxRgb = 255;
	/// <summary>
	/// Empty text or "0" gives 0, unparsable text keeps the default, and the result is clamped to
	/// 0..maxValue, so "400" for hue becomes 359; with no field, the default comes back unclamped.
	/// </summary>
	public int GetIntValue(InputField targetInput,int defaultValue,int maxValue = 255)
	{
		if (targetInput != null) {
			int ivalue = defaultValue;
			if (targetInput.text.Length == 0 || targetInput.text == "0") {
				defaultValue = 0;
			} else if (int.TryParse (targetInput.text, out ivalue)) {
				defaultValue = ivalue;
			}
			defaultValue = Mathf.Clamp (defaultValue, 0, maxValue);
		}
		return defaultValue;
	}
	public void SetIntValue(InputField targetInput,int targetValue)
	{
		if (targetInput != null) {
			// Rewrites the text only when it differs, so a field showing "05" becomes "5", while
			// one already showing "5" is left as is.
			if (targetInput.text.CompareTo (targetValue.ToString ()) != 0) {
				targetInput.text = targetValue.ToString ();
			}
		}
	}

	[SerializeField]
	bool _inChangeSlotFlag;
	public bool inChangeSlotFlag{
		get{ return _inChangeSlotFlag;}
		set{ _inChangeSlotFlag = value;}
	}
	[SerializeField]
	bool _inChangeColorFlag;
	public bool inChangeColorFlag
	{
		get{ return _inChangeColorFlag;}
		set{ _inChangeColorFlag = value;}
	}

	[SerializeField]
	Color32 _ColorValue;
	public Color32 ColorValue
	{
		get{ return _ColorValue;}
		set{
			_ColorValue = value;
			//UI颜色设置
			if (ColorImage != null) {
				ColorImage.color = _ColorValue;
			}
			//rgb
			_r = _ColorValue.r;
			_g = _ColorValue.g;
			_b = _ColorValue.b;
			//hsv
			float[] hsb = rgb2hsb (r, g, b);
			//a grey has no hue of its own, so the chosen one stays
			if (hsb [1] > 0) {
				_h = (int)hsb [0];
			}
			// Saturation and brightness are truncated to whole percents; pure blue (0,0,255) gives
			// hue 240, s 100 and v 100.
			_s = (int)(hsb [1] * 100);
			_v = (int)(hsb [2] * 100);
		}
	}
	public Color32 SetColorValue(Color32 newColorValue,bool updateDotTransform = true,bool updateColorTextureFlag = false)
	{
		ColorValue = newColorValue;
		if (updateDotTransform) {
			// The arrow sits h/maxH along its track, so h 180 with maxH 359 lands just past
			// halfway; the dot uses s for x and v for y, each as a fraction of 100.
			hArrowTransform.anchoredPosition = Vector3.Lerp (hArrowBeginPositon, hArrowEndPosition, (h * 1.0f) / maxH);
			svDotTransform.anchoredPosition = new Vector3 (Mathf.Lerp (svDotBeginPositon.x, svDotEndPosition.x, s / 100.0f), Mathf.Lerp (svDotBeginPositon.y, svDotEndPosition.y, v / 100.0f), 0);
		}
		if (updateColorTextureFlag) {
			GetColorTexture ();
		}
		UpdateInputField();
		return _ColorValue;
	}
	public void UpdateInputField()
	{
		SetIntValue (hInputField, h);
		SetIntValue (sInputField, s);
		SetIntValue (vInputField, v);
		SetIntValue (rInputField, r);
		SetIntValue (gInputField, g);
		SetIntValue (bInputField, b);
	}

	public Image ColorImage;
	public Texture2D colorTexture;
	public Texture2D slotTexture;
	public Image colorTextureImage;
	public Image slotTextureImage;

	void Start()
	{
		SetColorValue(ColorValue,true,true);	
	}
	void Update()
	{
		if(inChangeSlotFlag)
		{
			OnUpdateHueColorTransform();
		}
	}
	[ContextMenu("GetColorTexture")]
	public void GetColorTexture()
	{
		int max = maxRgb;
		if (colorTexture == null) {
			// Created once at (maxRgb+1) squared, 256 by 256 by default; later calls only rewrite
			// its pixels.
			colorTexture = new Texture2D (max + 1, max + 1);
		}

		for (int i = 0; i <= max; i++) {
			for (int j = 0; j <= max; j++) {
				// Column i feeds the saturation argument and row j the brightness argument of
				// HSB2Color32. Integer division maps 0..max to 0..100, for example 128 * 100 / 255
				// = 50.
				int sValue = j * 100 / max;
				int vValue = i * 100 / max;

				colorTexture.SetPixel (i, j, HSB2Color32 (h, vValue, sValue));
			}
		}

		colorTexture.Apply ();
		if (colorTextureImage != null && (colorTextureImage.sprite == null || colorTextureImage.sprite.texture != colorTexture)) {
			colorTextureImage.sprite = Texture2DefaultSprite (colorTexture);
		}
	}
	[ContextMenu("GetSlotTexture")]
	public void GetSlotTexture()
	{
		int hValue = 0;
		int index = 0;
		// Each call builds a new 6-pixel-wide texture with one row per whole hue, at full
		// saturation and brightness, from hue 0 in the bottom row up to maxH.
		slotTexture = new Texture2D (6, maxH + 1);
		do {
			SetSlotTextureIndex (index, HSB2Color32 (hValue, 100, 100));
			if(hValue >= maxH)
			{
				break;
			}
			hValue++;
			index++;
		} while(true);
		slotTexture.Apply ();
		if (slotTextureImage != null) {
			slotTextureImage.sprite = Texture2DefaultSprite (slotTexture);
		}
	}
	public static Sprite Texture2DefaultSprite(Texture2D targetTexture)
	{
		return Sprite.Create (targetTexture, new Rect (0, 0, targetTexture.width, targetTexture.height), Vector2.one * 0.5f);
	}
	public void SetSlotTextureIndex(int index,Color32 color)
	{
		for (int i = 0; i < slotTexture.width; i++) {
			slotTexture.SetPixel (i, index, color);
		}
	}

	public float[] rgb2hsb(int rgbR,int rgbG,int rgbB)
	{
		rgbR = Mathf.Clamp(rgbR,0,255);
		rgbG = Mathf.Clamp(rgbG,0,255);
		rgbB = Mathf.Clamp(rgbB,0,255);
		List<int> rgbList = new List<int> (){ rgbR, rgbG, rgbB };
		rgbList.Sort ();
		int maxrgb = rgbList [2];
		int minrgb = rgbList [0];
		float brightness = (float)maxrgb / 255;
		float saturation = maxrgb == 0 ? 0 : (float)(maxrgb - minrgb) / maxrgb;
		float hue = 0;
		if (maxrgb == minrgb)
		{
			hue = 0;
		}
		else if (maxrgb == rgbR && rgbG >= rgbB)
		{
			hue = (rgbG - rgbB) * 60f / (maxrgb - minrgb);
		}
		else if (maxrgb == rgbR && rgbG < rgbB)
		{
			// Adding 360 keeps hue positive, so (255,0,128) gives -30.1 + 360, about 329.9.
			hue = (rgbG - rgbB) * 60f / (maxrgb - minrgb) + 360f;
		}
		else if (maxrgb == rgbG)
		{
			hue = (rgbB - rgbR) * 60f / (maxrgb - minrgb) + 120f;
		}
		else if (maxrgb == rgbB)
		{
			hue = (rgbR - rgbG) * 60f / (maxrgb - minrgb) + 240f;
		}
		return new float[]{hue, saturation, brightness};
	}
	public Color32 RGB2Color32(int rgbR,int rgbG,int rgbB)
	{
		return new Color32 ((byte)rgbR, (byte)rgbG, (byte)rgbB, 255);
	}
	public int[] hsb2rgb(float h,float s,float v)
	{
		h = Mathf.Clamp (h, 0, maxH);
		s = Mathf.Clamp (s, 0, 1);
		v = Mathf.Clamp (v, 0, 1);
		float fR = 0, fG = 0, fB = 0;
		// i is the 60-degree sector and f the position inside it, while a, b and c are the floor,
		// falling and rising channel levels; h 90, s 1, v 1 gives i 1, f 0.5 and (127,255,0) after
		// truncation.
		int i = (int)((h / 60) % 6);
		float f = h / 60 - i;

		float a = v * (1 - s);
		float b = v * (1 - f * s);
		float c = v * (1 - (1 - f) * s);
		switch (i)
		{
		case 0:
			fR = v;
			fG = c;
			fB = a;
			break;
		case 1:
			fR = b;
			fG = v;
			fB = a;
			break;
		case 2:
			fR = a;
			fG = v;
			fB = c;
			break;
		case 3:
			fR = a;
			fG = b;
			fB = v;
			break;
		case 4:
			fR = c;
			fG = a;
			fB = v;
			break;
		case 5:
			fR = v;
			fG = a;
			fB = b;
			break;
		default:
			break;
		}

		return new int[] { (int)(fR * 255d), (int)(fG * 255d), (int)(fB * 255d) };
	}
	public Color32 HSB2Color32(int h,int s,int v)
	{
		// Scales saturation and brightness from percents to 0..1; hue stays in degrees.
		return HSB2Color32((h*1.0f),(s*1.0f/100),(v*1.0f)/100);
	}
	public Color32 HSB2Color32(float h, float s, float v)
	{
		int[] rgb = hsb2rgb (h, s, v);
		return RGB2Color32 (rgb [0], rgb [1], rgb [2]);
	}
	public void OnUpdateHueColorTransform()
	{
		CheckRectTransformPosition (hArrowTransform, Input.mousePosition, hArrowBeginPositon, hArrowEndPosition);
		// Only the vertical offset counts, so an arrow halfway up gives h = (int)(0.5 * 359) =
		// 179; the h setter then redraws the texture and the fields without moving the arrow
		// again.
		h = (int)((hArrowTransform.anchoredPosition.y - hArrowBeginPositon.y) / (hArrowEndPosition.y - hArrowBeginPositon.y) * maxH);
	}
	public void OnUpdateColorTransform()
	{
		CheckRectTransformPosition (svDotTransform, Input.mousePosition, svDotBeginPositon, svDotEndPosition);
		_s = (int)((svDotTransform.anchoredPosition.x - svDotBeginPositon.x) / (svDotEndPosition.x - svDotBeginPositon.x) * 100d);
		_v = (int)((svDotTransform.anchoredPosition.y - svDotBeginPositon.y) / (svDotEndPosition.y - svDotBeginPositon.y) * 100d);
		// The dot is not repositioned because it already sits where it was dragged; the colour
		// setter then recomputes _s and _v from the built colour.
		SetColorValue(HSB2Color32 (h, _s, _v),false);
	}
	public void CheckRectTransformPosition(RectTransform targetTransform, Vector3 targetWorldPosition ,Vector3 beginLimit,Vector3 endLimit)
	{
		// The mouse point passed in is assigned as the world position. Each anchored axis is then
		// clamped, with the begin limit as minimum and the end limit as maximum.
		targetTransform.position = targetWorldPosition;
		Vector3 position = targetTransform.anchoredPosition;
		position.x = Mathf.Clamp (position.x, beginLimit.x, endLimit.x);
		position.y = Mathf.Clamp (position.y, beginLimit.y, endLimit.y);
		position.z = Mathf.Clamp (position.z, beginLimit.z, endLimit.z);
		targetTransform.anchoredPosition = position;
	}
	public void PickColorResult(Color32 result)
	{
	}
	public IEnumerator GetPixelColor(System.Action<Color32> callback)
	{
		// Waiting for the frame's end lets ReadPixels copy the finished screen. The temporary
		// texture is destroyed once the pixel under the mouse is read, and the routine only runs
		// when started with StartCoroutine.
		yield return new WaitForEndOfFrame ();
		Rect rect = new Rect (0, 0, Screen.width, Screen.height);
		Texture2D screenShot = new Texture2D((int)rect.width, (int)rect.height, TextureFormat.RGB24, false);
		screenShot.ReadPixels (rect, 0, 0);
		screenShot.Apply ();
		Color32 pixelColor = screenShot.GetPixel ((int)Input.mousePosition.x, (int)Input.mousePosition.y);
		Destroy (screenShot);
		if(callback != null)
		{
			callback (pixelColor);
		}
	}
}
