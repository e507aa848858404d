/*
 * Drives a follow-camera rig: this transform tracks a target while a child named "AnchorPoint"
 * holds the camera at a damped offset. Named presets live in cameraList; switching copies one into
 * nowFollowData, which UpdateCamera may drift each frame without touching the stored preset.
 * UpdateCamera runs from Update, LateUpdate or FixedUpdate per updateType, while Update alone
 * measures targetSpeed for the jump tilt. Target and preset changes send "CameraDataFreash" to
 * sibling components.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
//曲线摄像机
public class SmoothFollow : MonoBehaviour
{

	public SmoothFollowUpdateType updateType = SmoothFollowUpdateType.Update; //更新方式

	public Transform target;


	public SmoothFollowData nowFollowData; //摄像机当前数据包

	public List<SmoothFollowData> cameraList =new  List<SmoothFollowData>();


	/// <summary>
	/// These carry the smoothed rotation and anchor offset across frames; a hard cut reseeds them
	/// from the snapped transform.
	/// </summary>
	private Vector3 wantAngle; //过度角度
	private Vector3 wantPosition; //过度距离

	//角度偏移值 使用于角度跳跃效果
	private float jumpangleOffset;

	/// <summary>
	/// Looked up lazily; on a frame where it is still missing, UpdateCamera only fetches it and
	/// skips placing the anchor.
	/// </summary>
	private Transform AnchorPoint;

	/// <summary>
	/// Set only while isDetectWall is on: the wall hit point in this transform's local space minus
	/// positionOffset, or zero when the line is clear.
	/// </summary>
	public Vector3 crossWallOffset=Vector3.zero;

	void Awake ()
	{
		FreashMessege ();
	}

	void Start ()
	{
		TimeManager.scale = 1;

	}
	/// <summary>
	/// Linear search by name; the first match wins, and null means no preset has that name.
	/// </summary>
	public SmoothFollowData ReturnCamera (string getCameraName)
	{
		for (int i = 0; i < cameraList.Count; i++) {
			if (cameraList [i].name == getCameraName) {
				return cameraList [i];
			}	
		}	
		return null;
	}

	/// <summary>
	/// 切换目标
	/// </summary>
	/// <param name="newTarget">New target.</param>
	public void ChangeTarget (Transform newTarget)
	{
		target = newTarget;
		FreashMessege ();
	}

	void FreashMessege ()
	{
		gameObject.SendMessage ("CameraDataFreash", SendMessageOptions.DontRequireReceiver);

	}

	public void FreashCameraData (string getCameraName, SmoothFollowData newData)
	{
		// Replaces every entry with the name by newData itself, not a copy, and leaves
		// nowFollowData as it is.
		for (int i = 0; i < cameraList.Count; i++) {
			if (cameraList [i].name == getCameraName) {
				cameraList [i] = newData;
			}	
		}
	}
	public void ChangeCameraByNameWithFade (string getCameraName, float ftime = 0.5f, float keeptime = 0)
	{
		// The preset is held in fadeTargetData until FadeChange applies it as a hard cut; an
		// unknown name leaves it null and the cut does nothing.
		fadeTargetData = ReturnCamera (getCameraName);
		FadeEffect.DoFade (ftime,gameObject,"FadeChange",keeptime);
	}


	/// <summary>
	/// Stores a copy so later edits to cdata do not reach the list. If the active view has this
	/// name, it takes its own copy of the new entry, so per-frame drift leaves the stored view as
	/// it is.
	/// </summary>
	public  void OverrideCamera(SmoothFollowData cdata){
		for (int i = 0; i < cameraList.Count; i++) {
			if (cameraList [i].name == cdata.name) {
				cameraList [i] =cdata.Copy();
				if (nowFollowData.name == cameraList [i].name) {
					nowFollowData = cameraList [i].Copy();
				}
				return;
			}	
		}
	}
	SmoothFollowData fadeTargetData;
	/// <summary>
	/// 黑场转场
	/// </summary>
	void FadeChange(){
		GetCameraValue (fadeTargetData, false);
	}

	/// <summary>
	/// 切换摄像机
	/// </summary>
	/// <param name="getCameraName">Get camera name.</param>
	/// <param name="smooth">If set to <c>true</c> smooth.</param>
	public void ChangeCameraByName (string getCameraName, bool smooth = true)
	{
		SmoothFollowData getCameraData = ReturnCamera (getCameraName);

		if (getCameraData == null) {
			// An unknown name only logs; GetCameraValue then ignores the null and the current view
			// stays.
			Debug.LogError ("没有这个名字的摄像头->"+getCameraName);
		}
		GetCameraValue (getCameraData, smooth);
	}

	/// <summary>
	/// 取得摄像头信息
	/// </summary>
	/// <param name="data">Data.</param>
	/// <param name="smooth">If set to <c>true</c> smooth.</param>
	void GetCameraValue (SmoothFollowData data, bool smooth = true)
	{
		if (data!=null) {
			nowFollowData = data.Copy ();
			FreashMessege ();
			if (smooth == false) {
				// A hard cut runs three untimed passes that put the rig on the target at the exact
				// offsets, then seeds wantAngle and wantPosition from that result so smoothing
				// starts there rather than easing back from the old view.
				UpdateCamera (true);
				UpdateCamera (true);
				UpdateCamera (true);
				wantAngle = transform.eulerAngles;
				wantPosition = transform.FindChild ("AnchorPoint").transform.localPosition;
			}
			// A pending nextTarget replaces target only when a preset is applied, and is then
			// cleared.
			if (nextTarget != null) {
				target = nextTarget;
				nextTarget = null;
			}	

		}
	}



	Transform nextTarget;


	bool isShaking;
	/// <summary>
	/// 摇晃摄像机
	/// </summary>
	/// <param name="duration">Duration.</param>
	/// <param name="strength">Strength.</param>
	/// <param name="vibrato">Vibrato.</param>
	/// <param name="randmness">Randomness.</param>
	/// <param name="snapping">If set to <c>true</c> snapping.</param>
	public void ShakeCamera (float duration, float strength = 1, int vibrato = 10, float randmness = 90, bool snapping = false)
	{
		// Calls during a shake are ignored; ShakeOver clears the flag and returns the camera to
		// the anchor's origin.
		if (!isShaking) {
			if (!AnchorPoint) {
				AnchorPoint=transform.FindChild ("AnchorPoint").transform;
			}
			AnchorPoint.GetComponentInChildren<Camera> ().transform.DOShakePosition (duration, strength, vibrato, randmness, snapping).OnComplete (ShakeOver);
			isShaking = true;
		}
	}
	void ShakeOver ()
	{
		
		AnchorPoint.GetComponentInChildren<Camera> ().transform.localPosition = Vector3.zero;
		isShaking = false;
	}

	/// <summary>
	/// 更新摄像机.
	/// </summary>
	/// <param name="ignoreTimedeltaTime">If set to <c>true</c> ignore timedelta time.</param>
	public void UpdateCamera (bool ignoreTimedeltaTime = false)
	{
		/// 跟随摄像机
		if (target) {


				/// 直接动作


			if (nowFollowData.motionType == CameraMotionType.EulerMode) {

				// Per axis, nonzero damping follows the target angle plus angleOffset, while zero
				// damping eases toward angleOffset alone with t = 3 * deltaTime, e.g. 5% of the
				// gap per frame at 60 fps.
				if (nowFollowData.rotationVec3Damping.x != 0) {
					wantAngle.x = Mathf.LerpAngle (wantAngle.x, target.eulerAngles.x + nowFollowData.angleOffset.x, nowFollowData.rotationVec3Damping.x * Time.deltaTime);
				} else {
					wantAngle.x = Mathf.LerpAngle (wantAngle.x, nowFollowData.angleOffset.x, 3 * Time.deltaTime);
				}
				if (nowFollowData.rotationVec3Damping.y != 0) {
					wantAngle.y = Mathf.LerpAngle (wantAngle.y, target.eulerAngles.y + nowFollowData.angleOffset.y, nowFollowData.rotationVec3Damping.y * Time.deltaTime);				
				} else {
					wantAngle.y = Mathf.LerpAngle (wantAngle.y, nowFollowData.angleOffset.y, 3 * Time.deltaTime);				
				}
				if (nowFollowData.rotationVec3Damping.z != 0) {
					wantAngle.z = Mathf.LerpAngle (wantAngle.z, target.eulerAngles.z + nowFollowData.angleOffset.z, nowFollowData.rotationVec3Damping.z * Time.deltaTime);				

				} else {
					wantAngle.z = Mathf.LerpAngle (wantAngle.z, nowFollowData.angleOffset.z, 3 * Time.deltaTime);				
				}
			}	
			///角度跳跃效果
			if (nowFollowData.useJumpRoateEffect) {
				// The tilt scales vertical target speed by jumpRotateValue and clamps it; e.g.
				// value 2, speed 10 and max 15 aim at 15 degrees. When off it decays toward 0.
				jumpangleOffset = Mathf.Lerp (jumpangleOffset, Mathf.Clamp (nowFollowData.jumpRotateValue * targetSpeed.y, nowFollowData.jumpMinAngle, nowFollowData.jumpMaxAngle), 5 * Time.deltaTime);					
			} else {
				jumpangleOffset = Mathf.Lerp (jumpangleOffset, 0, 5 * Time.deltaTime);					
			}
			/// 单轴平滑
			if (nowFollowData.motionType == CameraMotionType.AxleSingleLerpMode) {

				// Blends the whole rotation as quaternions toward target rotation times
				// angleOffset, with one damping for all axes.
				wantAngle = Quaternion.Lerp (Quaternion.Euler (wantAngle), Quaternion.Euler(target.eulerAngles )* Quaternion.Euler (nowFollowData.angleOffset), nowFollowData.singleRotationDamping * Time.deltaTime).eulerAngles ;

			}
			// Aims distance units back along local -z plus positionOffset; e.g. distance 5 and
			// offset (0,2,0) give (0,2,-5).
			wantPosition = Vector3.Lerp (wantPosition, new Vector3 (0, 0, -nowFollowData.distance) + nowFollowData.positionOffset, nowFollowData.distanceDamping * Time.deltaTime);
			if (AnchorPoint) {
				if (ignoreTimedeltaTime) {
					AnchorPoint.localPosition = new Vector3 (0, 0, -nowFollowData.distance) + nowFollowData.positionOffset;
				} else {
					AnchorPoint.localPosition = wantPosition;
				}
			} else {
				AnchorPoint=transform.FindChild ("AnchorPoint").transform;
			}
				
			/// 旋转摄像机
			if (nowFollowData.useLineRotate && !ignoreTimedeltaTime) {
				nowFollowData.angleOffset.x += nowFollowData.rotateSpeed.x * Time.deltaTime;
				nowFollowData.angleOffset.y += nowFollowData.rotateSpeed.y * Time.deltaTime;
				nowFollowData.angleOffset.z += nowFollowData.rotateSpeed.z * Time.deltaTime;
			}
				
			/// 移动摄像机
			if (nowFollowData.useLineMove && !ignoreTimedeltaTime) {
				nowFollowData.positionOffset.x += nowFollowData.lineMoveSpeed.x * Time.deltaTime;
				nowFollowData.positionOffset.y += nowFollowData.lineMoveSpeed.y * Time.deltaTime;
				nowFollowData.positionOffset.z += nowFollowData.lineMoveSpeed.z * Time.deltaTime;
			}
				
				

				
		
			if (ignoreTimedeltaTime) {
				transform.rotation = Quaternion.Euler (target.eulerAngles + nowFollowData.angleOffset);
				transform.position = target.position;
			} else {
				// Timed frames use the smoothed angle with the jump tilt added on x.
				transform.rotation = Quaternion.Euler (wantAngle+new Vector3(jumpangleOffset,0,0));
				FixPosition (target.position);
			}
		
			if (nowFollowData.isDetectWall) {					
				RaycastHit hit;
				if (Physics.Linecast (target.position, transform.position + nowFollowData.positionOffset, out hit, nowFollowData.cullLayer)) {

					crossWallOffset = transform.InverseTransformPoint (hit.point) - nowFollowData.positionOffset;
				} else {
					crossWallOffset =Vector3.zero;
				}
			}

		}
	}

	private bool fixPosition = true;




	void FixPosition (Vector3 position)
	{
		if (nowFollowData.usePositionDamping) {
			
				



			// Each axis of this transform's offset in target space eases toward 0, and zero
			// damping snaps it; e.g. damping (0,2,2) locks x to the target while y and z lag.
			Vector3 temp = target.InverseTransformPoint (transform.position);

			if (nowFollowData.positionDamping.x == 0) {
				temp.x = 0;
			} else {
				temp.x = Mathf.Lerp (temp.x, 0, nowFollowData.positionDamping.x * Time.deltaTime);			
			}

			if (nowFollowData.positionDamping.y == 0) {
				temp.y = 0;
			} else {
				temp.y = Mathf.Lerp (temp.y, 0, nowFollowData.positionDamping.y * Time.deltaTime);			
			}

			if (nowFollowData.positionDamping.z == 0) {
				temp.z = 0;
			} else {
				temp.z = Mathf.Lerp (temp.z, 0, nowFollowData.positionDamping.z * Time.deltaTime);			
			}



			transform.position = target.TransformPoint (temp);

		} else {

			transform.position = position;

		}
	}

	// The target's speed is the change in its position since the last Update divided by the frame
	// time.
	public Vector3 targetSpeed = Vector3.zero;
	Vector3 lastTargetPosition = Vector3.zero;
	void LateUpdate () 
	{
		if (updateType == SmoothFollowUpdateType.LateUpdate) {
			UpdateCamera (false);

		}
	}
	void Update () 
	{
		if (updateType == SmoothFollowUpdateType.Update) {
			UpdateCamera (false);
		}


		// With a zero frame time, as at time scale 0, the last speed is kept instead of dividing
		// by zero.
		if (Time.deltaTime != 0 && target) {
			targetSpeed =( target.position- lastTargetPosition) / Time.deltaTime;
		}
		if (target) {
			lastTargetPosition = target.position;
		}
	}
	void FixedUpdate ()
	{

		if (updateType == SmoothFollowUpdateType.FixedUpdate) {
			UpdateCamera (false);
		}
	}


}
