/*
 * Shows a current value against a maximum and a target as fill bars, sliding markers, a blended
 * color and a text label, and flashes a warning while the filled fraction lies inside
 * warningFillValue. Init resets the current value to zero and places the target fill and marker;
 * FreshInfo then updates the current value and derives currentPercent, which Update tests every
 * frame to scale the warning image in or out.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImageSlot : MonoBehaviour {

	public string head;
	public string middle ="/";
	public string trail = "t";
	public string strFormat = "f0";
	public bool onlyShowTotal;
	public Text text;
	public float maxSlot;
	public float targetSlot;
	public float currentSlot;
	public Image currentImage;
	public Image targetImage;
	public Image colorChangeImage;
	public Color normalColor;
	public Color warningColor;
	public float currentPercent;
	public Image targetPoleImage;
	public Image currentPoleImage;
	public Vector3 targetPoleStartLocalPosition;
	public Vector3 targetPoleEndLocalPosition;
	public Image warningImage;
	public UITween warningTween;
	public float warningTimeLeft = 2;
	public Vector2 warningFillValue;

	void Start() {
		if (Main.Sington ().GetUserData ().nowlevel != 2) {
			// Sets how long the fraction must sit in the warning range before the tween plays: 2
			// seconds on level 2, 0.2 seconds otherwise.
			warningTimeLeft = 0.2f;
		}
	}

	void Update() {
		if (currentPercent >= warningFillValue.x  && currentPercent <= warningFillValue.y) {
			ToggleWarning (true);
		} else {
			ToggleWarning (false);
		}
	}

	void ToggleWarning(bool warnFlag)
	{
		if (warningImage == null) {
			return;
		}
		if (warnFlag) {
			if (warningImage.rectTransform.localScale != Vector3.one) {
				warningImage.rectTransform.localScale = Vector3.one;

			}
			// warningTimeLeft is never reset, so the warning tween is started at most once for the
			// life of this component, even if the value leaves and re-enters the range.
			if (warningTimeLeft > 0) {
				warningTimeLeft -= Time.deltaTime;
				if (warningTimeLeft <= 0) {
					if (warningTween != null && !warningTween.isTweening) {
						warningTween.Show ();
					}
				}
			}


		} else {
			if (warningImage.rectTransform.localScale != Vector3.zero) {
				warningImage.rectTransform.localScale = Vector3.zero;
			}
		}
	}

	public void Init(float max, float target)
	{
		currentSlot = 0;
		maxSlot = max;
		targetSlot = target;
		FreshInfo (currentSlot);
		targetImage.fillAmount =  targetSlot / maxSlot;
		if (targetPoleImage != null) {
			targetPoleImage.rectTransform.localPosition = Vector3.Lerp (targetPoleStartLocalPosition, targetPoleEndLocalPosition, targetSlot / maxSlot);
		}
	}

	public void FreshInfo (float currentValue)
	{
		currentSlot = currentValue;
		// Clamped to 0..1; with a maximum of 50, a value of 20 gives 0.4 and a value of 70 gives
		// 1.
		currentPercent = Mathf.Clamp01 (currentSlot / maxSlot);
		if (text != null) {
			if (onlyShowTotal) {
				text.text = targetSlot.ToString (strFormat) + trail;
			} else {
				// With head empty, middle "/", trail "t", format "f0", current 20 and target 35,
				// the label reads "20/35t".
				text.text = head + currentSlot.ToString (strFormat) + middle + targetSlot.ToString (strFormat) + trail;
			}
		}
		if (currentImage != null) {
			currentImage.fillAmount = currentPercent;
		}

		if (currentPoleImage != null) {
			// The current marker slides between the same two points as the target marker, so both
			// are on one scale.
			currentPoleImage.rectTransform.localPosition = Vector3.Lerp (targetPoleStartLocalPosition, targetPoleEndLocalPosition, currentPercent);

		}

		if (colorChangeImage != null) {
			colorChangeImage.color = Color.Lerp (normalColor, warningColor, currentPercent);
		}
	}
}
