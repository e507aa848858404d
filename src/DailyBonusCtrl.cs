/*
 * Runs a daily sign-in streak window. It keeps the last sign-in day of year and the streak index
 * in PlayerPrefs, moves the streak forward or resets it on each refresh, and picks the DayItem for
 * today. Two PlayerPrefs flags drive CheckState: one for today's claim and one for an available ad
 * reward. CheckState uses them to switch the item visuals and the claim and ad buttons among three
 * states. A claim goes through nowDay.PlayGetCoins, which sets both flags. A finished rewarded ad
 * lands in WatchReward, which pays the coins again and clears the ad flag.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class DailyBonusCtrl : GameWindowInterface
{
    /// <summary>
    /// When set, each refresh treats the current day as the day after the stored one, so every
    /// refresh moves the streak forward by one.
    /// </summary>
    public bool isTest;
    public DayItem[] list;
    public Sprite[] dayItemIcons;
    /// <summary>
    /// Streak length. Once the stored index reaches days - 1, the next new day starts again at
    /// index 0.
    /// </summary>
    public int days = 5;
    public string dayHead = "DAY ";
    public int[] addCoins;
    /// <summary>
    /// PlayerPrefs key names for the two claim flags, shared by the static queries below.
    /// </summary>
    public static string DailyTodayGet = "DailyTodayGet";
    public static string DailyCanWatchADGet = "DailyCanWatchADGet";

    public GameObject closeButton;
    public ClickChangeSprite imageState;
    public DayItem nowDay;
    public GameObject hasButton;
    public GameObject ADhasButton;
    public RewardWatchAdButton WatchADsReward;

    private void Start()
    {
        FreashData();
    }

    /// <summary>
    /// Editor helper. It collects the child DayItems in hierarchy order and fills each one from the
    /// arrays at the same index, so addCoins and dayItemIcons need at least as many entries as
    /// there are children. The last item is flagged to hide its amount.
    /// </summary>
    [ContextMenu("FreshDayText")]
    public void FreshDayText()
    {
        list = this.gameObject.GetComponentsInChildren<DayItem>();

        for (int i = 0; i < list.Length; i++)
        {
            list[i].day.text = dayHead + (i + 1);
            list[i].coins = addCoins[i];
            list[i].money.text = list[i].moneyHeadStr + list[i].coins;
            if (i == list.Length - 1)
            {
                list[i].hideMoney = true;
            }
            list[i].BGimage.sprite = dayItemIcons[i];
            list[i].BGimage.SetNativeSize();
        }
    }

    public override void OpenWindow()
    {
        // Works as a toggle: opening the window again while it is active closes it.
        if (isActivate)
        {
            CloseWindow(GameWindow.DailyBonus, null);

            return;
        }
        base.OpenWindow();

        FreashData();
        UITween.SetTweenHide("unlockbg");
    }

    public override void CloseWindow()
    {
        base.CloseWindow();

        UITween.SetTweenTarget("unlockbg");
    }

    private void FreashData()
    {
        // The stored streak index defaults to -1, so the first new day takes it to 0. The stored
        // day defaults to 0.
        int bouns = PlayerPrefs.GetInt("DailyBouns", -1);
        int day = PlayerPrefs.GetInt("NowDay", 0);
        int theDay = 0;
        if (!isTest)
        {
            theDay = System.DateTime.Now.DayOfYear;
        }
        else
        {
            theDay = day + 1;
        }

        if (theDay != day)
        {
            // On a new day, a finished streak (index days - 1) is cleared first. With days = 5 and
            // stored index 4, the consecutive branch then gives 0 again.
            if(bouns == days-1)
            {
                bouns = -1;
                PlayerPrefs.SetInt("DailyBouns", -1);
            }
            // Only a gap of exactly one day continues the streak. For example, with stored day
            // 100, today 101 turns index 1 into 2, while today 103 resets it to 0. Day of year
            // wraps at the new year, so that crossing also resets the streak.
            if(theDay- day == 1)
            {
                PlayerPrefs.SetInt("NowDay", theDay);
                bouns++;
                PlayerPrefs.SetInt("DailyBouns", bouns);
            }
            else
            {
                bouns = 0;
                PlayerPrefs.SetInt("DailyBouns", bouns);
                PlayerPrefs.SetInt("NowDay", theDay);

            }
            for (int i = 0; i < list.Length; i++)
            {
                if (i < bouns)
                {
                    list[i].SetToHasGet();
                }
            }


            // bouns is used directly as the index, so list needs more entries than the highest
            // index, days - 1.
            nowDay = list[bouns];
            nowDay.ShowAnimate();
            // A new day clears both claim flags, so the claim button shows again.
            FreashDailyData();
        }
        else
        {
            // Same day: earlier items show as collected and today keeps its highlight. The claim
            // flags stay as they were.
            nowDay = list[bouns];
            for (int i = 0; i < list.Length; i++)
            {
                if(i <= bouns)
                {
                    if (i == bouns)
                    {
                        list[i].ShowAnimate();
                    }
                    else
                    {
                        list[i].GetALLHas();
                    }
                }
            }
        }

        Debug.Log("显示今天:" +  nowDay.transform.name);
        // Wires the ad button callbacks before CheckState sets the buttons.
        WatchButtonFun();
        CheckState();
    }

    void ShowCloseButton()
    {
        closeButton.SetActive(true);
    }

    public void FreashDailyData()
    {
        PlayerPrefs.SetInt(DailyTodayGet, 0);
        PlayerPrefs.SetInt(DailyCanWatchADGet, 0);
        CheckState();
    }

    /// <summary>
    /// Called from DayItem.PlayGetCoins after a claim. It marks today as claimed and opens the ad
    /// bonus.
    /// </summary>
    public void CanWatchAD()
    {
        PlayerPrefs.SetInt(DailyTodayGet, 1);
        PlayerPrefs.SetInt(DailyCanWatchADGet, 1);
        CheckState();
    }

    public void NoCanWathcAD()
    {
        PlayerPrefs.SetInt(DailyCanWatchADGet, 0);
        CheckState();
    }

    public static bool isCanWatchADBool()
    {
        return PlayerPrefs.GetInt(DailyCanWatchADGet, 0) == 1;
    }

    /// <summary>
    /// isGot and isGetRewardBool read the same flag and return the same value.
    /// </summary>
    public static bool isGot()
    {
        return PlayerPrefs.GetInt(DailyTodayGet, 0) == 1;
    }

    public static bool isGetRewardBool()
    {
        return PlayerPrefs.GetInt(DailyTodayGet, 0) == 1;
    }

    /// <summary>
    /// Three states from the two flags. Claimed with no ad pending shows today as fully collected
    /// and hides both buttons. Claimed with an ad pending shows only the ad button. Anything else
    /// shows the claim button. nowDay must already be set.
    /// </summary>
    public void CheckState()
    {
        if (isGetRewardBool() && !isCanWatchADBool())
        {
            Debug.Log(nowDay.name + "全部签到");
            nowDay.GetALLHas();
            hasButton.SetActive(false);
            ADhasButton.SetActive(false);
        }
        else if (isGetRewardBool() && isCanWatchADBool())
        {
            Debug.Log(nowDay.name + "可看广告");
            nowDay.NotADHas();
            hasButton.SetActive(false);
            ADhasButton.SetActive(true);
        }
        else
        {
            Debug.Log(nowDay.name + "尚未签到");
            nowDay.NotHas();
            hasButton.SetActive(true);
            ADhasButton.SetActive(false);
        }
    }

    public void FreashInfo()
    {
        FreashMoneyReward();
    }

    /// <summary>
    /// Entry point for the claim button. The coins, flag changes and refresh all happen in the
    /// DayItem.
    /// </summary>
    public void ClaimDaily()
    {
        nowDay.PlayGetCoins();
    }

    private void OnClickWatchVideo(RewardWatchAdButton target = null)
    {
        ZallalinSDK.Instance().WatchRewardUnityVideoAd(target);
    }
    public void WatchButtonFun()
    {
        if (WatchADsReward != null)
        {
            // Finishing the ad calls WatchReward, and pressing the available button starts the
            // rewarded video through the SDK.
            WatchADsReward.finishWatchAdAction = WatchReward;
            WatchADsReward.availableActionButton = OnClickWatchVideo;
        }
    }

    void FreashMoneyReward()
    {

    }

    public void WatchReward()
    {
        // The ad pays today's coins a second time. Clearing the ad flag then moves CheckState to
        // the fully collected state.
        Main.Sington().GetUserData().money += nowDay.coins;
        nowDay.GetALLHas();
        PlaySound();
        NoCanWathcAD();
        FreashInfo();
    }

    void PlaySound()
    {
        MasterAudio.PlaySound("Buy", 1f, null, 0f, null, false, false);
    }

    /// <summary>
    /// Unlike isGot, this checks only whether the stored sign-in day equals today's day of year. It
    /// ignores the claim flags and isTest.
    /// </summary>
    public static bool IsGot()
    {
        int day = PlayerPrefs.GetInt("NowDay", 0);

        if (System.DateTime.Now.DayOfYear != day)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

}
