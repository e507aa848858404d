/*
 * Replaces a placeholder UI element with an instance of a special offer prefab. Start calls Init,
 * and initFlag lets ShowSpecialOffer run through Init only once. ShowSpecialOffer instantiates the
 * prefab, parents it under this object with the same size, anchors and pivot, then makes the
 * placeholder's own image transparent.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpecialOfferLoader : MonoBehaviour {

	public GameObject specialOfferStoreItemPrefab;
	public GameObject specialOfferItem;
	public Image loaderImageFrame;
	public bool initFlag;

	void Start() {
		Init ();
	}

	public void Init ()
	{
		if (!initFlag) {
			ShowSpecialOffer ();
			initFlag = true;
		}
	}

	[ContextMenu("ShowSpecialOffer")]
	public void ShowSpecialOffer ()
	{
		specialOfferItem = Instantiate (specialOfferStoreItemPrefab);
		RectTransform targetRectTransform = specialOfferItem.GetComponent<RectTransform> ();
		RectTransform sourceRectTransform = gameObject.GetComponent<RectTransform> ();
		CopyRectTransformValues (ref targetRectTransform, ref sourceRectTransform);
		HideLoaderFrame ();
	}

	[ContextMenu("HideLoaderFrame")]
	public void HideLoaderFrame ()
	{
		if (loaderImageFrame == null) {
			loaderImageFrame = gameObject.GetComponent<Image> ();
		}
		if (loaderImageFrame != null) {
			// Only alpha is set to zero, so the image stays enabled and keeps its color.
			loaderImageFrame.color = new Color (loaderImageFrame.color.r, loaderImageFrame.color.g, loaderImageFrame.color.b, 0);
		}
	}

	void CopyRectTransformValues (ref RectTransform targetRectTransform, ref RectTransform sourceRectTransform)
	{
		
		#region 复制  RectTransform 参数

		// Parenting comes first so that the local position, rotation and scale set below are
		// relative to this placeholder.
		targetRectTransform.parent = sourceRectTransform;
		targetRectTransform.SetSizeWithCurrentAnchors (RectTransform.Axis.Horizontal, sourceRectTransform.rect.width);
		targetRectTransform.SetSizeWithCurrentAnchors (RectTransform.Axis.Vertical, sourceRectTransform.rect.height);
		targetRectTransform.anchoredPosition = sourceRectTransform.anchoredPosition;
		targetRectTransform.anchorMax = sourceRectTransform.anchorMax;
		targetRectTransform.anchorMin = sourceRectTransform.anchorMin;
		// The offsets are written after the size and anchors, so they decide the final rect edges.
		targetRectTransform.offsetMax = sourceRectTransform.offsetMax;
		targetRectTransform.offsetMin = sourceRectTransform.offsetMin;
		targetRectTransform.pivot = sourceRectTransform.pivot;
		// Zero local position overrides the anchored position copied above and puts the item's
		// pivot on the placeholder's pivot.
		targetRectTransform.localPosition = Vector3.zero;
		targetRectTransform.localRotation = Quaternion.identity;
		targetRectTransform.localScale = Vector3.one;
		#endregion
	}
}
