/*
 * Singleton spawner for NPC traffic cars. TrafficInfoPoint triggers call CreatCar when an object
 * named CarMainTrigger enters an unoccupied point, and it spawns a random prefab there while fewer
 * than maxNpc cars are alive. FreashPoint stores a point's position and angles reported by
 * TrafficInfoPoint. A context-menu tool links each out point to an in point lying within 0.8 units
 * of it.
 */
using System.Collections.Generic;
using UnityEngine;

public class EasyTrafficSystem : MonoBehaviour
{
    public GameObject[] cars;
    public float creatPointDistance = 10f;
    public List<NpcCar> npcList;
    public int maxNpc = 10;
    public bool canUse;
    public Vector3 oldCarPosition;
    public Vector3 oldCarAngle;

    public static EasyTrafficSystem single;

    private void Awake()
    {
        // Set in Awake so points can reach it; points call only after their first 3 s of play.
        single = this;
        SetLayerCollion();
    }


    private void Start()
    {
        SetCanUse();
    }

    /// <summary>
    /// 设置汽车创建点不发生物理碰撞
    /// </summary>
    private void SetLayerCollion()
    {
        int selfLayer = LayerMask.NameToLayer("CarCreatTrigger");
        // Layers 8 to 31 are the user layers: the spawn-point layer ignores every named one except
        // itself and NpcCar, while built-in layers 0 to 7 are left alone.
        for (int i = 8; i <= 31; i++)
        {
            string name = LayerMask.LayerToName(i);
            if(name.Length > 0 && name!= "CarCreatTrigger" && name!= "NpcCar")
            {
                Physics.IgnoreLayerCollision(selfLayer, i);

            }
        }
    }

    /// <summary>
    /// 设置使用
    /// </summary>
    private void SetCanUse()
    {
        canUse = true;
    }

    public void ClearCars()
    {
        for (int i = 0; i < npcList.Count; i++)
        {
            if(npcList[i] != null)
            {
                Destroy( npcList[i].gameObject);
            }
        }
        
        // A new list replaces the old one after its cars are destroyed.
        npcList = new List<NpcCar>();
    }

    void SetAllRoadNoActive()
    {

    }

    void ClearPoints()
    {
    }

    /// <summary>
    /// 生成点点
    /// </summary>
    [ContextMenu("CreatPoint")]
    void CreatPoints()
    {
        TrafficInfoPoint[] infos = FindObjectsOfType<TrafficInfoPoint>();

        Debug.Log("sIZE:"+infos.Length);
        List<TrafficInfoPoint> outPoints = new List<TrafficInfoPoint>();
        List<TrafficInfoPoint> inPoints = new List<TrafficInfoPoint>();
        
        for (int i = 0; i < infos.Length; i++)
        {
            if (infos[i].isIn)
                inPoints.Add(infos[i]);
            else
                outPoints.Add(infos[i]);

        }

        for (int i = 0; i < outPoints.Count; i++)
        {
            for (int j = 0; j < inPoints.Count; j++)
            {
                // When several in points lie within 0.8 units, the last one checked is kept.
                if(Vector3.Distance(outPoints[i].transform.position,inPoints[j].transform.position)<0.8f)
                {
                    outPoints[i].transform.position = inPoints[j].transform.position;
                    outPoints[i].nextTrafficPoint = inPoints[j];
                }
            }
        }

    }


    public void FreashPoint(Vector3 targetPosition,Vector3 targetAngle)
    {
        oldCarPosition = targetPosition;
        oldCarAngle = targetAngle;
    }


    /// <summary>
    /// 随机创建车辆
    /// </summary>
    public void CreatCar(TrafficInfoPoint creatPoint)
    {
        if (!canUse)
            return;
        // Range(0, 100) returns 0 to 99, so 89 of the 100 values allow a spawn.
        if (UnityEngine.Random.Range(0, 100) > 10)
        {
            for (int i = 0; i < npcList.Count; i++)
            {
                if (npcList[i] == null)
                {
                    // Destroyed cars compare equal to null and are dropped; i-- keeps the index on
                    // the element that moved down.
                    npcList.RemoveAt(i);
                    i--;
                }
            }

            if(npcList.Count < maxNpc)
            {
                GameObject car = Instantiate(cars[UnityEngine.Random.Range(0, cars.Length)]);
                Vector3 p = creatPoint.transform.position;
                //将创建出的车辆都向上偏移1，防止卡到路面
                p.y += 1f;
                car.transform.position = p;
                car.transform.forward = creatPoint.transform.forward;
                // The car first heads for the point it spawned on and moves on once within 6 units
                // of it.
                car.GetComponent<NpcCar>().target = creatPoint;

                npcList.Add(car.GetComponent<NpcCar>());
            }

        }
    }

    private void Update()
    {
    }
}
