/*
 * Drives rear-wheel dust particles from the motorcycle's speed. The speed is mapped into the
 * PartyBus dust speed range as a 0..1 value, and that value sets the emission rate and a tilt
 * angle. A helper transform is placed below the rear wheel and copied to every particle system.
 */
using UnityEngine;
using System.Collections.Generic;

public class MotorWheelDust : MonoBehaviour {

    public RMCRealisticMotorcycleController targetMotorCycle;
    public PartyBus motorData;

    public List<ParticleSystem> realWheelParticleSystem = new List<ParticleSystem>();
    public float speedPercent;
    public float motorCurrentSpeed;
    public float currentTargetEmissionRate;
    public float minEmissionRate = 5;

    public Vector2 emissionRateRange;
    public Vector2 speedRange;

    public float currentTargetRotationAngle;
    public Vector2 rotationLimit;

    public Transform tempTransformPosition;

	// Use this for initialization
	void Start () {
        // The dust speed range comes from the PartyBus car data, not the inspector.
        speedRange.x = motorData.cardata.dustMinSpeed;
        speedRange.y = motorData.cardata.dustMaxSpeed;
        // Deactivates its own GameObject, so Update does not run until something activates it
        // again.
        gameObject.SetActive(false);
	}
    
	// Update is called once per frame
	void Update () {
        motorCurrentSpeed = targetMotorCycle.Speed;
        float lastSpeedPercent = speedPercent;
        
        // Example: range (10, 50) at speed 30 gives 0.5. After clamping, speeds of 10 or less give
        // 0 and 50 or more give 1.
        speedPercent = (motorCurrentSpeed - speedRange.x) / ( speedRange.y - speedRange.x);
        speedPercent = Mathf.Clamp01(speedPercent);

        // While reversing with negative input, the last frame's value eases toward 0 at one unit
        // per second instead of following speed.
        if (targetMotorCycle.IsRevering && targetMotorCycle.GetMotorInput < 0)
        {
            speedPercent = Mathf.MoveTowards(lastSpeedPercent, 0,  1 * Time.deltaTime);
        }

        // With emissionRateRange (0, 40), a value of 0.5 gives 20 particles per second.
        currentTargetEmissionRate = Mathf.Lerp(emissionRateRange.x, emissionRateRange.y, speedPercent);
        currentTargetRotationAngle = Mathf.Lerp(rotationLimit.x, rotationLimit.y, speedPercent);
        
        tempTransformPosition.localRotation = Quaternion.Euler(Vector3.right * currentTargetRotationAngle);
        // Places the emitter along the helper's negative forward axis, about one wheel radius plus
        // suspension travel from the wheel center, scaled by the root's Y scale.
        tempTransformPosition.position = targetMotorCycle.RearWheelCollider.transform.position - tempTransformPosition.forward * (targetMotorCycle.RearWheelCollider.radius + targetMotorCycle.RearWheelCollider.suspensionDistance) * transform.root.localScale.y;

        SetWheelParticleSystem();
	}

    public void SetWheelParticleSystem()
    {
        for (int i = 0; i < realWheelParticleSystem.Count; i++)
        {
            realWheelParticleSystem[i].emissionRate = currentTargetEmissionRate;
            // Rates under minEmissionRate stop the system rather than emit thinly. Systems restart
            // once the rate is high enough.
            if (realWheelParticleSystem[i].emissionRate < minEmissionRate)
            {
                if(realWheelParticleSystem[i].isPlaying)
                {
                    realWheelParticleSystem[i].Stop();
                }
            }
            else
            {
                if(!realWheelParticleSystem[i].isPlaying)
                {
                    realWheelParticleSystem[i].Play();
                }
            }
            realWheelParticleSystem[i].transform.position = tempTransformPosition.position;
            realWheelParticleSystem[i].transform.rotation = tempTransformPosition.rotation;
        }
    }

}
