/*
 * Turns a string of digits into sprites in order, each char c taking fontChars[c - '0'].source, so
 * "42" gives entries 4 then 2.
 */
using System.Collections.Generic;
using UnityEngine;

public class ImageNumberFontData : MonoBehaviour
{
    public ImageNumberFontChar[] fontChars;

    public List<Sprite> GetSourceSprite(string text)
    {
        List<Sprite> sprites = new List<Sprite>();
        foreach (char c in text)
        {
            sprites.Add(fontChars[c - '0'].source);
        }
        return sprites;
    }
}
