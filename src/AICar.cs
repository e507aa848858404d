/*
 * Moves a car along a Curvy spline by picking a target point stepDistance further along the spline
 * and steering the transform toward it each frame. Start places the car at nowTF and picks the
 * first target. AICtrl drives toward that target and calls GetNextTarget once the car is within 3
 * units of it, and at a spline's end GetNextPath switches to a spline chosen by the
 * TrafficPointInfo on the last visible control point. In ghost mode the model and collider are
 * off, AICtrl skips its movement, and GhostMove only advances nowDistance by real time;
 * SetGhost(false) puts the car back on the spline at that distance. Collisions and triggers stop
 * the car and hand it to physics, and ReBack resumes driving once no counted trigger contacts
 * remain and ground is found below.
 */
using System;
using UnityEngine;
using FluffyUnderware.Curvy;

/// <summary>
/// Curvy控制的AI车辆，移动方式
/// Spline-following car that steers toward a point stepDistance ahead. In ghost mode it is
/// hidden and only its distance advances.
/// </summary>
public class AICar : MonoBehaviour
{
    public CurvySpline path;

    public float speed = 3;
    public float steerSpeed = 100;
    public int dir = 1;
    /// <summary>
    /// Also holds the TF of the current target: GetNextTarget forces it to 1 when a step passes the
    /// spline's end, so its next call switches splines.
    /// </summary>
    public float nowTF;//当前到下个点的百分比路线
    public bool isRun = true;

    private Vector3 localTarget = Vector3.zero;

    public Vector3 targetPosition;

    public float stepDistance = 3;//每次移动的距离(由于targetPosition是一个点，所以会突然出现加速减速的问题，需要对他进行平滑处理)
    public Vector3 wheelRoatationSpeed = Vector3.right;
    public Transform[] wheels;

    public float totleDistance;
    /// <summary>
    /// Spline length up to the current target, kept in step with nowTF through TFToDistance and
    /// DistanceToTF.
    /// </summary>
    public float nowDistance;//当前走的距离
    public bool isGhost;//是否启用鬼影模式
    public GameObject carModel;//车辆的模型显示

    /// <summary>
    /// Set on entering ghost mode, so the first GhostMove measures elapsed time from that moment.
    /// </summary>
    private double lastTime;//上次运行的时间戳，只运行鬼影状态

    /// <summary>
    /// Number of overlapping trigger contacts that pass TriggerCondition; ReBack keeps waiting
    /// while it is above zero.
    /// </summary>
    [SerializeField]
    int triggerNumber;

    public bool debug;

    public LayerMask groundLayer;
    public LayerMask Vehicle;
    public Rigidbody aiRigidbody;
    public Collider aiCollider;

    private void Start()
    {
        CheckComponent();

        totleDistance = path.Length;
        nowDistance = path.TFToDistance(nowTF);

        // Moving 0.01 units with Loop clamping also advances nowTF, so the car starts just past
        // nowTF, facing along the spline there.
        transform.position = path.MoveByLengthFast(ref nowTF, ref dir, 0.01f, CurvyClamping.Loop);
        transform.rotation = path.GetOrientationFast(nowTF);
        targetPosition = transform.position;
        GetNextTarget();
    }

    void CheckComponent()
    {
        
        if (aiRigidbody == null)
        {
            aiRigidbody = gameObject.GetComponent<Rigidbody>();
        }

        if (aiCollider == null)
        {
            aiCollider = gameObject.GetComponent<Collider>();
        }
    }

    private void Update()
    {
        if (path == null || !path.IsInitialized)
        {
            return;
        }

        if (isRun)
            AICtrl();
    }

