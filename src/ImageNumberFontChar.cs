/*
 * Serializable pairing of a sprite with integer minimum width and height.
 */
using UnityEngine;

[System.Serializable]
public class  ImageNumberFontChar{

	public Sprite source;
	public int minWidth;
	public int minHeight;
}
