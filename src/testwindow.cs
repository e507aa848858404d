/*
 * Button handlers for the main menu. Each one opens or closes a window through the static
 * GameWindowInterface methods, and most then close the Setting window if it is still open.
 */
using UnityEngine;

public class TestWindow : MonoBehaviour {

    public ClickChangeSprite settingobj;

    public GameObject Mask;

    bool isOpen;
    // Use this for initialization
    void Start () {
        
    }

    public void OpenShop(GameObject but)
    {
        // Hides the button that was pressed.
        but.SetActive(false);

        GameWindowInterface.OpenWindow(GameWindow.Shop);

        if (GameWindowInterface.GetWindow(GameWindow.Setting).isActivate)
        {
            GameWindowInterface.CloseWindow(GameWindow.Setting);
        }
    }

    public void OpenHelp()
    {
        


        // Toggles the Setting window; when it is closed, this shows the "setting" tween, marks the
        // button active and hides "unlockbg".
        if (!GameWindowInterface.GetWindow(GameWindow.Setting).isActivate)
        {
            UITween.ShowTween("setting");
            settingobj.ActivateState();
            UITween.SetTweenHide("unlockbg");
            // The open callback runs right away inside OpenWindow; the close callback restores the
            // button and "unlockbg" when Setting closes.
            GameWindowInterface.OpenWindow(GameWindow.Setting, false, () =>
            {
                settingobj.NoActivateState();
                UITween.SetTweenTarget("unlockbg");
            },()=> {
                UITween.SetTweenHide("unlockbg");
                Debug.Log("关闭设置按钮");
            });
        }
        else
        {
            GameWindowInterface.CloseWindow(GameWindow.Setting);
        }
    }

    public void OpenLevelWindow()
    {       
        GameWindowInterface.OpenWindow(GameWindow.LevelSelect);

        // Stores the key of the garage's current car as the user's selected car.
        Main.Sington().GetUserData().nowcar = Garage.garage.GetNowCar().Key;
        if (GameWindowInterface.GetWindow(GameWindow.Setting).isActivate)
        {
            GameWindowInterface.CloseWindow(GameWindow.Setting);
        }
    }


    public void OpenDaily()
    {
        // With bol true, a second call while Daily Bonus is open closes it; Mask shows while the
        // window is open and hides when it closes.
        GameWindowInterface.OpenWindow(GameWindow.DailyBonus,true,()=> {
            Mask.SetActive(false);
        },()=> {
            Mask.SetActive(true);
        });


        if (GameWindowInterface.GetWindow(GameWindow.Setting).isActivate)
        {
            GameWindowInterface.CloseWindow(GameWindow.Setting);
        }
    }

    public void OpenGarage()
    {
        // Calling CloseWindow on a window that has not been created yet loads it first and then
        // closes it.
        GameWindowInterface.CloseWindow(GameWindow.Shop);

        GameWindowInterface.CloseWindow(GameWindow.Help);
    }


    static System.Action gc;
}
