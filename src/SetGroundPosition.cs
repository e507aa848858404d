/*
 * Moves an object onto the highest ground hit by a vertical raycast through its position, either
 * on demand or during Awake or Start. The object is then raised by upOffset.
 */
using UnityEngine;

/// <summary>
/// 把腳色或物件設定到地面上
/// 1. 讓物件離開開始位置往上偵測a距離
/// 2. 得到地板的位置
/// </summary>
[DisallowMultipleComponent]
class SetGroundPosition : MonoBehaviour
{
	public LayerMask groundLayer;
	
	public bool	setTOGroundInAwake;
	public bool	setTOGroundStart;
	public int groundDetectOffset = 1;
	public float upOffset = 0.05f;

	public Vector3 groundPosiiton = Vector3.zero;


	void Awake ()
	{
		if (setTOGroundInAwake) {
			SetTOGround ();
		}
	}

	void Start ()
	{
		if (setTOGroundStart) {
			SetTOGround ();
		}
	}
	
	[ContextMenu("SetTOGround")]
	public void SetTOGround ()
	{
		SetToGroundPosiiton (gameObject, upOffset);
	}

	void SetToGroundPosiiton (GameObject targetObject, float targetUpOffset)
	{
		// The object is inactive while probing so its own colliders are not hit. Reactivating it
		// runs its components' enable callbacks again.
		targetObject.SetActive (false);
		
		groundPosiiton = GetGroundPosition (targetObject.transform.position) + targetUpOffset * Vector3.up;
		
		targetObject.transform.position = groundPosiiton;
		
		targetObject.SetActive (true);
	}

	public Vector3 GetGroundPosition (Vector3 sourcePosition)
	{	
		return GetGroundPosition (sourcePosition, groundDetectOffset, groundLayer);
	}
	
	public static Vector3 GetGroundPosition (Vector3 sourcePosition, float detectOffset, int layerMask)
	{
		// This is the fallback when nothing qualifies: the bottom of the probe band. With source y
		// 5 and offset 1, the ray runs from y 6 down to y 4, and hits at 4.5 and 5.2 give 5.2.
		Vector3 result = sourcePosition - Vector3.up * detectOffset;

		foreach (RaycastHit rayCastHit in Physics.RaycastAll (sourcePosition + Vector3.up * detectOffset, -Vector3.up, detectOffset * 2, layerMask)) {
			
			// A trigger counts only if its name contains "Ground".
			if (rayCastHit.collider.isTrigger && !rayCastHit.collider.name.Contains ("Ground"))
				continue;
			
			if (rayCastHit.point.y > result.y)
				result = rayCastHit.point;
		}
		
		return result;
	}
	
}
