/*
 * Reacts to a motorbike driver for one passenger. While the passenger waits, it turns the body
 * toward the approaching driver and waves with a voice line when close. While the passenger rides,
 * it plays a cheer when speed passes a threshold. Update does nothing until SetFaceToMotorDriver
 * supplies the driver.
 */
using UnityEngine;

public class PassagerSoundEffectTrigger : MonoBehaviour {

    public MotorDriverAnimator targetMotorDriver;
    public PartyBus targetMotorDriverPartybus;
    public MotorPassagerAnimator motorPassager;

    public Transform driverTransform;
    public Vector3 currentDistanceVector;
    public bool hasTurnDirection;

    public float turnBodyInDistance = 100;
    public float turndegree = 45;
    public float currentAngle;

    public Animator targetAnimator;

    public float sayHelloHandUpCrossFadeTime = 0.1f;
    public float sayHelloMinDistance = 5.5f;

    public Vector3 oldRotation;

    public bool hasSayHello;
    public bool sayHelloWhenComebackAgain;

    public bool hasSayYahoo;
    public float sayYahooTargetSpeed = 40;
    public float preSpeed;

	// Use this for initialization
	void Start () {
        // Announces itself when it starts. The rotation at that moment is the base that later
        // turns start from.
        NotificationCenter.DefaultCenter.PostNotification(this, "SetPassagerDirection");
        oldRotation = transform.rotation.eulerAngles;
    }
	
	// Update is called once per frame
	void Update ()
    {
        if(targetMotorDriver !=null)
        {
            if(targetMotorDriver.currentPassager != motorPassager)
            {
                currentDistanceVector = driverTransform.position - transform.position;
                // Flattened to the ground plane, so height differences do not change the distance
                // or angle.
                currentDistanceVector.y = 0;
                if (!hasTurnDirection)
                {
                    if (currentDistanceVector.magnitude < turnBodyInDistance)
                    {
                        // An angle over 90 degrees means the driver lies on the negative side of
                        // the passenger's right axis.
                        currentAngle = Vector3.Angle(currentDistanceVector, transform.right);
                        // Resets to the starting rotation first, so repeated turns do not build up
                        // past turndegree.
                        transform.rotation = Quaternion.Euler(oldRotation);
                        if (currentAngle > 90)
                        {
                            transform.Rotate(Vector3.up * turndegree, Space.World);
                        }
                        else
                        {
                            transform.Rotate(Vector3.up * -turndegree, Space.World);
                        }
                        hasTurnDirection = true;
                    }
                }
                else
                {
                    // Re-arms the turn only after the driver leaves turnBodyInDistance again.
                    if (currentDistanceVector.magnitude > turnBodyInDistance)
                    {
                        hasTurnDirection = false;
                    }
                }

                //근접거리에서 hello say
                if(currentDistanceVector.magnitude< sayHelloMinDistance)
                {
                    if(!hasSayHello)
                    {
                        hasSayHello = true;
                        targetAnimator.CrossFade("Say Hello", sayHelloHandUpCrossFadeTime);
                        MasterAudio.PlaySound("FEMALE_Hey");
                    }
                }
                else
                {
                    // With sayHelloWhenComebackAgain off, the hello plays at most once.
                    if(sayHelloWhenComebackAgain)
                    {
                        hasSayHello = false;
                    }
                }
            }
            else
            {
                preSpeed = targetMotorDriver.targetMotorcycle.Speed;
                // Hysteresis: with a target of 40 the cheer plays above 40, then re-arms only
                // after speed drops below 38.
                if(preSpeed < (sayYahooTargetSpeed - 2))
                {
                    hasSayYahoo = false;
                }
                
                if(!hasSayYahoo)
                {
                    if (preSpeed > sayYahooTargetSpeed)
                    {
                        MasterAudio.PlaySound("FEMALE_Yahoo");
                        hasSayYahoo = true;
                    }
                }
            }
        }
    }

    public void SetFaceToMotorDriver(MotorDriverAnimator targetDriver)
    {
        targetMotorDriver = targetDriver;
        driverTransform = targetMotorDriver.transform;
        targetMotorDriverPartybus = targetMotorDriver.gameObject.GetComponent<PartyBus>();
        // Replaces the inspector threshold with the driver's car data value.
        sayYahooTargetSpeed = targetMotorDriverPartybus.cardata.sayYahooTargetSpeed;
    }
}
