/*
 * Fills the level map from the LevelData records and handles its navigation buttons. Start makes
 * one icon per record through maker. It copies the level number, lock flag and star count into
 * each LevelIcon, applies its lock look, then calls isDay. FreshMapPosition slides mapPanel to
 * centre the current level's icon and highlights that icon when the tween ends.
 */
using UnityEngine;
using System.Collections.Generic;
using GameDataEditor;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SocialPlatforms;

public class LevelSelect : GameWindowInterface
{
    public LevelListMaker maker;
    public Text Task1Text;
    public Text Task2Text;
    public Text Task3Text;
    public RectTransform mapPanel;
    public Sprite[] wetherSprites;
    public Image wetherImage;
    public Image star_Main;
    public Image star_Task1;
    public Image star_Task2;
    public Text destStar;
    public Text nowStar;

    public GameObject LockFreemodeImage;


    public Image dayNightBG;
    public Sprite daySp;
    public Sprite nightSp;

    public Image redIcon;
    public Text tipText;
    public string[] tipTexts;

    public UITween iconUiTween;

    // Use this for initialization
    void Start()
    {
        List<string> keys = new List<string>();
        List<string> datas = Main.Sington().GetKeysBySchema("LevelData");
        foreach (string s in datas)
        {
            GDELevelDataData data;
            Main.Sington().GetGameDate().TryGetCustom(s, out data);
            keys.Add(s);
        }
        
        List<GameObject> list = maker.MakeList(keys.Count);
        for (int i = 0; i < list.Count; i++)
        {

            GDELevelDataData data;
            Main.Sington().GetGameDate().TryGetCustom(keys[i], out data);
            // Drops the first five characters of the key and parses the rest, so a key such as
            // Level7 gives 7. A non-numeric remainder makes int.Parse throw.
            list[i].GetComponent<LevelIcon>().level = int.Parse(data.Key.Remove(0, 5));
            // SetLock or SetUnLock overwrites islock right after.
            list[i].GetComponent<LevelIcon>().islock = data.isunlcok;
            list[i].GetComponent<LevelIcon>().starCount = data.nowStars;

            if (!data.isunlcok)
            {
                list[i].GetComponent<LevelIcon>().SetLock();
            }
            else
            {
                list[i].GetComponent<LevelIcon>().SetUnLock();
            }
        }
        // isDay flips the stored isDayTime flag and shows the matching background, so the flag
        // alternates each time this scene starts.
        isDay();
    }
    public void isDay()
    {
       // 白天为 true 
        if(Main.Sington().GetUserData().isDayTime)
        {
            // A true flag switches to night: the flag becomes false, the night sprite is shown and
            // dayTween is shown.
            Main.Sington().GetUserData().isDayTime = false;
            dayNightBG.sprite = nightSp;
            UITween.ShowTween("dayTween");
            UITween.ShowTween("daynightColor");
        }
        else
        {
            Main.Sington().GetUserData().isDayTime = true;
            dayNightBG.sprite = daySp;

            UITween.HideTween("dayTween");
            UITween.ShowTween("daynightColor");
        }

    }
    public void setDay()
    {
        Main.Sington().GetUserData().isDayTime = true;
    }

    public void setNight()
    {
        Main.Sington().GetUserData().isDayTime = false;
    }


    public void FreshTaskText()
    {

    }

    public void Back()
    {
        ChangeScene.StartChange("Cover", 2f);
    }

    public void OnCloseTaskPanel()
    {
        UITween.HideTween("TaskPanel");
    }

    public void OnPlay()
    {
        ChangeScene.StartChange("Garage", 2f);
    }


    public void FreshMapPosition()
    {
        // nowlevel is 1-based, so level 3 uses list[2]. Moving the panel to the negated icon
        // position brings that icon to the panel's origin.
        float x = -maker.list[Main.Sington().GetUserData().nowlevel - 1].GetComponent<RectTransform>().anchoredPosition.x;
        float y = -maker.list[Main.Sington().GetUserData().nowlevel - 1].GetComponent<RectTransform>().anchoredPosition.y;
        mapPanel.DOAnchorPos(new Vector2(x, y), 1.5f).SetLoops(1, LoopType.Yoyo).OnComplete(FreshMapPositionOver);
    }

    public void FreshMapPositionOver()
    {
        maker.list[Main.Sington().GetUserData().nowlevel - 1].GetComponent<LevelIcon>().SetChoosed();
    }



    public void OnShowTipIconClick()
    {
        UITween.ShowTween("LevelSceneFreeModeTip");
    }

    public void OnHideTipIconClick()
    {
        UITween.HideTween("LevelSceneFreeModeTip");
    }
}