    /// <summary>
    /// AI遥控
    /// </summary>
    private void AICtrl()
    {
        if(!isGhost)
        {
            // In local space z is distance ahead and x is offset sideways.
            localTarget = transform.InverseTransformPoint(targetPosition);
            if (localTarget.z >= 0)
            {
                transform.Translate(0, 0, speed * Time.deltaTime);
                // Atan(x/z) is the bearing to the target; for x=1, z=1 it is about 0.785, so at
                // steerSpeed 100 and 60 fps the yaw changes by about 1.3 per frame.
                transform.Rotate(0, Mathf.Atan(localTarget.x / localTarget.z) * steerSpeed * Time.deltaTime, 0);

            }
            else
            {
                transform.Translate(0, 0, speed * Time.deltaTime);
                // With the target behind, the car keeps driving and turns right at the full
                // steerSpeed until the target is in front again.
                transform.Rotate(0, steerSpeed * Time.deltaTime, 0);
            }

            for (int i = 0; i < wheels.Length; i++)
            {
                // Wheel spin is proportional to speed, scaled by 100.
                wheels[i].Rotate(wheelRoatationSpeed * speed * 100 * Time.deltaTime);

            }
            Vector3 check1 = transform.position;
            Vector3 check2 = targetPosition;
            // Heights are zeroed so the arrival test is purely horizontal.
            check1.y = 0;
            check2.y = 0;
            if (Vector3.Distance(check1, check2) <= 3)
            {
                GetNextTarget();
            }
        }

    }

    /// <summary>
    /// 鬼影移动
    /// </summary>
    public void GhostMove()
    {
        // Real time is used, so Time.timeScale does not affect it; at speed 3, 0.5 s later adds
        // 1.5 units.
        nowDistance += speed * (Time.realtimeSinceStartup - (float)lastTime);
        if (nowDistance > totleDistance)
        {

            // Distance past the spline's end is not carried over: the new spline starts again at
            // TF 0.
            GetNextPath();
        }
        lastTime = Time.realtimeSinceStartup;
    }



    /// <summary>
    /// 当前所在位置
    /// </summary>
    /// <returns></returns>
    public Vector3 NowPosition()
    {
        // Recomputes TF from the stored distance; MoveFast by zero with Clamp returns the point at
        // that TF.
        nowTF = path.DistanceToTF(nowDistance);

        return path.MoveFast(ref nowTF, ref dir, 0, CurvyClamping.Clamp);
    }

    /// <summary>
    /// 设置是否是幽灵状态
    /// </summary>
    /// <param name="isOpen"></param>
    public void SetGhost(bool isOpen)
    {
        if(!isOpen)
        {
            carModel.SetActive(true);
            aiCollider.enabled = true;

            // Re-enters the spline at the distance reached in ghost mode, 0.01 units further on.
            nowTF = path.DistanceToTF(nowDistance);
            transform.position = path.MoveByLengthFast(ref nowTF, ref dir, 0.01f, CurvyClamping.Loop);

            transform.rotation = path.GetOrientationFast(nowTF);
            targetPosition = transform.position;
            // Keeps only the yaw so the car sits level after taking the spline's orientation.
            transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
            CheckComponent();
            aiRigidbody.isKinematic = false;
            // Physics is back on with no leftover velocity before the next target is picked.
            aiRigidbody.velocity = Vector3.zero;

            GetNextTarget();
            isRun = true;
            triggerNumber = 0;
        }
        else//进入幽灵模式
        {
            CheckComponent();
            // Kinematic so physics does not move the hidden car while only its distance advances.
            aiRigidbody.isKinematic = true;
            carModel.SetActive(false);
            aiCollider.enabled = false;
            lastTime = Time.realtimeSinceStartup;
        }

        isGhost = isOpen;
    }




    private void OnDrawGizmos()
    {
        if (!debug)
            return;
        if (!isGhost)
        {
            Gizmos.color = Color.green;
            Gizmos.DrawSphere(NowPosition(), 5);
        }
        else
        {
            Gizmos.color = Color.blue;
            Gizmos.DrawSphere(NowPosition(), 5);
        }
    }

