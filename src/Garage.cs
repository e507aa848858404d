/*
 * Runs the vehicle garage screen. Start reads every record of the "Car" schema into cars, creates
 * one display model per car, and picks the index of the user's saved car. nowCar is the shared
 * index into both cars and carShows. FreashPage redraws everything for it: it shows that car's
 * model only, the lock overlay, the paint and wheel lists, the stat bars and the upgrade button.
 * Coin spending goes through confirmation dialogs that call handlers by method name. Real-money
 * purchases return through BuySucceeded, and a rewarded ad returns through
 * SuccessFullyUpgradeCars. Level 5 is the maximum level throughout.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using GameDataEditor;
using UnityEngine;
using UnityEngine.UI;

public class Garage : ZallalinComponent
{
	public int nowCar = 0;

	public List<GDECarData> cars = new List<GDECarData>();

	public List<GameObject> carShows = new List<GameObject>();

	public Transform busSpace;

	public Transform ccamera;

	public Button rightButton;

	public Button leftButton;

	public Image rightImage;

	public Image leftImage;

	public Color disableColor;

	public Color enableColor;

	public Text carNeedMoney;

	public Text CarNeedRealMoneyText;

	public float maxSpeedValue;

	public ImageSlot speedInfo;

	public float maxHandingValue;

	public ImageSlot handingInfo;

	public Text upgradeNeedMoney;

	public Text fullyUpgradeNeedRealMoneyText;

	public ItemListCtrl paints;

	public ItemListCtrl wheels;

	public ItemListCtrl borads;

	public ItemListCtrl carls;

	/// <summary>
	/// Tracks whether the CarLock overlay is shown, so that its hide tween and the ResetCamera
	/// notification fire only when the state changes.
	/// </summary>
	private bool isnowPageLock;

	public GameObject daily;

	public string[] carsName;

	public Text motorNameText;

	public Sprite[] carsNameSprite;

	public Image carsNameImage;

	public Color itemChooseColor;

	public Color itemUnchooseColor;

	public bool hasShowPaintNow = false;

	public Button paintButton;

	public RewardWatchAdButton upgradeReward;

	public Image imagebg;

	/// <summary>
	/// Set in Start to the Garage that started most recently.
	/// </summary>
	public static Garage garage;

	public int nowcarlevel;

	public GameObject oilPanel;

	void Start()
	{
		garage = this;
		List<string> keysBySchema = Main.Sington().GetKeysBySchema("Car");
		for (int i = 0; i < keysBySchema.Count; i++)
		{
			GDECarData carData;
			GDEDataManager.DataDictionary.TryGetCustom(keysBySchema[i], out carData);
			cars.Add(carData);
		}
		for (int j = 0; j < cars.Count; j++)
		{
			// Models load from Resources under "ShowBus/" plus the car's toshow value. Passing
			// false to SetParent keeps each model's local layout under busSpace. Because models
			// are added in the same order as cars, each index matches its car.
			GameObject carShow = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("ShowBus/" + cars[j].toshow));
			carShow.transform.SetParent(busSpace, false);
			carShows.Add(carShow);
			// If no key matches, nowCar keeps its default of 0.
			if (cars[j].Key == Main.Sington().GetUserData().nowcar)
			{
				nowCar = j;
			}
		}
		isnowPageLock = false;
		// The overlay starts hidden, which matches isnowPageLock being false.
		UITween.SetTweenHide("CarLock");
		carls.CreateCarList(cars, nowCar);
		CarClick();
		showOilPanel();
		// Registers for these notification names. The private ChangeColor, ChangeWheel and
		// ChangeBoard overloads that take a Notification carry the matching names.
		NotificationCenter.DefaultCenter.AddObserver(this, "ChangeColor");
		NotificationCenter.DefaultCenter.AddObserver(this, "ChangeWheel");
		NotificationCenter.DefaultCenter.AddObserver(this, "ChangeBoard");
		if (upgradeReward != null)
		{
			// When the ad finishes, the car is set to full level. When the button is available,
			// pressing it starts a reward video.
			upgradeReward.finishWatchAdAction = SuccessFullyUpgradeCars;
			upgradeReward.availableActionButton = OnClickWatchVideo;
		}
	}

	public override void BuySucceeded()
	{
		// One callback serves two purchases. If the car is still locked, the purchase was the car
		// itself. Otherwise it was the full upgrade, which OnFullUpdate bills only for unlocked
		// cars below level 5.
		if (!GetNowCar().isunlcok)
		{
			GetNowCar().isunlcok = true;
			carls.FreashCarData();
			FreashPage();
			carls.DefaultOnCilic(nowCar);
			ZallalinSDK.Instance().CloseAdMobeInterstitialAllTheTime();
			MasterAudio.PlaySound("Buy");
		}
		else
		{
			GetNowCar().nowLevel = 5;
			MasterAudio.PlaySound("WheelUpdate");
		}
		FreashPage();
	}

	private void SuccessFullyUpgradeCars()
	{
		GetNowCar().nowLevel = 5;
		MasterAudio.PlaySound("WheelUpdate");
		FreashPage();
	}

	private void OnClickWatchVideo(RewardWatchAdButton target)
	{
		ZallalinSDK.Instance().WatchRewardUnityVideoAd(target);
	}

	public void Play()
	{
		if (GetNowCar().isunlcok)
		{
			Main.Sington().GetUserData().nowcar = GetNowCar().Key;
			// Free mode goes straight to the race scene. Otherwise the level-select window opens,
			// with callbacks that show and hide the "unlockbg" tween.
			if (ModeInfo.GetSington().IsInFreeMode())
			{
				Loading.LoadScene("ingame", "Loading", false);
			}
			else
			{
				GameWindowInterface.OpenWindow(GameWindow.LevelSelect, false, delegate
				{
					UITween.SetTweenTarget("unlockbg");
				}, delegate
				{
					UITween.SetTweenHide("unlockbg");
				});
			}
		}
	}

	public void showOilPanel()
	{
		if (ModeInfo.GetSington().IsInFreeMode())
		{
			oilPanel.SetActive(true);
		}
		else
		{
			oilPanel.SetActive(false);
		}
	}

	private void ChangeColor(NotificationCenter.Notification note)
	{
		// The sender is cast to ItemBuyButton, and its data becomes the current paint.
		// FreashPartyBusSurface then asks the displayed model to update.
		GetNowCar().nowpaint = ((ItemBuyButton)note.sender).data;
		NotificationCenter.DefaultCenter.PostNotification(this, "FreashPartyBusSurface");
		MasterAudio.PlaySound("Paint");
	}

	/// <summary>
	/// In the public overload, the sound plays only when bol is true, so callers can apply a paint
	/// without it.
	/// </summary>
	public void ChangeColor(ItemBuyButton item, bool bol = false)
	{
		GetNowCar().nowpaint = item.data;
		NotificationCenter.DefaultCenter.PostNotification(this, "FreashPartyBusSurface");
		if (bol)
		{
			MasterAudio.PlaySound("Paint");
		}
	}

	private void ChangeWheel(NotificationCenter.Notification note)
	{
		GetNowCar().nowwheel = ((ItemBuyButton)note.sender).data;
		NotificationCenter.DefaultCenter.PostNotification(this, "FreashPartyBusSurface");
		MasterAudio.PlaySound("WheelUpdate");
	}

	public void ChangeWheel(ItemBuyButton item, bool bol = false)
	{
		GetNowCar().nowwheel = item.data;
		NotificationCenter.DefaultCenter.PostNotification(this, "FreashPartyBusSurface");
		if (bol)
		{
			MasterAudio.PlaySound("WheelUpdate");
		}
	}

	private void ChangeBoard(NotificationCenter.Notification note)
	{
		// Changes no car data; it only refreshes the model and plays a sound.
		NotificationCenter.DefaultCenter.PostNotification(this, "FreashPartyBusSurface");
		MasterAudio.PlaySound("WheelUpdate");
	}

	public GDECarData GetNowCar()
	{
		// Throws if cars is empty or nowCar is out of range.
		return cars[nowCar];
	}

	public void OnBack()
	{
		// Back closes the top window first. The screen returns to Cover only when no window is
		// left to close.
		if (GameWindowInterface.CloseLastWindow())
		{
			UITween.ShowTween("setbtn");
		}
		else
		{
			ChangeScene.StartChange("Cover", 2f);
		}
	}

	public void FreashPage()
	{
		for (int i = 0; i < carShows.Count; i++)
		{
			carShows[i].SetActive(false);
		}
		// Every model is hidden first, so only the current car stays visible.
		carShows[nowCar].SetActive(true);
		if (cars[nowCar].isunlcok)
		{
			if (isnowPageLock)
			{
				UITween.HideTween("CarLock");
				isnowPageLock = false;
			}
		}
		else
		{
			UITween.ShowTween("CarLock");
			if (!isnowPageLock)
			{
				NotificationCenter.DefaultCenter.PostNotification(this, "ResetCamera");
				isnowPageLock = true;
			}
		}
		paints.CreatList(cars[nowCar].paint_list);
		wheels.CreatList(cars[nowCar].wheel_list);
		upgradeNeedMoney.text = string.Empty + GetNowCar().upDateMoney;
		// Stats grow linearly with level and peak at level 5. With speed 100, speedAdd 10 and
		// level 2, current is 120 and max is 150.
		float maxSpeed = (GetNowCar().speed + GetNowCar().speedAdd * 5) ;
		float currentSpeed = GetNowCar().speed + GetNowCar().speedAdd * GetNowCar().nowLevel;
		speedInfo.Init(maxSpeedValue, maxSpeed);
		speedInfo.FreshInfo(currentSpeed);
		float maxHandling = (GetNowCar().handl + GetNowCar().handlAdd * 5);
		float currentHandling = GetNowCar().handl + GetNowCar().handlAdd * GetNowCar().nowLevel;
		handingInfo.Init(maxHandingValue, maxHandling);
		handingInfo.FreshInfo(currentHandling);
		// The upgrade button disappears once the car reaches level 5.
		if (cars[nowCar].nowLevel >= 5)
		{
			UITween.HideTween("UpgradeButton");
		}
		else
		{
			UITween.ShowTween("UpgradeButton");
		}
		nowcarlevel = cars[nowCar].nowLevel;
	}

	public void OnFullUpdate()
	{
		// Bills only cars that are unlocked and below the maximum level.
		if (!GetNowCar().isunlcok || GetNowCar().nowLevel >= 5)
		{
			return;
		}
		Debug.Log(GetNowCar().fullUpdatekey);
		ZallalinSDK.Instance().BillItem(this, GetNowCar().fullUpdatekey);
	}

	public void OnClickUpdate()
	{
		if (GetNowCar().isunlcok && GetNowCar().nowLevel < 5)
		{
			// The dialog calls back by method name, so renaming UpgradeYes, BuyCarYes or GoShop
			// breaks the confirmations.
			InfoWindowsCtrl.AddInfo(base.gameObject, "Do you wanna upgrade this vehicle?", "UpgradeYes", false, string.Empty, string.Empty);
		}
	}

	public void OnRealMoneyBuy()
	{
		ZallalinSDK.Instance().BillItem(this, GetNowCar().buyItNowKey);
	}

	private void UpgradeYes()
	{
		// Checks the level again at confirm time, since it may have changed while the dialog was
		// open.
		if (GetNowCar().nowLevel >= 5)
		{
			return;
		}
		// Money 500 and upDateMoney 300 leaves 200 and raises the level by one.
		if (Main.Sington().GetUserData().money >= cars[nowCar].upDateMoney)
		{
			Main.Sington().GetUserData().money -= cars[nowCar].upDateMoney;
			cars[nowCar].nowLevel++;
			FreashPage();
			MasterAudio.PlaySound("WheelUpdate");
		}
		else
		{
			InfoWindowsCtrl.AddInfo(base.gameObject, "Not enough coins!\nDo you want to buy some?", "GoShop", false, string.Empty, string.Empty);
		}
	}

	public void BuyCar()
	{
		InfoWindowsCtrl.AddInfo(base.gameObject, "Do you wanna buy this vehicle?", "BuyCarYes", false, string.Empty, string.Empty);
	}

	private void BuyCarYes()
	{
		if (Main.Sington().GetUserData().money >= cars[nowCar].money)
		{
			Main.Sington().GetUserData().money -= cars[nowCar].money;
			cars[nowCar].isunlcok = true;
			carls.FreashCarData();
			FreashPage();
			carls.DefaultOnCilic(nowCar);
			MasterAudio.PlaySound("Buy");
		}
		else
		{
			InfoWindowsCtrl.AddInfo(base.gameObject, "Not enough coins!\nDo you want to buy some?", "GoShop", false, string.Empty, string.Empty);
		}
	}

	private void GoShop()
	{
		GameWindowInterface.OpenWindow(GameWindow.Shop, false, null, null);
	}

	public void OnLeft()
	{
		// Browsing is clamped to the first and last car, with no wrap-around.
		nowCar--;
		if (nowCar < 0)
		{
			nowCar = 0;
		}
		FreashPage();
	}

	public void OnRight()
	{
		nowCar++;
		if (nowCar == cars.Count)
		{
			nowCar--;
		}
		FreashPage();
	}

	public void PaintClick()
	{
		if (!cars[nowCar].isunlcok)
		{
			return;
		}
		ChangeImage.ChangeImageState("Garage", "paint");
		paints.DefaultOnCilic(cars[nowCar].nowpaint);
	}

	public void WheelClick()
	{
		if (!cars[nowCar].isunlcok)
		{
			return;
		}
		ChangeImage.ChangeImageState("Garage", "wheel");
		wheels.DefaultOnCilic(cars[nowCar].nowwheel);
	}

	public void UpgardeClick()
	{
		if (!cars[nowCar].isunlcok)
		{
			return;
		}
		ChangeImage.ChangeImageState("Garage", "upgrade");
		// Hides the buy button on the first list item only.
		carls.itemlist[0].buyUnlcokButton.HideButton();
	}

	public void CarClick()
	{
		ChangeImage.ChangeImageState("Garage", "car");
		carls.DefaultOnCilic(nowCar);
	}

	public GameObject buyButton;
	public GameObject buyButton2;
	public float shakeStrength;
	public float shakeDuration;

	/// <summary>
	/// 摇晃双按钮
	/// </summary>
	public void ShakeTwoUnlockButtons()
	{
		// Killing running tweens and resetting the scale first stops repeated calls from stacking
		// shakes or leaving the scale off 1.
		buyButton.transform.DOKill();
		buyButton2.transform.DOKill();
		buyButton.transform.localScale = Vector3.one;
		buyButton2.transform.localScale = Vector3.one;

		// The first button starts half a duration later, so the two shakes are staggered.
		buyButton.transform.DOShakeScale(shakeDuration,shakeStrength).SetDelay(shakeDuration/2f);
		buyButton2.transform.DOShakeScale(shakeDuration,shakeStrength);
	}

	public GameObject animoney;
	public void gainCoins(int coins)
	{
		animoney.SetActive(true);
		UITween.ShowTween("animoney");
		// Coins are credited right away, and the coin animation is hidden 0.5 s later through
		// Invoke by name.
		Main.Sington().GetUserData().money += coins;
		MasterAudio.PlaySound("Buy");
		Invoke("hideAnimoney",0.5f);
	}

	public void hideAnimoney()
	{
		UITween.HideTween("animoney");
		animoney.SetActive(false);
	}

}
