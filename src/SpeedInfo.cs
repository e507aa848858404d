/*
 * Drives a speed gauge. SetSpeed quantizes a speed, divides it by maxSpeed and stores a quantized
 * target fill. Update eases the shown fill toward that target, rising at fillSpeed and falling at
 * backSpeed. SetFillAmount pushes the value to the fill image, the pointer rotation and the speed
 * texts, and also to the car's UI, found lazily through CarParkGameRule. When TimeManager.scale is
 * below minTimeScale the gauge drains to zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpeedInfo : MonoBehaviour
{
    public bool useShipMaxSpeed;
    public Image fillSlot;
    public Text SpeedText;
    public float minTimeScale = 0.2f;

    public float maxSpeedAddition = 5f;
    public float speedUnit = 100f;
    public float maxSpeed = 15f;
    public float currentSpeed;

    public float backSpeed = 1;
    public float fillSpeed;
    public float currentFillCount;
    public float targetFillAmount;
    public RectTransform pointer;
    public Vector2 pointerRotationLimit;
    public Vector3 currentRotation;

    public float speedFactor;

    public float percentDarkUnit = 1000f;
    public float EngineFactor = 20;


    public TruckUi carUI;

    // Use this for initialization
    private void Start()
    {
        SetFillAmount(0);
    }

    // Update is called once per frame
    private void Update()
    {
        if (TimeManager.scale < minTimeScale)
        {
            targetFillAmount = 0;
            // Unscaled delta keeps the drain rate independent of Time.timeScale.
            currentFillCount = Mathf.MoveTowards(currentFillCount, targetFillAmount, fillSpeed * Time.unscaledDeltaTime);
            SetFillAmount(currentFillCount);
        }
        else
        {
            // An exact comparison; once the fill reaches the target, SetFillAmount stops being
            // called, so the speed texts stop refreshing.
            if (targetFillAmount != currentFillCount)
            {
                if (targetFillAmount > currentFillCount)
                {
                    currentFillCount =
                        Mathf.MoveTowards(currentFillCount, targetFillAmount, fillSpeed * Time.deltaTime);
                }
                else
                {
                    currentFillCount = Mathf.MoveTowards(currentFillCount, targetFillAmount, backSpeed * Time.deltaTime);
                }

                SetFillAmount(currentFillCount);
            }
        }
    }

    public void SetFillAmount(float currentPercent)
    {
        // The car UI is looked up only while it is still missing.
        if (carUI == null)
        {
            if (CarParkGameRule.instanse.userCar)
            {
                carUI = CarParkGameRule.instanse.userCar.GetComponent<CarMachineCtrl>().ui;
            }
        }

        if (fillSlot != null)
        {
            fillSlot.fillAmount = currentPercent;
        }

        if (pointer != null)
        {
            // Lerp clamps its factor, so a fill outside 0..1 pins the pointer at a limit; with
            // limits (90,-90) a fill of 0.5 gives 0 degrees.
            currentRotation.z = Mathf.Lerp(pointerRotationLimit.x, pointerRotationLimit.y, currentPercent);

            pointer.localRotation = Quaternion.Euler(currentRotation);

            if (CarParkGameRule.instanse.userCar)
            {
                SpeedText.text = ((int) (CarParkGameRule.instanse.userCar.Speed * speedFactor)) + "km/H";
            }

            //车控制UI
            if (carUI)
            {
                if (carUI.speedText)
                    carUI.speedText.text = ((int)(CarParkGameRule.instanse.userCar.Speed * speedFactor)).ToString();
                carUI.speedArrow.localRotation = Quaternion.Euler(currentRotation);
                float val = CarParkGameRule.instanse.userCar.Speed;
                // The engine arrow turns by -Speed*EngineFactor degrees, e.g. speed 3 with factor
                // 20 gives -60.
                val *= EngineFactor;
                carUI.engineArrow.localEulerAngles = new Vector3(0,0,-val);
            }
        }
    }

    public void SetSpeed(float speedValue)
    {
        // With speedUnit 100 and maxSpeed 15, 7.4567 becomes 7.45, then 7.45/15 = 0.4967 becomes a
        // target of 0.496 with percentDarkUnit 1000.
        currentSpeed = GetCloseFloat(speedValue, speedUnit);
        SetPercent(currentSpeed / maxSpeed);
    }

    void SetPercent(float percent)
    {
        targetFillAmount = GetCloseFloat(percent, percentDarkUnit);
    }

    public float GetCloseFloat(float temp, float unit)
    {
        // The int cast truncates toward zero, so -1.237 with unit 100 gives -1.23.
        return ((int) (temp * unit)) / unit;
    }
}
