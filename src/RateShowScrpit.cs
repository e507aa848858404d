/*
 * On pointer release, plays a click sound and asks the rating handler to show the game page.
 */
using UnityEngine;
using UnityEngine.EventSystems;


public class RateShowScrpit : MonoBehaviour ,IPointerUpHandler
{
    public void OnPointerUp(PointerEventData eventData)
    {
        MasterAudio.PlaySound("Menu_Click01");
        WelbeVel.Rateme.RatemeHandler.Instance.ShowGamePage();
    }
}
