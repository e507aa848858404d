/*
 * Applies a car's saved look and upgrade stats to its model, and can strip it down into a showroom
 * copy. Awake reads the car index from the object's name, forms the data key, applies the look
 * once, and subscribes to "FreashPartyBusSurface" for later refreshes. FreashPartyBusSurface loads
 * the car record, then sets the body texture, replaces the wheels, and shows one board for each
 * unlocked entry. It also scales lan and copies handling and speed values into the motorcycle
 * controller when one is attached. SetFirstState switches between the first-person camera and the
 * main camera, and hides the rider and passenger meshes while in first person.
 */
using System;
using GameDataEditor;
using ExtensityMethodLibrary;
using UnityEngine;
using DG.Tweening;

public class PartyBus : MonoBehaviour
{
    public Material body;
    public Material wheel;
    public GameObject[] WheelOBJ;
    public GameObject[] borads;
    public GameObject[] boradHolders;
    public Transform lan;
    public string CarName = "car1";
    public int carIndex = 1;
    public GDECarData cardata;
    public RMCSkidmarks skidmarks;
    public float wheelWidth = 0.275f;
    /// <summary>
    /// 此处为第一人称模式的部件
    /// </summary>
    public GameObject FirstViewHideOBJ;
    public GameObject FirstViewHideOBJ2;
    public GameObject FirstViewShowOBJ;
    public Camera FirstCamera;
    public Transform copyAttribute;
    MotorDriverAnimator target;
    float lanHeight;

    /// <summary>
    /// true enables FirstCamera, disables the main camera and hides the skinned meshes of
    /// FirstViewHideOBJ and of any seated passenger; false reverses all of it. target is fetched on
    /// the first call and reused afterwards.
    /// </summary>
    public void SetFirstState(bool bol)
    {
        if (!target)
        {
            target = GetComponent<MotorDriverAnimator>();
        }
        FirstCamera.enabled = bol;
        CarParkGameRule.instanse.mainCamera.GetComponent<Camera>().enabled = !bol;
        SkinnedMeshRenderer[] objs = FirstViewHideOBJ.GetComponentsInChildren<SkinnedMeshRenderer>();
        foreach (SkinnedMeshRenderer s in objs)
        {
            s.enabled = !bol;
        }

        if (target.currentPassager)
        {
            // The field is overwritten with whichever passenger is seated now.
            FirstViewHideOBJ2 = target.currentPassager.gameObject;
            objs = FirstViewHideOBJ2.GetComponentsInChildren<SkinnedMeshRenderer>();
            foreach (SkinnedMeshRenderer s in objs)
            {
                s.enabled = !bol;
            }
        }
    }

