/*
 * Holds dashboard references: speed and engine needles, three light indicators and a speed label,
 * with no logic of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class TruckUi : MonoBehaviour
{
    //速度指针
    public RectTransform speedArrow;
    //发动机声音指针
    public RectTransform engineArrow;
    public Image leftLightUI;
    public Image RightLightUI;
    public Image NearLightUI;
    //车头速度计算
    public Text speedText;

}
