/*
 * Editor tools, run from the context menu, for a hand-kept list of traffic points. They move half
 * of the points under another parent, set trigger radii, show or hide points, delete all of them,
 * merge points that nearly overlap, and drop null entries from the list. DestroyImmediate is used
 * so the deletions take effect in edit mode.
 */
using System.Collections.Generic;
using UnityEngine;

public class CopyTrafficPoint : MonoBehaviour {
    public Transform targetOBJ;
    public List<TrafficInfoPoint> allTrafficInfoPoint = new List<TrafficInfoPoint>();
    /// <summary>
    /// 转移一半的点位到targetOBj
    /// </summary>
    [ContextMenu("转移物体")]
    public void TransferObject() {
        // The float bound rounds up: with 5 points the test is i < 2.5, so indices 0, 1 and 2
        // move; with 4 points, indices 0 and 1 move.
        for (int i = 0; i < allTrafficInfoPoint.Count * 0.5f; i++)
        {
            allTrafficInfoPoint[i].transform.SetParent(targetOBJ);
        }
    }
    /// <summary>
    /// 添加碰撞
    /// </summary>
    [ContextMenu("添加碰撞")]
    void AddColl() {
        
        for (int i = 0; i < allTrafficInfoPoint.Count; i++)
        {
            // Every point's triggerbox gets a radius of 2.
            allTrafficInfoPoint[i].triggerbox.radius = 2f;
        }
    }
    [ContextMenu("隐藏路径")]
    void HideAllPath()
    {
        for (int i = 0; i < allTrafficInfoPoint.Count; i++)
        {
            allTrafficInfoPoint[i].gameObject.SetActive(false);
        }
    }
    [ContextMenu("显示路径")]
    void ShowAllPath() {
        for (int i = 0; i < allTrafficInfoPoint.Count; i++)
        {
            allTrafficInfoPoint[i].gameObject.SetActive(true);
        }
    }
   /// <summary>
   /// 清除所有节点
   /// </summary>
    [ContextMenu("清除节点")]
    void ClearNode() {
        // Points are destroyed from the front of the list; the loop stops at the first null entry.
        while (allTrafficInfoPoint.Count > 0 && allTrafficInfoPoint[0] != null)
        {
            if (allTrafficInfoPoint[0].gameObject)
            {
                GameObject for_destroyOBJ = allTrafficInfoPoint[0].gameObject;
                allTrafficInfoPoint.Remove(allTrafficInfoPoint[0]);
                DestroyImmediate(for_destroyOBJ);
            }
        }
        // A null at the front is removed and the method calls itself again, so the list [A, null,
        // B] ends empty: A is destroyed, the null is removed, and the recursive call destroys B.
        if (allTrafficInfoPoint.Count > 0)
        {
            allTrafficInfoPoint.Remove(allTrafficInfoPoint[0]);
            if (allTrafficInfoPoint.Count > 0)
            {
                ClearNode();
            }
        }
    }
    /// <summary>
    /// 合并节点
    /// </summary>
    [ContextMenu("合并节点")]
    void CombineTrafficPoint() {
        List<TrafficInfoPoint> for_destroyList = new List<TrafficInfoPoint>();
        for (int i = 0; i < allTrafficInfoPoint.Count; i++)
        {
            for (int i2 = 0; i2 < allTrafficInfoPoint.Count; i2++)
            {
                if (allTrafficInfoPoint[i] != null && allTrafficInfoPoint[i2] != null && allTrafficInfoPoint[i]!= allTrafficInfoPoint[i2] )
                {
                    // Points closer than 0.8 units are merged: a point without a next point takes
                    // the other point's position and next point, and the other point is destroyed
                    // unless it sits on this object. Destroyed points read as null, so the null
                    // checks skip them for the rest of the pass.
                    if (Vector3.Distance(allTrafficInfoPoint[i].transform.position, allTrafficInfoPoint[i2].transform.position) < 0.8f)
                    {
                        if (allTrafficInfoPoint[i].nextTrafficPoint == null && allTrafficInfoPoint[i2].nextTrafficPoint !=  null)
                        {
                            allTrafficInfoPoint[i].transform.position = allTrafficInfoPoint[i2].transform.position;
                            allTrafficInfoPoint[i].nextTrafficPoint = allTrafficInfoPoint[i2].nextTrafficPoint;
                            for_destroyList.Add(allTrafficInfoPoint[i2]);
                            if (allTrafficInfoPoint[i2].gameObject != gameObject)
                            {
                                DestroyImmediate(allTrafficInfoPoint[i2].gameObject);
                            }
                        }
                    }
                }
            }
        }
        // startCount holds the starting count and the inner check stops at the shrunken length;
        // after a removal the next entry shifts into the slot and is not checked in this pass.
        for (int startCount = allTrafficInfoPoint.Count ,i= 0; i <startCount; i++)
        {
            if (i >= allTrafficInfoPoint.Count)
            {
                break;
            }
            if (allTrafficInfoPoint[i] == null)
            {
                allTrafficInfoPoint.Remove(allTrafficInfoPoint[i]);
            }
        }
        Debug.Log("合并完毕");
    }
    /// <summary>
    /// 移除空节点
    /// </summary>
    [ContextMenu("移除空节点")]
    void RemoveNullNode() {
        // As in CombineTrafficPoint, a null that shifts into a slot just checked stays in the
        // list: [A, null, null, B] becomes [A, null, B].
        for (int startCount = allTrafficInfoPoint.Count, i = 0; i < startCount; i++)
        {
            if (i == allTrafficInfoPoint.Count)
            {
                break;
            }
            if (allTrafficInfoPoint[i] == null)
            {
                allTrafficInfoPoint.Remove(allTrafficInfoPoint[i]);
            }
        }
        Debug.Log("移除w完毕");
    }
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