    /// <summary>
    /// Editor menu action that uses DestroyImmediate to remove the driving, physics and map
    /// components and the helper children at once. It then copies the position, rotation and camera
    /// targets from copyAttribute.
    /// </summary>
    [ContextMenu("一键转换至展示车辆")]
    public void OneKeyChangeToShowBus()
    {
        DestroyImmediate(GetComponent<RMCRealisticMotorcycleController>());
        DestroyImmediate(GetComponent<RMCPoliceLights>());
        DestroyImmediate(GetComponent<RigidbodyInfoShow>());
        DestroyImmediate(GetComponent<Rigidbody>());
        DestroyImmediate(GetComponent<MiniMapPoint>());
        DestroyImmediate(GetComponent<MotorDriverAnimator>());
        DestroyImmediate(GetComponent<MotorDriverGetOnAnimatorControl>());
        DestroyImmediate(GetComponent<SplineWalker>());
        DestroyImmediate(GetComponent<CarShakeSpark>());
        DestroyImmediate(GetComponent<CarMachineCtrl>());
        DestroyImmediate(transform.FindChild("ParkCube").gameObject);
        DestroyImmediate(transform.FindChild("COM").gameObject);
        DestroyImmediate(transform.FindChild("CameraTarget").gameObject);
        DestroyImmediate(transform.FindChild("MotorWheelDust").gameObject);
        DestroyImmediate(transform.FindChild("AirColliders").gameObject);
        Transform chassis = transform.FindChild("Chassis");
        Transform[] trans = chassis.GetComponentsInChildren<Transform>();
        foreach (Transform tran in trans)
        {
            // The motor05 meshes, WheelTransforms and SteeringMain are moved up beside Chassis so
            // they survive when it is destroyed.
            if (tran.name.Contains("motor05") || tran.name == "WheelTransforms" || tran.name == "SteeringMain")
            {
                tran.parent = chassis.parent;
            }
        }
        DestroyImmediate(chassis.gameObject);
        transform.position = copyAttribute.position;
        transform.rotation = copyAttribute.rotation;
        ShowCarCameraInfo info = gameObject.AddComponent<ShowCarCameraInfo>();
        ShowCarCameraInfo copyInfo = copyAttribute.GetComponent<ShowCarCameraInfo>();
        info.targetPosition = copyInfo.targetPosition;
        info.targetRotation = copyInfo.targetRotation;
    }
    void Awake()
    {
        // For a name like "car3", Substring(3, 1) gives "3", so carIndex is 3 and CarName is
        // "car3". Only one digit is read, and if parsing fails carIndex becomes 0.
        int.TryParse(name.Substring(3, 1), out carIndex);
        CarName = "car" + carIndex;
        FreashPartyBusSurface();
        NotificationCenter.DefaultCenter.AddObserver(this, "FreashPartyBusSurface");
        // When a skidmark system exists in the scene, its mark width is set to this car's
        // wheelWidth, 0.275 by default.
        if (FindObjectOfType(typeof(RMCSkidmarks)))
        {
            skidmarks = FindObjectOfType(typeof(RMCSkidmarks)) as RMCSkidmarks;
            skidmarks.markWidth = wheelWidth;
        }
    }
    public void FreashPartyBusSurface()
    {
        // The whole refresh is skipped when the lookup leaves cardata null.
        Main.Sington().GetGameDate().TryGetCustom(CarName, out cardata);

        if (cardata != null)
        {
            Texture tex = (Texture)Resources.Load("CarTex/" + cardata.nowpaint.resouce);
            body.SetTexture("_MainTex", tex);
            if (WheelOBJ.Length > 0)
            {
                for (int i = 0; i < WheelOBJ.Length; i++)
                {
                    // Slot 0 loads the prefab named by nowwheel.resouce and every other slot loads
                    // its "_back" variant. Each new wheel takes the old one's parent, position and
                    // scale, but not its rotation.
                    string wheelPath = "CarTex/" + cardata.nowwheel.resouce;
                    if (i != 0)
                    {
                        wheelPath += "_back";
                    }
                    GameObject newWheel = Instantiate<GameObject>(Resources.Load<GameObject>(wheelPath));
                    Transform oldWheel = WheelOBJ[i].transform;
                    newWheel.transform.parent = oldWheel.parent;
                    newWheel.transform.position = oldWheel.position;
                    newWheel.transform.localScale = oldWheel.localScale;
                    Destroy(WheelOBJ[i]);
                    // The new wheel goes back into WheelOBJ, so the next refresh replaces this
                    // one.
                    WheelOBJ[i] = newWheel;
                }
            }
            else
            {
                // When no wheel objects are assigned, only the wheel material's texture is
                // swapped.
                tex = (Texture)Resources.Load("CarTex/" + cardata.nowwheel.resouce);
                wheel.SetTexture("_MainTex", tex);
            }
            if (borads.Length > 0)
            {
                // For example, 2 unlocked entries show borads[0] and borads[1] and only holder 1.
                int unlockedCount = 0;
                for (int i = 0; i < cardata.borad_list.Count; i++)
                {
                    if (cardata.borad_list[i].isunlcok)
                    {
                        unlockedCount++;
                    }
                }
                for (int i = 0; i < borads.Length; i++)
                {
                    borads[i].SetActive(i < unlockedCount);
                    boradHolders[i].SetActive(false);
                }
                if (unlockedCount > 0)
                {
                    boradHolders[unlockedCount - 1].SetActive(true);
                }
                if (lan != null)
                {
                    // Scales the height it was built with by unlocked/5, e.g. 3 unlocked gives
                    // 0.6; none flattens it to zero until a board is unlocked.
                    if (lanHeight == 0) lanHeight = lan.localScale.y;
                    lan.localScale = new Vector3(lan.localScale.x, lanHeight * (unlockedCount / 5f), lan.localScale.z);
                }
            }
            RMCRealisticMotorcycleController bike = GetComponent<RMCRealisticMotorcycleController>();
            if (bike != null)
            {
                // Each upgraded stat is its base plus level times step; for example, handl 20,
                // nowLevel 2 and handlAdd 5 give a SteerAngle of 30. maxSpeed is worked out the
                // same way.
                bike.SteerAngle = cardata.handl + cardata.nowLevel * cardata.handlAdd;
                bike.highSpeedSteerAngle = cardata.SteerAngle;
                bike.highSpeedSteerAngleAtSpeed = cardata.highSpeed;
                bike.maxSpeed = cardata.speed + cardata.nowLevel * cardata.speedAdd;
                bike.EngineTorque = cardata.EngineTorque;
                bike.fullStateSpeed = cardata.fullStateSpeed;
            }
        }

    }
}
