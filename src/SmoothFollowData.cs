/*
 * Settings of one follow-camera view, with the enums for its motion mode and update timing. Copy
 * is a shallow MemberwiseClone: vectors, numbers and the LayerMask are structs, so changing the
 * copy leaves the source as it was.
 */
using UnityEngine;

/// <summary>
/// One camera view of SmoothFollow. Vectors are fields, so the follow camera can drift them per axis.
/// </summary>
[System.Serializable]
public class SmoothFollowData
{
    public string name;
    public CameraMotionType motionType;
    public float distance;
    public float distanceDamping;
    public Vector3 positionOffset;
    public Vector3 angleOffset;
    public Vector3 rotationVec3Damping;
    public float singleRotationDamping;
    public bool usePositionDamping;
    public Vector3 positionDamping;
    public bool useJumpRoateEffect;
    public float jumpRotateValue;
    public float jumpMinAngle;
    public float jumpMaxAngle;
    public bool useLineRotate;
    public Vector3 rotateSpeed;
    public bool useLineMove;
    public Vector3 lineMoveSpeed;
    public bool isDetectWall;
    public LayerMask cullLayer;

    public SmoothFollowData Copy()
    {
        return (SmoothFollowData)MemberwiseClone();
    }
}

public enum CameraMotionType
{
    EulerMode,
    AxleSingleLerpMode
}

public enum SmoothFollowUpdateType
{
    Update,
    LateUpdate,
    FixedUpdate
}
