/*
 * Walks a passenger character along a Curvy spline, either to the motorbike (get on) or away from
 * it (get off), and switches its Animator between idle, walk and bike-riding states. BeginGetOn or
 * BeginGetOff reshapes the spline, resets the shared progress fields and starts a delay. After the
 * delay, Update advances a distance along the spline each frame. Near the end it turns the
 * passenger to the target's yaw and calls EndWalkOn or EndWalkOff. The Skip methods end a walk
 * early through a DOTween delayed call, and the skip flags keep Update from ending it a second
 * time. Progress is announced through NotificationCenter posts.
 */
using UnityEngine;
using DG.Tweening;
using FluffyUnderware.Curvy;

public class MotorPassagerAnimator : MonoBehaviour {

    /// <summary>
    /// Gets its animator in Start. Every pose change below sets its IK weight and its Animator's
    /// layer 1 weight together.
    /// </summary>
    public AnimatorIKControl passagerIkAnimator;

    /// <summary>
    /// Used as a Lerp factor per second, so the position closes about movePositionLerpSpeed *
    /// deltaTime of the remaining gap each frame.
    /// </summary>
    public float movePositionLerpSpeed = 10;
    /// <summary>
    /// Degrees per second passed to RotateTowards, not a Lerp factor.
    /// </summary>
    public float moveRotationLerpSpeed = 10;

    /// <summary>
    /// Set by SkipWalkOn. While true, Update's end-of-path check cannot call EndWalkOn a second
    /// time.
    /// </summary>
    public bool skipGettingOn = false;
    public bool isGettingOn = false;

    public bool skipGettingOff = false;
    public bool isGettingOff = false;

    /// <summary>
    /// Outcome flags: isGetOn is set only by EndWalkOn, isGetOff only by EndWalkOff, and each Begin
    /// method clears both.
    /// </summary>
    public bool isGetOn;
    public bool isGetOff;

    /// <summary>
    /// Spline TF matching a distance of moveSpeed along the current path. It is worked out once in
    /// each Begin method.
    /// </summary>
    public float percentMoveSpeed;
    public float moveSpeed = 0.3f;
    public Vector3 targetRotation = Vector3.zero;
    /// <summary>
    /// Current TF (0..1) on the active spline, worked out from pathLength each frame.
    /// </summary>
    public float pathPercent;
    /// <summary>
    /// Distance walked along the active spline, not the spline's total length.
    /// </summary>
    public float pathLength;

    public CurvySpline getOnPath;
    public Transform getOnTargetEndPosition;
    public GameObject getOnParkingArea;

    public CurvySpline getOffPath;
    public Transform getOffTargetEndPosition;
    public GameObject getOffParkingArea;

    /// <summary>
    /// Counts down in Update, and walking starts only once it drops below zero.
    /// </summary>
    public float moveDelayTimeLeft;

    public LayerMask groundLayerMask;

    /// <summary>
    /// Distance before the path end at which the walk counts as finished. The Begin methods turn it
    /// into finishOffsetDistancePercent.
    /// </summary>
    public float finishOffsetDistance = 0.5f;
    public float finishOffsetDistancePercent = 0.1f;

    /// <summary>
    /// Seconds taken by the closing DORotate to the end target's yaw.
    /// </summary>
    public float adjustRotationDuration = 0.5f;

	// Use this for initialization
	void Start () {
        // Must run before SetPassagerIdleStand, whose delayed calls use this animator.
        passagerIkAnimator.animator = gameObject.GetComponent<Animator>();
        isGettingOn = false;
        isGettingOff = false;

        SetPassagerIdleStand();

        // Snaps the starting position onto the ground layer.
        transform.position = GetGroundPosition(transform.position, groundLayerMask);
	}
	
