// Replacement for BoneCracker Games' Realistic Motorcycle Controller (RMC) and RCC's audio helper: a small vehicle driven by the CrossPlatformInput axes.
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class RMCRealisticMotorcycleController : MonoBehaviour
{
    public WheelCollider RearWheelCollider;
    public float EngineTorque = 1500;
    public float maxSpeed = 120;
    public float fullStateSpeed = 60;
    public float SteerAngle = 40;
    public float highSpeedSteerAngle = 10;
    public float highSpeedSteerAngleAtSpeed = 100;
    const float BrakeDeceleration = 10, CoastDeceleration = 2, WheelBase = 2.5f;

    float speed;
    float motorInput;
    Rigidbody rigid;

    public float Speed
    {
        get { return Mathf.Abs(speed) * 3.6f; }
    }

    public bool IsRevering
    {
        get { return speed < -0.01f; }
    }

    public float GetMotorInput
    {
        get { return motorInput; }
    }

    public Rigidbody GetRigid
    {
        get { return rigid ? rigid : (rigid = GetComponent<Rigidbody>()); }
    }

    /// <summary>
    /// Moves by a simple speed and yaw model and ignores RearWheelCollider, where RMC drives its
    /// wheel colliders with torque and steering.
    /// </summary>
    void FixedUpdate()
    {
        float dt = Time.fixedDeltaTime;
        motorInput = Mathf.Clamp(CrossPlatformInputManager.GetAxis("Vertical"), -1, 1);
        float steerInput = Mathf.Clamp(CrossPlatformInputManager.GetAxis("Horizontal"), -1, 1);
        bool byPhysics = GetRigid != null && !GetRigid.isKinematic;
        if (byPhysics)
            speed = Vector3.Dot(GetRigid.velocity, transform.forward);

        float kmh = Speed;
        float torqueShare = kmh <= fullStateSpeed ? 1 : Mathf.Clamp01((maxSpeed - kmh) / Mathf.Max(maxSpeed - fullStateSpeed, 0.01f));
        float acceleration = EngineTorque / 100 / 3.6f * torqueShare;
        if (motorInput > 0)
        {
            speed = speed < 0 ? Mathf.MoveTowards(speed, 0, BrakeDeceleration * motorInput * dt) : Mathf.Min(speed + acceleration * motorInput * dt, maxSpeed / 3.6f);
        }
        else if (motorInput < 0)
        {
            speed = speed > 0.01f ? Mathf.MoveTowards(speed, 0, BrakeDeceleration * -motorInput * dt) : Mathf.Max(speed + acceleration * motorInput * dt, -maxSpeed / 3.6f * 0.3f);
        }
        else
        {
            speed = Mathf.MoveTowards(speed, 0, CoastDeceleration * dt);
        }

        float steer = steerInput * Mathf.Lerp(SteerAngle, highSpeedSteerAngle, Speed / Mathf.Max(highSpeedSteerAngleAtSpeed, 0.01f));
        transform.Rotate(0, speed * (float)System.Math.Tan(steer * Mathf.Deg2Rad) / WheelBase * Mathf.Rad2Deg * dt, 0);

        Vector3 velocity = transform.forward * speed;
        if (byPhysics)
            GetRigid.velocity = velocity;
        else
            transform.position += velocity * dt;
    }
}

public class RMCSkidmarks : MonoBehaviour
{
    public float markWidth = 0.5f;
}

public class RMCPoliceLights : MonoBehaviour
{
}

public class RCCCreateAudioSource
{
    /// <summary>
    /// minDistance, maxDistance and destroyAfterFinished are ignored here; RCC's helper applies the
    /// distances to the source.
    /// </summary>
    public static AudioSource NewAudioSource(GameObject go, string audioName, float minDistance, float maxDistance, float audioVolume, AudioClip audioClip, bool loop, bool playNow, bool destroyAfterFinished)
    {
        GameObject audioObject = new GameObject(audioName);
        audioObject.transform.SetParent(go.transform, false);
        AudioSource source = audioObject.AddComponent<AudioSource>();
        source.volume = audioVolume;
        source.clip = audioClip;
        source.loop = loop;
        source.playOnAwake = false;
        if (playNow)
            source.Play();
        return source;
    }
}
