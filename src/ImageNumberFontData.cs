using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The sprite set of an ImageNumberFont. fontChars[i] draws the character characters[i].
/// </summary>
public class ImageNumberFontData : ScriptableObject
{
    public string characters = "0123456789";

    public List<ImageNumberFontChar> fontChars = new List<ImageNumberFontChar>();

    /// <summary>
    /// Returns one sprite per character of str, in order. Characters the set does not hold are
    /// skipped, so "1a2" gives the sprites of 1 and 2.
    /// </summary>
    public List<Sprite> GetSourceSprite(string str)
    {
        List<Sprite> sprites = new List<Sprite>();
        for (int i = 0; i < str.Length; i++)
        {
            int index = characters.IndexOf(str[i]);
            if (index >= 0 && index < fontChars.Count)
            {
                sprites.Add(fontChars[index].source);
            }
        }
        return sprites;
    }
}
