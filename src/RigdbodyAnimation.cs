/*
 * Makes a prop react to vehicle hits and then put itself back. It rests still at start and records
 * its pose. When a Vehicle-layer body hits it, it wakes, can take the vehicle's velocity, plays a
 * hit sound if the player's car is within 10 units, and 30 seconds later snaps back to the
 * recorded pose. Ground impacts play one of three plastic sounds, but only after the first 5
 * seconds.
 */
using UnityEngine;

/// <summary>
/// 刚体动画，依赖于刚体组件
/// </summary>
[RequireComponent(typeof(Rigidbody))]
public class RigdbodyAnimation : MonoBehaviour {



    [Header("碰撞发出的声音")] public string hitSounds =  "Smash_WoodBreak05";

    /// <summary>
    /// When set, rotation stays frozen until a vehicle hits, and the hit copies the vehicle's
    /// velocity.
    /// </summary>
    public bool isHit = false;


    private string[] randomHitSound = { "Explo_Small_Plastic1", "Explo_Small_Plastic2", "Explo_Small_Plastic3" };
    /// <summary>
    /// 刚体组件
    /// </summary>
    Rigidbody rigi;


    bool isWaitReset;

    [Header("等待重置时间")] float ResetTime = 30;

    Vector3 initPosition;

    Vector3 initRotation;



    bool isSound;
    // Use this for initialization
    void Awake()
    {
        rigi = GetComponent<Rigidbody>();

        //让物体处于静止状态
        rigi.isKinematic = true;

    }


    void Start()
    {

       
            //让物体自由活动
            rigi.isKinematic = false;
        if (isHit)
        {
            rigi.freezeRotation = true;

        }


        // Putting the body to sleep with zero velocity keeps it from drifting before the first
        // hit.
        rigi.Sleep();

        //让物体初始速度为0
        rigi.velocity = Vector3.zero;



        //记录其实位置
        RecordInitPos();

        isSound = false;

        // Ground sounds from the prop settling in its first 5 seconds stay silent.
        Invoke("OpenSound", 5);
    }

    void OpenSound()
    {
        isSound = true;
    }


    void RecordInitPos()
    {
        initPosition = transform.position;
        initRotation = transform.eulerAngles;
    }






    void OnCollisionEnter(Collision coll)
    {
        //判断是否为车

        if (coll.gameObject.layer == LayerMask.NameToLayer("Vehicle"))
        {          
            // While a reset is pending, further vehicle hits are ignored, so the 30-second timer
            // is not restarted.
            if (!isWaitReset)
            {       
                
                if (isHit)
                {
                        //激活物理组件
                        rigi.isKinematic = false;
                        //自由运动
                        rigi.freezeRotation = false;

                        //碰撞之后获取对方的速度作为自己的速度
                        rigi.velocity = coll.gameObject.GetComponent<Rigidbody>().velocity;
                }

                //喚醒
                rigi.WakeUp();


                if (CheckPlayDistance())
                {
                    MasterAudio.PlaySound3DAndForget(hitSounds);
                }
                //碰撞后进入等待重置
                StartReset();
            }
        }

        if (coll.gameObject.layer == LayerMask.NameToLayer("Ground"))
        {
            if (isSound)
            {

                if (CheckPlayDistance())
                {
                    MasterAudio.PlaySound3DAndForget(randomHitSound[Random.Range(0, randomHitSound.Length)]);
                }
            }
        }


    }

    bool CheckPlayDistance()
    {

        if ( CarParkGameRule.instanse && CarParkGameRule.instanse.userCar)
        {
            // Returns false when there is no game rule or player car, so no sound plays then.
            return Vector3.Distance (transform.position, CarParkGameRule.instanse.userCar.transform.position) < 10;
        }

        return false;
    }

    //开始等待重置
    void StartReset()
    {
        isWaitReset = true;

        Invoke("Reset", ResetTime);
    }

    void Reset()
    {
        // Unity also calls a method named Reset in the editor when the component is reset;
        // isWaitReset is false at that point, so that call changes nothing.
        if (isWaitReset)
        {
            rigi.velocity = Vector3.zero;

            transform.position = initPosition;

            transform.eulerAngles = initRotation;

            if (isHit)
            {
                rigi.freezeRotation = true;

            }

            rigi.Sleep();


            //结束重置
            isWaitReset = false;
        }
    }
}