    /// <summary>
    /// 寻找下一个节点
    /// </summary>
    private void GetNextPath()
    {
        // The last visible control point must carry a TrafficPointInfo with at least one entry.
        path = path.LastVisibleControlPoint.GetComponent<TrafficPointInfo>().GetNextPath();
        totleDistance = path.Length;
        nowTF = 0;
        nowDistance = path.TFToDistance(nowTF);
        // MoveBy also advances nowTF by the 0.01 units, so the first target lies just past the new
        // spline's start.
        targetPosition = path.MoveBy(ref nowTF, ref dir, 0.01f, CurvyClamping.Loop);
    }
    /// <summary>
    /// 获取下一个目标点
    /// </summary>
    private void GetNextTarget()
    {
        // A TF of 1 means the target just reached was the spline's end.
        if (nowTF >= 1)
        {
            GetNextPath();
        }
        else
        {
            nowDistance = nowDistance + stepDistance;
            nowTF = path.DistanceToTF(nowDistance);

            if (nowTF >= 1)
            {
                // When the step passes the end, the target is taken at TF 0.99 and nowTF is set to
                // 1, so the next call moves to another spline.
                nowTF = 0.99f;
                targetPosition = path.MoveByLengthFast(ref nowTF, ref dir, 0f, CurvyClamping.Clamp);
                nowTF = 1;
            }
            else
            {
                targetPosition = path.MoveByLengthFast(ref nowTF, ref dir, 0f, CurvyClamping.Clamp);
            }

        }

    }

    private void FixedUpdate()
    {

    }

    private void OnCollisionEnter(Collision collision)
    {
        if (LayerMask.LayerToName(collision.gameObject.transform.root.gameObject.layer) == "Vehicle")
        {
            CheckComponent();
            aiRigidbody.isKinematic = false;
            // The rigidbody takes over with a forward push at driving speed, AICtrl stops, and a
            // restart check runs 4 s later.
            aiRigidbody.velocity = transform.forward * speed;
            isRun = false;
            Invoke("ReBack", 4);
        }
    }
    /// <summary>
    /// 监测后方是否有车辆，且是否可以行走，是则行动，否则继续监测
    /// </summary>
    void ReBack()
    {

        // While counted trigger contacts remain, the check repeats every 4 s.
        if (triggerNumber > 0)
        {
            Invoke("ReBack", 4);
            return;
        }
        //检测可以行走
        if (Physics.Raycast(transform.position + transform.up * 0.1f, -transform.up, 1, groundLayer))
        {
            // Ground within 1 unit below a point 0.1 above the car lets driving resume; the
            // rigidbody stays non-kinematic.
            isRun = true;

        }
        else
        {
            Invoke("ReBack", 4);
        }

    }

    /// <summary>
    /// 分开使用
    /// </summary>
    /// <param name="other"></param>
    private void OnTriggerEnter(Collider other)
    {
        if (TriggerCondition(other))
        {
            CheckComponent();
            aiRigidbody.isKinematic = false;
            // Trigger contacts push the car forward at 2 and are counted, so ReBack waits until
            // all of them have exited.
            aiRigidbody.velocity = transform.forward * 2;
            isRun = false;
            triggerNumber++;
        }

    }

    private static bool TriggerCondition(Collider other)
    {
        // Accepts any non-trigger collider, or a trigger whose name contains "car" and which is on
        // the Vehicle layer.
        return !other.isTrigger || (other.gameObject.name.Contains("car") && other.gameObject.layer == LayerMask.NameToLayer("Vehicle"));
    }

    private void OnTriggerExit(Collider other)
    {
        if (TriggerCondition(other))
        {
            triggerNumber--;
            if (triggerNumber <= 0)
            {
                // The count is clamped at zero, and once it is clear the restart check is
                // scheduled for 4 s later.
                triggerNumber = 0;
                Invoke("ReBack", 4);
            }
        }
    }
}
