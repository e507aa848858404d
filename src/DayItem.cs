/*
 * Shows one day of the sign-in streak and plays its claim effects. DailyBonusCtrl calls NotHas,
 * NotADHas or GetALLHas to show the unclaimed, claimed-with-ad-pending or fully collected look. It
 * calls ShowAnimate to mark the item as today, which changes how GetALLHas draws it afterward.
 * PlayGetCoins carries out the claim: it reports back to the controller, pays the coins and floats
 * a copy of the amount text upward.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class DayItem : ZallalinComponent
{
    public bool isImage;
    public Image dayImage;
    public Image BGimage;
    public Image toDay;
    public Text day;
    public Text money;
    public Image hasImage;
    public int coins;
    public bool hideMoney;
    public AudioClip sound;
    private AudioSource getCoinsAudio;

    public Sprite notGetBgSprite;
    public Sprite hasGetBgSprite;
    public DailyBonusCtrl dailyManage;
    private bool isToDay;

    public string moneyHeadStr = "+ ";

    public Color todayColor = Color.white;
    public Color todayMoneyColor = Color.white;
    private GameObject copyMoneyText;

    private void Awake()
    {
        // Each item makes its own non-looping AudioSource for the coin sound, which PlaySound
        // plays.
        getCoinsAudio = this.gameObject.AddComponent<AudioSource>();
        getCoinsAudio.clip = sound;
        getCoinsAudio.loop = false;
        getCoinsAudio.playOnAwake = false;
        money.text = moneyHeadStr + coins;
        // A hidden amount shows as "+ ???" until PlayGetCoins writes the real value.
        if (hideMoney)
        {
            money.text = "+ ???";
        }
    }

    public void NotHas()
    {
        hasImage.enabled = false;
        BGimage.enabled = false;
    }

    public void NotADHas()
    {
        if (isImage)
        {
            dayImage.enabled = false;
            toDay.enabled = true;
        }
        else
        {
            ChangeTodayText();
        }
        BGimage.enabled = false;
        hasImage.enabled = false;
        money.color = todayMoneyColor;
    }

    public void GetALLHas()
    {
        // Only ShowAnimate sets isToDay, so today keeps its TODAY marker while past days show the
        // collected background.
        if (isToDay)
        {
            if (isImage)
            {
                toDay.enabled = true;
                dayImage.enabled = false;
            }
            else
            {
                ChangeTodayText();
            }
            BGimage.enabled = false;
        }
        else
        {
            if (isImage)
            {
                dayImage.enabled = true;
            }
            BGimage.enabled = true;
        }
        hasImage.enabled = true;
        money.color = todayMoneyColor;
    }

    public void ShowAnimate()
    {
        if (isImage)
        {
            toDay.enabled = true;
            dayImage.enabled = false;
        }
        else
        {
            ChangeTodayText();
        }
        UITween.SetTweenTarget(this.transform.name);
        // This must run before GetALLHas so that today's item takes the today-specific branch
        // there.
        isToDay = true;
    }

    void ChangeTodayText()
    {
        day.text = "TODAY";
        day.color = todayColor;
    }

    public void PlayGetCoins()
    {
        // Setting the controller flags first makes CheckState switch to the ad-pending state
        // before the coins are added here.
        dailyManage.CanWatchAD();
        day.color = todayColor;
        money.color = todayMoneyColor;
        Main.Sington().GetUserData().money += coins;
        money.text = moneyHeadStr + coins;

        // The floating copy is made once and reused on later claims.
        if(copyMoneyText == null)
        {
            copyMoneyText = GameObject.Instantiate(money.gameObject);
            copyMoneyText.transform.parent = money.transform.parent;
        }

        copyMoneyText.GetComponent<RectTransform>().anchoredPosition = money.GetComponent<RectTransform>().anchoredPosition;
        copyMoneyText.transform.localScale = Vector3.one;
        UITween[] tweens = copyMoneyText.GetComponents<UITween>();
        // The first tween moves the copy from the amount's position to 30 units above it. The copy
        // needs at least two UITween components, since the second one's showTime decides when the
        // copy is hidden.
        tweens[0].showTargetPosition = money.GetComponent<RectTransform>().anchoredPosition;
        tweens[0].showTargetPosition.y += 30;
        tweens[0].showStartPosition = money.GetComponent<RectTransform>().anchoredPosition;
        for (int i = 0; i < tweens.Length; i++)
        {
            tweens[i].Show();
        }

        DOVirtual.DelayedCall(tweens[1].showTime, () =>
        {
            copyMoneyText.SetActive(false);
        });

        hasImage.enabled = true;
        PlaySound();
        // Reapplies the claimed-with-ad-pending look, then lets the controller refresh.
        NotADHas();
        dailyManage.FreashInfo();
    }

    [ContextMenu("SetToHasGet")]
    public void SetToHasGet()
    {
        GetALLHas();
    }

    [ContextMenu("SetToNoGet")]
    public void SetToNoGet()
    {
        NotHas();
    }

    public void PlaySound()
    {
        getCoinsAudio.Play();
    }
}
