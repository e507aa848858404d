/*
 * NPC traffic car that follows a chain of TrafficInfoPoint targets. While running it turns toward
 * the target, snaps to the ground and tilts to the surface, drives forward at nowSpeed, and
 * switches target within 6 units, preferring nextTrafficPoint over a random connnetPoint. A
 * forward ray against barrierLayer brakes it. A collision with a rigidbody outside the NpcCar
 * layer stops it in hit state for a random time. Leaving the object named CarMainTrigger destroys
 * it.
 */
using System;
using UnityEngine;

public class NpcCar : MonoBehaviour
{
    public TrafficInfoPoint target;
    public Transform ray;
    public float rayDistance = 0.5f;
    public LayerMask groundLayer;
    public LayerMask barrierLayer;
    public NpcCarState state;
    public float nowSpeed;
    public float speed = 5;
    public float hitSleepTime = 5f;
    public Transform[] wheels;

    private Vector3 point1, point2;

    

    public enum NpcCarState
    {
        run,
        hit,
        pause
    }

    private void Start()
    {
        nowSpeed = speed + UnityEngine.Random.Range(0, 1);
    }

    private void Update()
    {
        if (state == NpcCarState.run)
            Run();
    }

    /// <summary>
    /// 检测是否有障碍
    /// </summary>
    bool DetectBarrier()
    {
        if (Physics.Raycast(ray.position, ray.forward, rayDistance, barrierLayer))
        {
            return true;
        }

        return false;
    }

    private void Pause()
    {
        
    }

    /// <summary>
    /// 进入奔跑状态
    /// </summary>
    private void Run()
    {
        // The rigidbody is put to sleep every frame, leaving movement to the transform code below.
        GetComponent<Rigidbody>().Sleep();

        //转向目标点
        transform.forward = Vector3.Lerp(transform.forward, (target.transform.position - transform.position).normalized, 2 * Time.deltaTime);

        // Casts 20 units down from 3 units above the car to find the ground.
        if (Physics.Raycast(transform.position+transform.up*3, -transform.up , out RaycastHit hit, 20, groundLayer))
        {
            float y = transform.eulerAngles.y;
            Quaternion old = transform.rotation;
            transform.up = hit.normal;
            // Height snaps to the ground at once, while the tilt below is blended.
            transform.position = hit.point;
            // The pose matching the ground normal with the old yaw is worked out, the old rotation
            // restored, and the car rotated 5 times deltaTime of the way toward it.
            transform.Rotate(0, y, 0);
            Quaternion newOne = transform.rotation;
            transform.rotation = old;
            transform.rotation = Quaternion.Lerp(transform.rotation, newOne, 5 * Time.deltaTime);
        }

        transform.Translate(0, 0, nowSpeed * Time.deltaTime);

        //检查是否到达目标点
        if (DetectReachTarget())
        {
            // With neither link set, the target stays the same.
            if(target.nextTrafficPoint!=null)
                target = target.nextTrafficPoint;
            else if(target.connnetPoints.Length>0)
                target = target.connnetPoints[UnityEngine.Random.Range(0, target.connnetPoints.Length)];
        }

        if (DetectBarrier())
        {
            // Brakes at 30 units per second each second, so from speed 5 it stops in about 0.17 s;
            // recovery is ten times slower.
            nowSpeed = Mathf.MoveTowards(nowSpeed, 0, 30 * Time.deltaTime);
        }
        else
        {
            nowSpeed = Mathf.MoveTowards(nowSpeed, speed, 3 * Time.deltaTime);
        }

        for (int i = 0; i < wheels.Length; i++)
        {
            wheels[i].Rotate(nowSpeed * Time.deltaTime * 100,0,0);
        }
    }

    /// <summary>
    /// 进入检查到达目标点
    /// </summary>
    private bool DetectReachTarget()
    {
        point1 = transform.position;
        point2 = target.transform.position;
        point1.y = 0;
        point2.y = 0;

        // Heights are ignored, so only horizontal distance under 6 counts as arrival.
        if (Vector3.Distance(point1, point2)<6)
        {
            return true;
        }

        return false;
    }

    private void Hit()
    {
    }

    private void OnCollisionEnter(Collision collision)
    {
        // Only a running car reacts, and only to bodies with a rigidbody; other NpcCar-layer cars
        // never stop it.
        if(state == NpcCarState.run && collision.rigidbody != null )
        {
            if(LayerMask.LayerToName(collision.gameObject.layer)!= "NpcCar")
            {
                nowSpeed = 0;
                state = NpcCarState.hit;
                // The float overload gives a pause between 2 s and hitSleepTime, 5 s by default.
                Invoke("ChangeToRun", UnityEngine.Random.Range(2f, hitSleepTime));
            }
            
        }
        
    }

    private void OnDrawGizmos()
    {
        if (ray != null)
        {
            Gizmos.color = Color.red;
            Gizmos.DrawLine(ray.position, ray.position+ray.forward* rayDistance);
        }
        

    }

    private void ChangeToRun()
    {
        state = NpcCarState.run;
    }

    private void OnTriggerExit(Collider other)
    {
        // A car leaving the object named CarMainTrigger is destroyed.
        if(other.gameObject.name == "CarMainTrigger")
        {
            Destroy(gameObject);
        }
        
    }
}
