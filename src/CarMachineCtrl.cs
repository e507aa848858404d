/*
 * Drives a truck's lights, horn and impact feedback. Start calls InitData, which builds two audio
 * sources on this object and turns the near light on at night or off by day, based on the saved
 * user data. The turn-light logic reads the input axes, switches the left and right back lights
 * together with their UI icons, and records the result in nowLightState. Collisions with enough
 * relative speed shake the follow camera owned by the game rule instance.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class CarMachineCtrl : MonoBehaviour
{
    /// <summary>
    /// 速度变化比率
    /// </summary>
    public float speedRate = 1.5f;
    [Header("外部设备:")]
    public GameObject leftBackLight;
    public GameObject rightBackLight;
    public GameObject nearLight;
    public GameObject farLight;
    int backFlashType = 0;
    bool backLightIsOn = false;
    bool swperOn = false;
    /// <summary>
    /// Records which back lights are lit; twoopen's value 3 is the bitwise combination of rightopen
    /// and leftopen.
    /// </summary>
    public enum BreakLightState { 
        none = 0,
        rightopen = 1,
        leftopen = 2,
        twoopen = 3,
    }
    public BreakLightState nowLightState;
    int carLightState = 0;
    [Header("声音:")]
    public AudioClip flashSoundClip;
    public AudioClip breakSoundClip;
    public TruckUi ui;
    private bool canBreak = false;
    AudioSource flashAudio;
    AudioSource breakAudio;
    // 上次转动角度
    float nowWheelAngle = 0f;
    // 动画参数
    public float EngineRPMs = -0.016f;
    public float EngineRPMs_2 = -1.375f;
    public float SpeedRPMs = -1.17857f;
    // Use this for initialization
    void Start()
    {
        
        InitData();
    }
    public void InitData() {
        flashAudio = RCCCreateAudioSource.NewAudioSource(gameObject, "flashSound", 20f, 100f, 0f, flashSoundClip, true, true, false);
        // The flash source is created and then muted by setting its volume to 0.
        flashAudio.volume = 0f;
        breakAudio = RCCCreateAudioSource.NewAudioSource(gameObject, "breakSound", 20f, 100f, 1f, breakSoundClip, false, false, false);
        // Night mode (isDayTime false) starts with the near light on.
        if (!  Main.Sington().GetUserData().isDayTime)
        {
            nearLight.SetActive(true);
        }
        else {
            nearLight.SetActive(false);
        }
    }
    void FixedUpdate()
    {
    }
    void AutoJudageLeftRightLight()
    {
        float h = CrossPlatformInputManager.GetAxis("Horizontal");
        float v = CrossPlatformInputManager.GetAxis("Vertical");
        // Braking or reverse input below -0.1 lights both sides and returns early, so steering is
        // ignored while it holds.
        if (v < -0.1f)
        { 
            
                SetLeftBreakLight(true);
                SetRightBreakLight(true);
                ui.leftLightUI.enabled = true;
                ui.RightLightUI.enabled = true;
                return;
        }
        // Steering uses a dead zone of ±0.1: h = 0.5 lights only the right side, h = -0.5 only the
        // left, and h = 0.05 turns both off.
        if (h > 0.1f)
        {

            SetRightBreakLight(true);
            ui.RightLightUI.enabled = true;
            SetLeftBreakLight(false);
            ui.leftLightUI.enabled = false;
        }
        else if (h < -0.1f)
        {
            SetLeftBreakLight(true);
            SetRightBreakLight(false);
            ui.leftLightUI.enabled = true;
            ui.RightLightUI.enabled = false;
        }
        else {
            SetRightBreakLight(false);
            SetLeftBreakLight(false);
            ui.RightLightUI.enabled = false;
            ui.leftLightUI.enabled = false;
        }
    }

	// Update is called once per frame
	void Update () {

    }
    void OnEngineStart()
    {
    }
    
    void OnTrumpet() {
        MasterAudio.PlaySound("TruckSiren");
    }
    /// <summary>
    /// 开启近光灯
    /// </summary>
    /// <param name="bol"></param>
    void OpenNearLight(bool bol)
    {
        // Returning early when the light is already in the requested state avoids a redundant
        // SetActive call.
        if (bol == nearLight.activeInHierarchy)
        {
                return;
        }
        nearLight.SetActive(bol);
    }
    /// <summary>
    /// 开启远光灯
    /// </summary>
    /// <param name="bol"></param>
    void OpenFarLight(bool bol)
    {
        if (bol == farLight.activeInHierarchy)
        {
                return;
        }
        farLight.SetActive(bol);
        
        
    }
    /// <summary>
    /// 右尾灯
    /// </summary>
    /// <param name="bol"></param>
    void SetRightBreakLight(bool bol)
    {

        // Because of the early return, nowLightState changes only on a real toggle: it becomes
        // rightopen unless leftopen was recorded, in which case it becomes twoopen.
        if (bol == rightBackLight.activeInHierarchy)
        {
               return;
        }
        rightBackLight.SetActive(bol);
        if (nowLightState != BreakLightState.leftopen)
        {
            nowLightState = BreakLightState.rightopen;
        }
        else
        {
            nowLightState = BreakLightState.twoopen;
        }
        
    }
    /// <summary>
    /// 左尾灯
    /// </summary>
    /// <param name="bol"></param>
    void SetLeftBreakLight(bool bol)
    {

        if (bol == leftBackLight.activeInHierarchy)
        {
                return;
        }
        leftBackLight.SetActive(bol);
        // Mirrors SetRightBreakLight: leftopen unless rightopen was recorded, otherwise twoopen.
        if (nowLightState != BreakLightState.rightopen)
        {
            nowLightState = BreakLightState.leftopen;
        }
        else {
            nowLightState = BreakLightState.twoopen;
        }
        
    }
    void OnCollisionEnter(Collision collision)
    {
        // Contacts without points, or with a relative speed below 5, produce no shake.
        if (collision.contacts.Length < 1)
            return;
        if (collision.relativeVelocity.magnitude < 5f)
            return;
        Debug.Log("Shake");
        // Unity's bool check on the instance skips the shake when no game rule object exists.
        if (CarParkGameRule.instanse)
        {
            // Shake strength scales with impact speed: at a relative speed of 20, the second
            // argument is 0.2 and the third is 1000.
            CarParkGameRule.instanse.followCamera.ShakeCamera(0.5f, collision.relativeVelocity.magnitude * 0.01f, (int)(50 * collision.relativeVelocity.magnitude), 90f, false);
        }
    }
    void CreateShakeEffect() {
        
    }
}