	// Update is called once per frame
	void Update () {
	    // Nothing moves during the delay. Example: delayTime 0.5 at 60 fps takes about 30 frames,
	    // and the first step runs on the frame after the value goes negative.
	    if(moveDelayTimeLeft < 0)
        {
            //경로에 따라 
            if (isGettingOn)
            {
                // Example: moveSpeed 0.3 at deltaTime 0.02 adds 0.006 distance units this frame.
                pathLength += moveSpeed * Time.deltaTime;
                // Converts the walked distance to a TF, so speed stays even however the control
                // points are spaced.
                pathPercent = getOnPath.DistanceToTF(pathLength);

                // The spline point is projected onto the ground before easing, so the passenger
                // follows terrain height and not the spline's own height.
                transform.position = Vector3.Lerp(transform.position, GetGroundPosition(getOnPath.Interpolate(pathPercent), groundLayerMask), movePositionLerpSpeed * Time.deltaTime);

                // Only the path's yaw is copied. X and Z stay at targetRotation's values, so the
                // body never tilts with the spline.
                targetRotation.y = getOnPath.GetOrientationFast(pathPercent).eulerAngles.y;
                transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.Euler(targetRotation), moveRotationLerpSpeed * Time.deltaTime);

                //일정 위치 올시 타이미 캔슬
                if (pathPercent + finishOffsetDistancePercent >= 1 && !skipGettingOn)
                {
                    // Clearing the flag first stops the walk branch on later frames, so the tween
                    // below is started only once.
                    isGettingOn = false;

                    //End Position 만이 아니라 회전을 지정
                    if (getOnTargetEndPosition != null)
                    {
                        // Keeps the current pitch and roll and tweens only the yaw to the end
                        // target's yaw. EndWalkOn runs when the tween completes.
                        transform.DORotate(new Vector3(transform.rotation.eulerAngles.x, getOnTargetEndPosition.rotation.eulerAngles.y, transform.rotation.eulerAngles.z), adjustRotationDuration).SetUpdate(false).OnComplete(EndWalkOn);
                    }
                    else
                    {
                        // With no end transform, the walk ends at once without a closing turn.
                        EndWalkOn();
                    }
                }
            }

            //경로에 따라
            if (isGettingOff)
            {
                // Same steps as the get-on branch, but on getOffPath. Both branches can only run
                // together if the flags are set by hand, since each Begin method clears the other
                // flag.
                pathLength += moveSpeed * Time.deltaTime;
                pathPercent = getOffPath.DistanceToTF(pathLength);

                transform.position = Vector3.Lerp(transform.position, GetGroundPosition(getOffPath.Interpolate(pathPercent), groundLayerMask), movePositionLerpSpeed * Time.deltaTime);

                targetRotation.y = getOffPath.GetOrientationFast(pathPercent).eulerAngles.y;
                transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.Euler(targetRotation), moveRotationLerpSpeed * Time.deltaTime);

                //일정 위치 올시 타이미 캔슬
                if (pathPercent + finishOffsetDistancePercent >= 1 && !skipGettingOff)
                {
                    // Cleared before the tween so EndWalkOff is scheduled only once.
                    isGettingOff = false;

                    //End Position 만이 아니라 회전을 지정
                    if (getOffTargetEndPosition != null)
                    {
                        transform.DORotate(new Vector3(transform.rotation.eulerAngles.x, getOffTargetEndPosition.rotation.eulerAngles.y, transform.rotation.eulerAngles.z), adjustRotationDuration).SetUpdate(false).OnComplete(EndWalkOff);
                    }
                    else
                    {
                        EndWalkOff();
                    }
                }
            }
        }
        else
        {
            // Uses scaled time, so the delay stalls while Time.timeScale is zero.
            moveDelayTimeLeft -= Time.deltaTime;
        }
    }

    //탑승 관련 메서드
    public void BeginGetOn(CurvySpline targetCurvySpline, Transform endTargetTransform, float delayTime = 0.5f)
    {
        // The end transform is only stored here. Null is allowed and makes Update skip the final
        // turn.
        getOnTargetEndPosition = endTargetTransform;
        // Moves the spline's first point to the passenger's current spot, so the walk starts where
        // they stand.
        targetCurvySpline.FirstVisibleControlPoint.Position = transform.position;
        // The rebuild must come before the DistanceToTF calls below, or they would measure the old
        // curve.
        targetCurvySpline.RefreshImmediately(true, true, true);

        getOnPath = targetCurvySpline;
        // TF covered by one second of walking on this spline.
        percentMoveSpeed = getOnPath.DistanceToTF(moveSpeed);
        // Scales linearly from moveSpeed to finishOffsetDistance. Example: moveSpeed 0.3 and a TF
        // of 0.03 give 0.03 * (0.5 / 0.3) = 0.05, so the walk ends at TF 0.95.
        finishOffsetDistancePercent = percentMoveSpeed * (finishOffsetDistance / moveSpeed);

        isGettingOn = true;
        isGettingOff = false;
        isGetOn = false;
        isGetOff = false;
        skipGettingOn = false;

        pathPercent = 0;
        pathLength = 0;

        // Update waits out the same delay as the walk animation below, so movement and the walk
        // clip start together.
        moveDelayTimeLeft = delayTime;


        SetPassagerWalkWithDelay(delayTime, 0.1f);

        NotificationCenter.DefaultCenter.PostNotification(this, "MotorBikeBeginGetOn");
    }

    

    /// <summary>
    /// Runs from the tween in Update or from SkipWalkOn's delayed call.
    /// </summary>
    public void EndWalkOn()
    {
        isGettingOn = false;
        isGettingOff = false;
        isGetOn = true;
        isGetOff = false;

        // Removes the MiniMapPoint component from the get-on parking area. The GameObject itself
        // is kept.
        DestroyMiniMapPoint(getOnParkingArea);

        if (!skipGettingOn)
        {
            // After a normal walk, the riding pose waits 0.5 s and MotorBikeEndGetOn is posted
            // here.
            SetPasagerMotorStand(0.5f, 0.1f);

            NotificationCenter.DefaultCenter.PostNotification(this, "MotorBikeEndGetOn");
        }
        else
        {
            // SkipWalkOn has already posted MotorBikeEndGetOn, so this path only sets the pose,
            // sooner.
            SetPasagerMotorStand(0.1f, 0.1f);
        }
    }

    public void SetToWalkOnTargetPosition()
    {
        Debug.Log("SetToWalkOnTargetPosition " + Time.deltaTime);
        // Kills tweens targeting this transform without completing them, so a pending closing
        // DORotate does not fire its EndWalkOn callback.
        transform.DOKill();
    }

    public void SkipWalkOn()
    {
        // The guard makes repeated skips post and schedule only once.
        if (!skipGettingOn)
        {
            NotificationCenter.DefaultCenter.PostNotification(this, "MotorBikeEndGetOn");
            skipGettingOn = true;
            // The notification is posted at once, but the walk ends 0.45 s later.
            DOVirtual.DelayedCall(0.45f, () => { EndWalkOn(); });
        }
    }

    //하차 관련 메서드
    public void BeginGetOff(CurvySpline targetCurvySpline, Transform endTargetTransform, float delayTime = 0.5f)
    {
        // Unlike BeginGetOn, this method reads endTargetTransform's position below, so it must be
        // non-null here.
        getOffTargetEndPosition = endTargetTransform;

        // Moves the spline's last point onto the end target, so the walk finishes there.
        targetCurvySpline.LastVisibleControlPoint.Position = getOffTargetEndPosition.position;
        targetCurvySpline.RefreshImmediately(true, true, true);

        getOffPath = targetCurvySpline;
        percentMoveSpeed = getOffPath.DistanceToTF(moveSpeed);
        finishOffsetDistancePercent = percentMoveSpeed * (finishOffsetDistance / moveSpeed);

        isGettingOn = false;
        isGettingOff = true;
        isGetOn = false;
        isGetOff = false;
        skipGettingOff = false;

        pathPercent = 0;
        pathLength = 0;

        moveDelayTimeLeft = delayTime;

        SetPassagerWalkWithDelay(delayTime, 0.1f);

        NotificationCenter.DefaultCenter.PostNotification(this, "MotorBikeBeginGetOff");
    }

    

    /// <summary>
    /// Runs from the tween in Update or from SkipWalkOff's delayed call.
    /// </summary>
    public void EndWalkOff()
    {
        Debug.Log("EndWalkOff");
        isGettingOn = false;
        isGettingOff = false;
        isGetOn = false;
        isGetOff = true;

        // The idle pose always starts at once, whether or not the walk was skipped.
        SetPassagerIdleStand(0f, 0.5f);

        if (!skipGettingOff)
        {
            // Skipped walks already removed the marker and posted in SkipWalkOff, so this happens
            // only on a full walk.
            DestroyMiniMapPoint(getOffParkingArea);

            NotificationCenter.DefaultCenter.PostNotification(this, "MotorBikeEndGetOff");
        }
    }

    public void SkipWalkOff()
    {
        if(!skipGettingOff)
        {
            // Marker removal and the notification happen here at once. EndWalkOff follows 0.3 s
            // later.
            DestroyMiniMapPoint(getOffParkingArea);

            NotificationCenter.DefaultCenter.PostNotification(this, "MotorBikeEndGetOff");
            skipGettingOff = true;
            DOVirtual.DelayedCall(0.3f, ()=> { EndWalkOff(); });
        }
    }

    public void SetToWalkOffTargetPosition()
    {
        // Set To Parking Area
        Debug.Log("SetToWalkOffTargetPosition " + Time.deltaTime);
        // Snaps directly to the ground below the end target and takes its yaw. Without one, it
        // uses the spline end (TF 1) and the path's yaw there.
        if(getOffTargetEndPosition!=null)
        {
            transform.position = GetGroundPosition(getOffTargetEndPosition.position, groundLayerMask);
            Debug.Log("Target WalkOff Point Position : " + GetGroundPosition(getOffTargetEndPosition.position, groundLayerMask));
            targetRotation.y = getOffTargetEndPosition.eulerAngles.y;
            transform.rotation =Quaternion.Euler(targetRotation);
        }
        else
        {
            transform.position = GetGroundPosition(getOffPath.Interpolate(1f), groundLayerMask);
            Debug.Log("Target WalkOff Path Position : " + GetGroundPosition(getOffPath.Interpolate(1f), groundLayerMask));
            targetRotation.y = getOffPath.GetOrientationFast(1f).eulerAngles.y;
            transform.rotation = Quaternion.Euler(targetRotation);
        }
    }

    /// <summary>
    /// Destroys only the MiniMapPoint component. A null object or a missing component does nothing.
    /// </summary>
    private void DestroyMiniMapPoint(GameObject targetObject)
    {
        if(targetObject != null)
        {
            MiniMapPoint targetMiniMapPoint = targetObject.GetComponent<MiniMapPoint>();
            if( targetMiniMapPoint!=null)
            {
                Destroy(targetMiniMapPoint);
            }
        }
    }

    [ContextMenu("SetPassagerIdleStand")]
    public void SetPassagerIdleStand()
    {
        SetPassagerIdleStand(0f, 0.1f);
    }

    /// <summary>
    /// crossfadeDuration is not read. States switch through Play, so they change without blending.
    /// </summary>
    public void SetPassagerIdleStand(float delayTime, float crossfadeDuration = 0.5f)
    {
        // IK is released at once, before the delayed state change.
        passagerIkAnimator.SetIkControlWeight(0);

        // Both delayed calls share delayTime, so the state and the layer weight change in the same
        // tick. With a delay of 0 they still run through DOTween and not on this line.
        DOVirtual.DelayedCall(delayTime, () => { passagerIkAnimator.animator.Play("PassagerIdleStand"); });

        DOVirtual.DelayedCall(delayTime, () => { passagerIkAnimator.animator.SetLayerWeight(1, 0); });
    }

    [ContextMenu("SetPasagerMotorStand")]
    public void SetPasagerMotorStand()
    {
        SetPasagerMotorStand(0f, 0.1f);
    }

    public void SetPasagerMotorStand(float delayTime, float crossfadeDuration = 0.5f)
    {
        // IK weight is delayed too here, so the hands are not pinned before the riding state
        // starts.
        DOVirtual.DelayedCall(delayTime, () => { passagerIkAnimator.SetIkControlWeight(1); });

        DOVirtual.DelayedCall(delayTime, () => { passagerIkAnimator.animator.Play("MotorBikeStand"); });

        DOVirtual.DelayedCall(delayTime, () => { passagerIkAnimator.animator.SetLayerWeight(1, 1); });
    }

    [ContextMenu("SetPassagerWalkWithDelay")]
    public void SetPassagerWalkWithDelay()
    {
        SetPassagerWalkWithDelay( 0f, 0.1f);
    }

    public void SetPassagerWalkWithDelay(float delayTime, float crossfadeDuration = 0.5f)
    {
        // IK turns off at once so walking is not held by bike IK during the delay.
        passagerIkAnimator.SetIkControlWeight(0);

        DOVirtual.DelayedCall(delayTime, () => { passagerIkAnimator.animator.Play("PassagerWalk"); });

        DOVirtual.DelayedCall(delayTime, () => { passagerIkAnimator.animator.SetLayerWeight(1, 0); });
    }

    /// <summary>
    /// Casts a line from 10 units above to 10 units below the point. Example: a source at y 2
    /// checks y 12 down to y -8 and returns the first hit on the layer mask.
    /// </summary>
    public Vector3 GetGroundPosition(Vector3 sourcePosition, LayerMask targetLayerMask )
    {
        Vector3 returnPosition = sourcePosition;

        RaycastHit hit;
        if (Physics.Linecast(sourcePosition + Vector3.up * 10, sourcePosition - Vector3.up * 10, out hit, targetLayerMask))
        {
            Debug.DrawLine(sourcePosition + Vector3.up * 10, hit.point);

            // With no hit, the point is returned unchanged.
            returnPosition = hit.point;
        }
        return returnPosition;
    }
}
