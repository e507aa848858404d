/*
 * Drives Animator inverse kinematics from a list of IKConfigure entries, each pinning one avatar
 * goal to a target transform's position and rotation with one weight. On each IK pass Unity calls
 * OnAnimatorIK, which applies every entry through the public overload; inactive or target-less
 * entries get zero weights. Helper target meshes are hidden on Start and can be toggled from the
 * context menu. The weight setters only change stored values, which take effect on the next IK
 * pass.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class IKConfigure
{
    public bool ikActive = false;
    public AvatarIKGoal targetIk;
    public Transform targetTransform;
    public float weight = 1f;
}
[RequireComponent(typeof(Animator))]
public class AnimatorIKControl : MonoBehaviour {

    public Animator animator;
    public List<IKConfigure> iKConfigures = new List<IKConfigure>();


    void Start()
    {
        // The helper targets stay unrendered while playing unless EnableRender is called.
        DisableRender();
    }


    /// <summary>
    /// 关闭辅助目标物体的渲染
    /// </summary>
    [ContextMenu("DisableRender")]
    public void DisableRender()
    {
        ToggleTargetTransformRender(false);
    }

    /// <summary>
    /// 开启辅助目标物体的渲染
    /// </summary>
    [ContextMenu("EnableRender")]
    public void EnableRender()
    {
        ToggleTargetTransformRender(true);
    }

    private void ToggleTargetTransformRender(bool flag)
    {
        for (int i = 0; i < iKConfigures.Count; i++)
        {
            // Entries without a targetTransform are skipped, as in the IK pass.
            if (iKConfigures[i].targetTransform == null)
                continue;
            MeshRenderer r = iKConfigures[i].targetTransform.GetComponent<MeshRenderer>();
            if(r!=null)
            {
                r.enabled = flag;
            }
        }
    }

    void OnAnimatorIK()
    {
        // The animator field is not filled in automatically; left unassigned, no IK weights are
        // set.
        if (animator != null)
        {
            for (int i = 0; i < iKConfigures.Count; i++)
            {
                OnAnimatorIK(iKConfigures[i]);
            }
            
        }
    }

    /// <summary>
    /// 设置IK控制
    /// </summary>
    /// <param name="configure"></param>
    public void OnAnimatorIK(IKConfigure configure)
    {
        if (configure.ikActive && configure.targetTransform!=null)
        {
            animator.SetIKPositionWeight(configure.targetIk, configure.weight);
            animator.SetIKRotationWeight(configure.targetIk, configure.weight);

            animator.SetIKPosition(configure.targetIk, configure.targetTransform.position);
            animator.SetIKRotation(configure.targetIk, configure.targetTransform.rotation);

        }
        else
        {
            // Zero weights let the animated pose drive this goal.
            animator.SetIKPositionWeight(configure.targetIk, 0);
            animator.SetIKRotationWeight(configure.targetIk, 0);
        }
    }

    /// <summary>
    /// 设置所有的Ik权重
    /// </summary>
    /// <param name="weight"></param>
    public void SetIkControlWeight(float weight)
    {
        for (int i = 0; i < iKConfigures.Count; i++)
        {
            iKConfigures[i].weight = weight;
        }
    }
    /// <summary>
    /// 设置指定的Ik权重
    /// </summary>
    public void SetTargetIkControlWeight(AvatarIKGoal targetIk,float weight)
    {
        for (int i = 0; i < iKConfigures.Count; i++)
        {
            // Every entry with the matching goal is changed, so duplicates all get the new weight.
            if (iKConfigures[i].targetIk == targetIk)
                iKConfigures[i].weight = weight;
        }
    }
}
