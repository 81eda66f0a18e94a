using UnityEngine;

public class TextureUtility : MonoBehaviour {

	/// <summary>
    /// 獲得手機截圖尺寸,不超過系統設置
	/// </summary>
	/// <returns>螢幕截圖尺寸</returns>
    /// <param name="initSize">Init size.</param>
	static public Vector2 GetFitScreenshotSize(Vector2 initSize)
	{
        Vector2 screenSize = new Vector2(Screen.width,Screen.height);
		
        float initMax = Mathf.Max(initSize.x, initSize.y);

        float screenMax = Mathf.Max(screenSize.x, screenSize.y);

        if (screenMax > initMax)
        {
            float percent = (int)((initMax / screenMax) / 0.05f) * 0.05f;

            screenSize *= percent;
        }

        //寬高必須為8的倍數
        screenSize.x = (int)(screenSize.x / 8) * 8;
        screenSize.y = (int)(screenSize.y / 8) * 8;

        Debug.Log(string.Format("Screen Size ({0}, {1}), Target Size ({2}, {3})",

                            Screen.width ,Screen.height,
                            (int)screenSize.x, (int)screenSize.y ));

        return screenSize;
	}

    /// <summary>
    ///  合并两张纹理
    /// </summary>
    /// <returns>The addition.</returns>
    /// <param name="source">Source.</param>
    /// <param name="addition">Addition.</param>
    static public Texture2D CombineTexture(Texture2D source, Texture2D logoTexture, TextAnchor logoAnchor, float logoAlpha = 1)
    {
        if (logoTexture == null)
        {
            return source;
        }

        Texture2D output = TextureUtility.CreateTexture(source.width,source.height,source.format,false);

        Color[] sourcePixels = source.GetPixels();
        
        Color[] logoPixels = logoTexture.GetPixels();

        int x;
        int y;

        for (int i = 0; i < logoTexture.width; i++)
        {
            for (int j = 0; j < logoTexture.height; j++)
            {
                //索引需要重新獲得位置,因為logo可能有邊角對齊
                GetIndex( ref logoAnchor, ref logoTexture, ref source, ref i, ref j, out x,out y);

                Color colourUnderCursor = source.GetPixel(x, y);

                Color logoColor = logoPixels[LengthIndex(logoTexture.width, logoTexture.height, i, j)];
            
                sourcePixels[LengthIndex(source.width, source.height,x, y)] = CaculateCombineColor(colourUnderCursor, logoColor, logoAlpha);
            }
        }

        output.SetPixels(sourcePixels);

        output.Apply();

        return output;

    }

    /// <summary>
    /// 创建一张纯色纹理
    /// </summary>
    /// <returns>The color texture.</returns>
    /// <param name="targetColor">Target color.</param>
    /// <param name="size">Size.</param>
    static public Texture2D CreateColorTexture(Color targetColor, Vector2 size)
    {
        int width = (int)size.x;
        int height = (int)size.y;
        return CreateColorTexture(ref targetColor, width, height);
    }

    /// <summary>
    /// 创建一张纯色纹理
    /// </summary>
    /// <returns>The color texture.</returns>
    /// <param name="targetColor">Target color.</param>
    /// <param name="size">Size.</param>
    static public Texture2D CreateColorTexture(ref Color targetColor, int width, int height)
    {
        Texture2D result = CreateTexture(width, height, TextureFormat.RGB24);

        Color[] pixels = new Color[width * height];

        for (int i = 0; i < pixels.Length; i++)
        {
            pixels[i] = targetColor;
        }

        result.SetPixels(pixels);

        result.Apply();

        return result;
    }

    /// <summary>
    /// 新建一個纹理
    /// </summary>
    /// <returns>The texture.</returns>
    /// <param name="width">Width.</param>
    /// <param name="height">Height.</param>
    /// <param name="format">Format.</param>
    static public Texture2D CreateTexture(int width, int height , TextureFormat format = TextureFormat.RGB24, bool mipmap = false)
    {
        return new Texture2D(width, height, format, mipmap);
    }

    /// <summary>
    /// Scales the texture.
    /// </summary>
    /// <returns>The texture.</returns>
    /// <param name="source">Source.</param>
    /// <param name="targetSize">Target size.</param>
    static public Texture2D ScaleTexture(Texture2D source, Vector2 targetSize)
    {
        int width = (int)targetSize.x;
        int height = (int)targetSize.y;
        return ScaleTexture(source, width, height);
    }

