/*
 * Saves the player's control layout, an index from 0 to 2, in PlayerPrefs under "CtrlType" and
 * shows matching UI. On Start it reads the saved value with -1 as the default to detect a first
 * launch. On a first launch it shows the setup panel and picks layout 0; otherwise it shows the
 * settings panel and refreshes the markers. Each Choose method saves its index, moves the marker
 * in yess, and posts "FreshCtrlType". This component also observes that notification and then
 * activates the matching entry of controlTypes.
 */
using UnityEngine;

public class CtrlChoose : MonoBehaviour
{
    public GameObject[] yess;

    //控制界面 ：左中右
    public GameObject firstSetControlType;
    public GameObject hasSetControlType;

    public int nowChoose;
    public GameObject[] controlTypes;

    public bool isHide = true;

    void Start()
    {
        // Subscribing to its own "FreshCtrlType" post means picking a layout here also updates
        // controlTypes on this object.
        NotificationCenter.DefaultCenter.AddObserver(this, "FreshCtrlType");
        NotificationCenter.DefaultCenter.AddObserver(this, "ShowControlButtons");
        NotificationCenter.DefaultCenter.AddObserver(this, "HideControlButtons");
        // The Choose methods only ever write 0, 1 or 2, so -1 comes back only when no layout has
        // been saved yet.
        nowChoose = GetButtonType(-1);
        if (nowChoose == -1)
        {
            ToggleChooseControlType(true);
            Choose1();
        }
        else
        {
            ToggleChooseControlType(false);
            Freash();
        }
    }

    /// <summary>
    /// 切换选择控制类型界面的显示状态
    /// </summary>
    /// <param name="isFirstStartGame"></param>
    void ToggleChooseControlType(bool isFirstStartGame)
    {
        Debug.Log("Toggle Choose Control : " + isFirstStartGame);
        if (firstSetControlType != null)
            firstSetControlType.SetActive(isFirstStartGame);
        if (hasSetControlType != null)
            hasSetControlType.SetActive(!isFirstStartGame);
    }
    /// <summary>
    /// Static so other code can read the saved layout without an instance; the caller picks the
    /// fallback, -1 in Start to spot a first launch and 0 in FreshCtrlType.
    /// </summary>
    public static int GetButtonType(int defaultValue)
    {
        return PlayerPrefs.GetInt("CtrlType", defaultValue);
    }
    void Freash()
    {
        // Turns every marker off and then only the one at nowChoose on, so a single marker shows.
        if (yess.Length > 0)
        {
            for (int i = 0; i < yess.Length; i++)
            {
                yess[i].SetActive(false);
            }
            yess[nowChoose].SetActive(true);
        }
        // This is posted after the pref is written, so observers that call GetButtonType read the
        // new value.
        NotificationCenter.DefaultCenter.PostNotification(this, "FreshCtrlType");
    }
    public void Choose1()
    {
        nowChoose = 0;
        PlayerPrefs.SetInt("CtrlType", nowChoose);
        Freash();
    }
    public void Choose2()
    {
        nowChoose = 1;
        PlayerPrefs.SetInt("CtrlType", nowChoose);
        Freash();
    }
    public void Choose3()
    {
        nowChoose = 2;
        PlayerPrefs.SetInt("CtrlType", nowChoose);
        Freash();
    }
    public void FreshCtrlType(NotificationCenter.Notification note)
    {
        // The pref is read even when isHide is false, so nowChoose stays current while the layout
        // objects are left as they are.
        nowChoose = GetButtonType(0);
        if (isHide == false)
        {
            return;
        }
        if (controlTypes.Length > 0)
        {
            for (int i = 0; i < controlTypes.Length; i++)
            {
                controlTypes[i].SetActive(false);
            }
            controlTypes[nowChoose].SetActive(true);
        }
    }

    public void ShowControlButtons(NotificationCenter.Notification note)
    {
        ToggleControlButtons(true);
    }
    public void HideControlButtons(NotificationCenter.Notification note)
    {
        ToggleControlButtons(false);
    }
    /// <summary>
    /// Scaling to zero hides the buttons while the object stays active and keeps receiving
    /// notifications; nothing changes when controlTypes is empty.
    /// </summary>
    public void ToggleControlButtons(bool targetFlag)
    {
        if (controlTypes.Length > 0)
        {
            if (targetFlag)
            {
                gameObject.transform.localScale = Vector3.one;
            }
            else
            {
                gameObject.transform.localScale = Vector3.zero;
            }
        }
    }
}
