/*
 * Orbits the object this script sits on using touch-joystick axes "TX" and "TY" read through
 * ETCInput, and can zoom a child camera transform along its local z with EasyTouch pinch gestures.
 * Update accumulates a target angle, clamps the pitch and eases the real rotation toward it. A
 * ResetCamera notification snaps the rotation back to the start angle and the camera back to its
 * default depth.
 */
using UnityEngine;

/// <summary>
/// 触摸摄像机控制，控制摄像机旋转与缩放
/// </summary>
public class CameraTouchCtrl : MonoBehaviour
{
    Vector3 nowAngle;
    Vector3 oldAngle;
    float scale;
    [Header("---------------缩放控制---------------")]
    public bool EnabledZoom=false;


    public GameObject touchObj;
    public Transform cameraT;

    public float speed = 0.5f;   // 摄像机移速  
    public Vector3 angle = Vector3.zero;

    public float zoomSpeed = 1.0f;

    public float maxZoom = -4.0f;
    public float minZoom = -8.0f;

    void Start()
    {
        if (angle == Vector3.zero)
            angle = transform.eulerAngles;


        oldAngle = angle;

        // Registers with the notification center under the name ResetCamera; the handler of that
        // name below takes a notification argument.
        NotificationCenter.DefaultCenter.AddObserver(this, "ResetCamera");


        // Scales input speed against a 1280-pixel-wide reference, so a 640-wide screen doubles it:
        // 0.5 becomes 1.0.
        speed = 1280.0f / Screen.width * speed;
    }



    void ResetCamera(NotificationCenter.Notification note)
    {

        nowAngle.y -= (int)(nowAngle.y / 360) * 360;

        // The target and displayed angles are both set to the start angle, so a reset jumps with
        // no easing.
        angle = oldAngle;
        nowAngle = angle;


        if(cameraT)
        {
            Vector3 pos = cameraT.localPosition;
            pos.z = -3.927f;
            cameraT.localPosition = pos;

        }

    }



    void Update()
    {

          // Besides the touch input, yaw drifts by 5 degrees per second on every frame.
          angle.y += ETCInput.GetAxis("TX") * speed * Time.deltaTime-5*Time.deltaTime;
         angle.x -= ETCInput.GetAxis("TY") * speed * Time.deltaTime;

        if (angle.x > 89)
        {
            angle.x = 89;
        }

        if (angle.x < 2)
        {
            angle.x = 2;
        }


        // At 60 fps the blend factor is about 0.33, so the rotation closes a third of the
        // remaining gap each frame; at 20 fps or slower the factor reaches 1 and it snaps.
        nowAngle = Vector3.Lerp(nowAngle, angle,20 * Time.deltaTime);

        this.transform.eulerAngles = nowAngle;
    }



   



    void On_Pinch(Gesture gesture)
    {
        if (!EnabledZoom)
        {
            return;
        }


        

        if (gesture.isOverGui)
        {
            if (gesture.pickedUIElement == touchObj)
            {
                Vector3 pos = cameraT.localPosition;
                float pinch = gesture.deltaPinch *zoomSpeed * Time.deltaTime;

                // maxZoom is the nearer limit at -4 and minZoom the farther one at -8.
                pos.z = Mathf.Clamp(pos.z + pinch, minZoom, maxZoom);
                cameraT.localPosition = pos;
            }
        }
    }


    public void OnEnable()
    {
        EasyTouch.On_Pinch += On_Pinch;
    }


    public void OnDisable()
    {
        EasyTouch.On_Pinch -= On_Pinch;
    }



}
