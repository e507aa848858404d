using System.Collections.Generic;
using UnityEngine;

public class ImageNumberFontData : MonoBehaviour
{
    public string chars = "0123456789";

    public ImageNumberFontChar[] fontChars;

    public List<Sprite> GetSourceSprite(string text)
    {
        List<Sprite> sprites = new List<Sprite>();
        foreach (char c in text)
        {
            int index = chars.IndexOf(c);
            if (index >= 0)
            {
                sprites.Add(fontChars[index].source);
            }
        }
        return sprites;
    }
}
