using UnityEngine;

public class WheelFollow : MonoBehaviour
{
    public WheelCollider wheel; //轮胎碰撞器  

    private Vector3 pos;
    private Quaternion rot;


    // Start is called before the first frame update
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
        // Copies the collider's simulated pose, including steer, spin and suspension, onto the
        // visual model every frame.
        wheel.GetWorldPose(out pos, out rot);
        transform.position = pos;
        transform.rotation = rot;
    }
}