    /// <summary>
    /// Scales the texture.
    /// </summary>
    /// <returns>The texture.</returns>
    /// <param name="source">Source.</param>
    /// <param name="targetWidth">Target width.</param>
    /// <param name="targetHeight">Target height.</param>
    static public Texture2D ScaleTexture(Texture2D source, int targetWidth, int targetHeight)
    {
        Texture2D result = CreateTexture(targetWidth, targetHeight, source.format);

        for (int i = 0; i < result.height; ++i)
        {
            for (int j = 0; j < result.width; ++j)
            {
                Color newColor = source.GetPixelBilinear((float)j / result.width, (float)i / result.height);
                result.SetPixel(j, i, newColor);
            }
        }
        result.Apply();
        return result;
    }

    /// <summary>
    /// 二維座標轉為像素陣列索引
    /// </summary>
    /// <returns>The index.</returns>
    /// <param name="width">Width.</param>
    /// <param name="height">Height.</param>
    /// <param name="x">The x coordinate.</param>
    /// <param name="y">The y coordinate.</param>
    static int LengthIndex(int width, int height, int x, int y)
    {
        return y * width + x;
    }

    /// <summary>
    /// 获取logo左右是否对齐
    /// </summary>
    /// <param name="anchor">Anchor.</param>
    /// <param name="small">Texture.</param>
    /// <param name="big">Big.</param>
    /// <param name="smallX">Small x.</param>
    /// <param name="smallY">Small y.</param>
    /// <param name="bigX">Big x.</param>
    /// <param name="bigY">Big y.</param>
    static void GetIndex(ref TextAnchor anchor, ref Texture2D small, ref Texture2D big, 
        ref int smallX, ref int smallY, out int bigX , out int bigY)
    {
        //左
        if (anchor == TextAnchor.LowerLeft || anchor == TextAnchor.MiddleLeft || anchor == TextAnchor.UpperLeft)
        {
            bigX = smallX;
        }
        //中
        else if (anchor == TextAnchor.LowerCenter || anchor == TextAnchor.MiddleCenter || anchor == TextAnchor.UpperCenter)
        {
            bigX = (big.width - small.width) / 2 + smallX;
        }
        //右
        else
        {
            bigX = big.width - small.width + smallX;
        }

        //上
        if (anchor == TextAnchor.UpperLeft || anchor == TextAnchor.UpperCenter || anchor == TextAnchor.UpperRight)
        {
            bigY = big.height - small.height + smallY;
        }
        //中
        else if (anchor == TextAnchor.MiddleLeft || anchor == TextAnchor.MiddleCenter || anchor == TextAnchor.MiddleRight)
        {
            bigY = (big.height - small.height) / 2 + smallY;
        }
        //下
        else
        {
            bigY = smallY;
        }
    }
	
    #region  计算
    
    /// <summary>
    /// 计算新颜色的Alpha
    /// </summary>
    /// <returns>The combine alpha.</returns>
    /// <param name="alpha1">Alpha1.</param>
    /// <param name="alpha2">Alpha2.</param>
    static float CaculateCombineAlpha(float alpha1 , float alpha2) 
    {
        return alpha1 + alpha2 - alpha1 * alpha2;
    }
	
    /// <summary>
    /// 计算出RGB值
    /// </summary>
    /// <returns>The combine rg.</returns>
    /// <param name="rgb1">Rg b1.</param>
    /// <param name="alpha1">Alpha1.</param>
    /// <param name="rgb2">Rg b2.</param>
    /// <param name="alpha2">Alpha2.</param>
    static float CaculateCombineRGB(float rgb1 , float alpha1 , float rgb2 , float alpha2) 
    {
        return rgb1 * (1 - alpha2) + rgb2 * alpha2;
    }

    /// <summary>
    /// 計算出合併後的顏色
    /// </summary>
    /// <returns>The combine color.</returns>
    /// <param name="sourceColor">Source color.</param>
    /// <param name="additionColor">Addition color.</param>
    /// <param name="additionStrength">Addition strength.</param>
    static Color CaculateCombineColor(Color sourceColor , Color additionColor, float additionStrength)
    {
        additionColor.a *= additionStrength;
        sourceColor.r = TextureUtility.CaculateCombineRGB(sourceColor.r, sourceColor.a , additionColor.r, additionColor.a);
        sourceColor.g = TextureUtility.CaculateCombineRGB(sourceColor.g, sourceColor.a , additionColor.g, additionColor.a);
        sourceColor.b = TextureUtility.CaculateCombineRGB(sourceColor.b, sourceColor.a , additionColor.b, additionColor.a);
        return sourceColor;
    }
    #endregion
}	
