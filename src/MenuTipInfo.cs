/*
 * Shows a tip text and plays its appearance through the referenced UITween if one is set, and also
 * through a tween found by name if tweenName is given; Start hides the referenced tween first.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuTipInfo : MonoBehaviour {

	public Text infoTextMesh;
	public UITween infoTween;
	public string tweenName;
	void Start() {
		if (infoTween != null) {
			infoTween.SetHide ();
		}
	}

	public void ShowTip(string text)
	{
		infoTextMesh.text = text;
		if (infoTween != null) {
			infoTween.Show ();
		}
		if (!string.IsNullOrEmpty (tweenName)) {
			UITween.ShowTween (tweenName);
		} 
	}

	public bool IsTweening ()
	{
		if (infoTween != null) {
			return infoTween.isTweening;
		} else {
			return UITween.GetIsTweening (tweenName);
		}
	}
}
