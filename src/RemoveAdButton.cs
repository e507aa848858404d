/*
 * Greys the button on Start when the interstitial flag is off. On release it opens the shop window
 * and hides the "setbtn" tween, but only while that flag is on.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class RemoveAdButton : MonoBehaviour, IPointerUpHandler
{

    // Use this for initialization
    void Start()
    {
        if (!ZallalinSDK.Instance().isAdmobInterstitialOpen)
        {
            GetComponent<Image>().color = new Color(0.5f, 0.5f, 0.5f);
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (ZallalinSDK.Instance().isAdmobInterstitialOpen)
        {
            GameWindowInterface.OpenWindow(GameWindow.Shop, false);
            UITween.HideTween("setbtn");
        }

    }
}
