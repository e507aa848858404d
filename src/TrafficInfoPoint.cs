/*
 * Waypoint of the traffic graph and a car spawn trigger. Each point moves itself onto the
 * CarCreatTrigger layer and makes sure it has a trigger sphere of radius 1. NpcCar-layer objects
 * inside it are kept in occupyCars, and when an object named CarMainTrigger enters an empty point,
 * EasyTrafficSystem is asked to spawn a car there. An entering ParkCube makes the point report its
 * position and a heading facing the cube's direction. nextTrafficPoint and connnetPoints form the
 * links NpcCar follows; G, H, TotalCost and Parent are not read by this code.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class TrafficInfoPoint : MonoBehaviour
{
    /// <summary>
    /// 从起始点到当前节点的造价
    /// </summary>
    public float G;

    /// <summary>
    /// 从当前节点到结束节点的造价
    /// </summary>
    public float H;

    public float TotalCost;

    /// <summary>
    /// 此点的Parent
    /// </summary>
    public TrafficInfoPoint Parent;

    public TrafficInfoPoint nextTrafficPoint;//下一个路径点
    public TrafficInfoPoint nearTrafficPoint;//最近路径点
    public TrafficInfoPoint[] connnetPoints;

    public int index;
    public SphereCollider triggerbox;

    /// <summary>
    /// Static, so the context menu toggles gizmos for every point at once.
    /// </summary>
    public static bool drawGizmos = false;

    /// <summary>
    /// CreatPoints pairs out points, where this is false, with in points.
    /// </summary>
    public bool isIn = true;

    public bool canCreat = true;

    float coolingTime = 5;
    bool isCooling;

    [ContextMenu("改变显示")]
    void ChangeShowGizmos()
    {
        drawGizmos = !drawGizmos;
    }

    private void Start()
    {
        // Moving onto this layer puts the point under the collision rules EasyTrafficSystem sets
        // up.
        gameObject.layer = LayerMask.NameToLayer("CarCreatTrigger");

        AddColliderBox();
    }
    /// <summary>
    /// 添加碰撞，做创建车辆检测
    /// </summary>
    public void AddColliderBox()
    {
        // A SphereCollider is added only when the object has none; the one it has, or the new
        // one, is made a trigger with radius 1.
        if (GetComponent<SphereCollider>() == null)
            gameObject.AddComponent<SphereCollider>().isTrigger = true;
        triggerbox = GetComponent<SphereCollider>();

        if (triggerbox)
        {
            triggerbox.isTrigger = true;
            triggerbox.radius = 1;
        }
            
    }

    [ContextMenu("设置下个节点的父节点")]
    void SetParnetNode()
    {
    }

    /// <summary>
    /// 添加的下一个节点进去
    /// </summary>
    [ContextMenu("AddNewOne")]
    void AddNextTrafficPoint()
    {
        // Loads a prefab named TrafficInfoPoint from Resources and places it at this point's pose
        // as a sibling.
        GameObject go = Instantiate(Resources.Load("TrafficInfoPoint"), transform.position, transform.rotation) as GameObject;
        go.transform.parent = transform.parent;
        // The new point becomes an out point and this point's next link.
        go.GetComponent<TrafficInfoPoint>().isIn = false;
        isIn = true;
        nextTrafficPoint = go.GetComponent<TrafficInfoPoint>();
        go.name = "TrafficInfoPoint";
    }

    public List<GameObject> occupyCars = new List<GameObject>();
    
    private void OnTriggerExit(Collider other)
    {
        // Only NpcCar-layer objects are tracked, matching OnTriggerEnter.
        if(other.gameObject.layer == LayerMask.NameToLayer("NpcCar") && occupyCars.Contains(other.gameObject))
        {
            occupyCars.Remove(other.gameObject);
        }
    }

    /// <summary>
    /// 清空车辆列表中不存在的
    /// </summary>
    void ClearEmpty()
    {
        for (int i = 0; i < occupyCars.Count; i++)
        {
            if (occupyCars[i] == null)
            {
                // i-- keeps the index on the element that moved down after RemoveAt.
                occupyCars.RemoveAt(i);
                i--;
            }
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        // Triggers are ignored during the first 3 s since the game started, which covers overlaps
        // already present at load.
        if(Time.time<3)
        {
            return;
        }
        
        if (other.gameObject.layer == LayerMask.NameToLayer("NpcCar") && !occupyCars.Contains(other.gameObject))
        {
            occupyCars.Add(other.gameObject);
        }
        if (other.gameObject.name == "CarMainTrigger")
        {
            // Destroyed cars are purged first, so they do not block a spawn.
            ClearEmpty();
            if(occupyCars.Count == 0)
            {
                EasyTrafficSystem.single.CreatCar(this);
            }
            


        }
        if (other.gameObject.name == "ParkCube")
        {
            // A positive local z means the cube faces along this point; otherwise the angles are
            // reported turned by 180, so a point at yaw 90 reports 270, and the point is turned
            // back.
            if (transform.InverseTransformDirection(other.transform.forward).z > 0)
            {
                EasyTrafficSystem.single.FreashPoint(transform.position, transform.eulerAngles);
            }
            else
            {
                transform.Rotate(0, 180, 0);
                EasyTrafficSystem.single.FreashPoint(transform.position, transform.eulerAngles);
                transform.Rotate(0, 180, 0);
            }
        }
    }


    private void OnDrawGizmos()
    {
        if (drawGizmos)
        {
            if (isIn)
            {
                Gizmos.color = Color.yellow;
                Gizmos.DrawSphere(transform.position, 0.5f);
            }

            if (!isIn)
            {
                Gizmos.color = Color.red;
                Gizmos.DrawSphere(transform.position, 0.5f);
            }
            if (nextTrafficPoint != null)
            {
                Gizmos.color = Color.blue;
                Gizmos.DrawLine(transform.position, nextTrafficPoint.transform.position);
            }

            if (connnetPoints.Length > 0)
            {
                for (int i = 0; i < connnetPoints.Length; i++)
                {
                    Gizmos.color =  Color.yellow;
                    Gizmos.DrawLine(transform.position, connnetPoints[i].transform.position);
                }

            }

        }
        
    }
}
