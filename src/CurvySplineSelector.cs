/*
 * Collects splines under root by walking the hierarchy depth first. A child holding a CurvySpline
 * is taken only when its direct parent's name contains parentKeyStr, and the search does not go
 * below it. Children without a spline are searched recursively.
 */
using UnityEngine;
using System.Collections.Generic;
using FluffyUnderware.Curvy;

public class CurvySplineSelector : MonoBehaviour {

    public Transform root;
    public string parentKeyStr;
    public CurvyInterpolation interpolationType;

    public List<CurvySpline> childrenSpline = new List<CurvySpline>();
    public List<CurvySpline> cloneSplineList = new List<CurvySpline>();

	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    [ContextMenu("SearchChildrenSpline")]
    public void SearchChildrenSpline()
    {
        if (root == null)
            return;
        // The list is cleared first so that repeated runs do not add duplicates.
        childrenSpline.Clear();
        SearchChildrenSpline(root, ref childrenSpline);
    }

    public void SearchChildrenSpline(Transform target, ref List<CurvySpline> resultList)
    {
        for (int i = 0; i < target.childCount; i++)
        {
            Transform tmpTransform = target.GetChild(i);
            CurvySpline tmpSpline = tmpTransform.gameObject.GetComponent<CurvySpline>();

            if (tmpSpline != null)
            {
                // The name tested is the parent's, not the spline object's own name.
                if (target.name.Contains(parentKeyStr))
                {
                    resultList.Add(tmpSpline);
                }
            }
            else
            {
                SearchChildrenSpline(tmpTransform, ref resultList);
            }
        }
    }
}
