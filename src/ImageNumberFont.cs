/*
 * Shows a string as a row of sprite images in fixed child slots. GetItems collects the slots and
 * their LayoutElements once. SetText or FillInfo then assigns one sprite per slot from fontData,
 * aligned left or right, hides unused slots and optional leading zeros, and scales the object so
 * the summed slot width fits limitWidth.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class ImageNumberFont : MonoBehaviour
{

	public ImageNumberFontData fontData;
	[SerializeField]
	private string _text;
	public float limitWidth;
	public float CurrentWidth;
	public Vector3 targetScale;
	public GameObject[] elements;
	public LayoutElement[] layoutElements;
	public Image[] elementImages;
	public List<Sprite> elementImageTargetSprites = new List<Sprite> ();
	public bool  trimHead = true;
	public bool  fillinfoFromRight = true;

	[ContextMenu ("FillInfo")]
	public void FillInfo ()
	{

		elementImageTargetSprites = fontData.GetSourceSprite (_text);

		for (int i = 0; i < elementImages.Length; i++) {

			elementImages [i].sprite = null;
			elements [i].SetActive (true);

		}

		if (fillinfoFromRight) {
	
			// Right alignment: with 5 slots and 3 sprites, sprite i goes to slot i+2, filling
			// slots 2 to 4. More sprites than slots make the index go out of range.
			for (int i = elementImageTargetSprites.Count - 1; i >=0; i--) {

				elementImages [i + (elementImages.Length - elementImageTargetSprites.Count)].sprite = elementImageTargetSprites [i];
				elementImages[elementImages.Length - elementImageTargetSprites.Count + i].SetNativeSize ();
				
			}
		} else {

			for(int i=0;i<elementImageTargetSprites.Count;i++) {

				elementImages [i].sprite = elementImageTargetSprites [i];
				elementImages[i].SetNativeSize ();

			}

		}
			

		for (int i = 0; i < elementImages.Length; i++) {

			if (elementImages [i].sprite == null) {

				elements [i].SetActive (false);

			}
		}

		if (trimHead) {
			

			// Character i maps to a slot the same way sprite i does, which assumes one sprite per
			// character. A right-aligned "007" in 5 slots hides slots 2 and 3.
			for (int i = 0; i < _text.Length; i++) {

				// Leading '0's are hidden in the slots that show them, but the last character is always
				// kept, so "0" still shows.
				if (_text [i] == '0' && i != _text.Length - 1) {

					elements [fillinfoFromRight ? i + elementImages.Length - elementImageTargetSprites.Count : i].SetActive (false);

				} else {

					break;
				}

			}


		}

		if (limitWidth > 0) {

			GetWidth ();
			if (CurrentWidth > limitWidth) {
				// The first GetWidth call refreshes CurrentWidth for the test; a limit of 100 and
				// a width of 200 give a scale of 0.5. Only active slots count, so this runs after
				// the hiding steps.
				targetScale = Vector3.one * limitWidth/GetWidth ();
			} else {

				targetScale = Vector3.one;
			}
			transform.localScale = targetScale;

		}
	}


	[ContextMenu ("GetLayoutElement")]
	public void GetLayoutElement ()
	{
		layoutElements = new LayoutElement[elements.Length];
		for (int i = 0; i < elements.Length; i++) {

			layoutElements [i] = elements [i].GetComponent<LayoutElement> ();

		}
	}

	/// <summary>
	/// Needs layoutElements aligned with elements, as GetLayoutElement builds it.
	/// </summary>
	public float GetWidth ()
	{
		CurrentWidth = 0; 
		for (int i = 0; i < elements.Length; i++) {

			if (elements [i].activeSelf) {

				CurrentWidth += layoutElements [i].minWidth;

			}
			 
		}
		return CurrentWidth; 
	}

	[ContextMenu ("GetItems")]
	public void GetItems ()
	{
	
		elements = new GameObject[transform.childCount];
		elementImages = new Image[transform.childCount];

		for (int i = 0; i < elements.Length; i++) {

			elements [i] = transform.GetChild (i).gameObject;
			elements [i].name = "Element" + (i + 1);
			// Each slot's Image sits on its first child, not on the slot itself.
			elementImages [i] = elements [i].transform.GetChild (0).gameObject.GetComponent<Image> ();

		}

		GetLayoutElement ();

	}




	public void SetText (string str)
	{

		_text = str;
		FillInfo ();

	}


	void Start ()
	{
		
	}
	
	void Update ()
	{
		
	}
}
