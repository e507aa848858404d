/*
 * Runs the title menu. Awake sets up mode data and shows the free-mode button as locked or
 * unlocked. Start restores the audio toggles from stored volumes and fills in the star progress.
 * The mode buttons load the Garage scene and write the mode flag to PlayerPrefs. Buying free mode
 * goes through BillItem, and success comes back through BuySucceeded, which stores the unlock and
 * refreshes the lock images. The settings panel's open state is kept in isSettingOpen.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Cover : ZallalinComponent
{
	public Toggle music;

	public Toggle sound;

	private bool isSettingOpen;

	public string freeModePrice = "$3.99";

	public Text destStar;

	public Text nowStar;

	public Text destStar2;

	public Text nowStar2;

	public Text destStar3;

	public Text freeModeFriceText;

	public GameObject LockFreemodeImage;

	public GameObject normalFreemodeImage;

	public GameObject unlockBar;

	public string freeModeKey = "FreeModeKey_6";

	void Awake()
	{
		ModeInfo.GetSington().GameStartSet();
		CheckFreeModeIsUnlock();

	}

	void Start()
	{
		UITween.ShowTween("Cover");
		float? mixerVolume = PersistentAudioSettings.MixerVolume;
		// A toggle is switched off only when a volume has been stored and is exactly 0. If no
		// volume was ever saved, the toggle keeps its scene default.
		if (mixerVolume.GetValueOrDefault() == 0f && mixerVolume.HasValue)
		{
			sound.isOn = false;
		}
		mixerVolume = PersistentAudioSettings.MusicVolume;
		if (mixerVolume.GetValueOrDefault() == 0f && mixerVolume.HasValue)
		{
			music.isOn = false;
		}
		FreshStarNumber();
	}

	public void FreshStarNumber()
	{
		destStar.text = "/" + Main.Sington().GetUserData().unlockStarsNumber;
		nowStar.text = ModeInfo.GetSington().NowStarNumber().ToString();
		destStar2.text = "/" + Main.Sington().GetUserData().unlockStarsNumber;
		nowStar2.text = nowStar.text;
		// The bar fills in proportion to the stars earned: 12 stars of 30 needed gives 0.4.
		unlockBar.GetComponent<Image>().fillAmount = (float)ModeInfo.GetSington().NowStarNumber() / (float)Main.Sington().GetUserData().unlockStarsNumber;
		freeModeFriceText.text = freeModePrice;

		// Reaching the target count shows the unlocked image and overrides the result of
		// CheckFreeModeIsUnlock, but UnlockFreeMode itself is not changed here.
		if (ModeInfo.GetSington().NowStarNumber() == Main.Sington().GetUserData().unlockStarsNumber) {
			normalFreemodeImage.SetActive(true);
			LockFreemodeImage.SetActive(false);
		}
	}

	public void CheckFreeModeIsUnlock()
	{
		if (!ModeInfo.GetSington().UnlockFreeMode()) {
			LockFreemodeImage.SetActive(true);
			normalFreemodeImage.SetActive(false);
		} else {
			LockFreemodeImage.SetActive(false);
			normalFreemodeImage.SetActive(true);
		}
	}

	public void OnProMode()
	{
		Loading.LoadScene("Garage", "Loading", false);
		// Writes 0 under ModeInfo's free-mode key, which marks pro mode.
		PlayerPrefs.SetInt(ModeInfo.GetSington().IsFreeMode, 0);
	}

	public void OnFreeMode()
	{
		if (ModeInfo.GetSington().UnlockFreeMode())
		{
			Loading.LoadScene("Garage", "Loading", false);
			PlayerPrefs.SetInt(ModeInfo.GetSington().IsFreeMode, 1);
			// Also records that free mode has been entered at least once.
			PlayerPrefs.SetInt(ModeInfo.GetSington().HaveEnteredFreeMode, 1);
		}
		else
		{
			// While free mode is locked, its purchase panel opens instead of a scene.
			UITween.ShowTween("FreeModePanel");
		}
	}

	public void HideFreePanel()
	{
		UITween.HideTween("FreeModePanel");
	}

	public void OnRealMoneyBuy()
	{
		// This component is passed so that a successful purchase calls back into BuySucceeded.
		ZallalinSDK.Instance().BillItem(this, freeModeKey);
	}

	public override void BuySucceeded()
	{
		// Stores the unlock first, so that CheckFreeModeIsUnlock below reads it and swaps the
		// images.
		PlayerPrefs.SetInt(ModeInfo.GetSington().FreeModeIsUnLock, 1);
		HideFreePanel();
		CheckFreeModeIsUnlock();
	}

	public void OnSound(bool ison)
	{
		// The toggle maps only to full or muted volume, with nothing in between.
		if (ison)
		{
			PersistentAudioSettings.MixerVolume = 1f;
		}
		else
		{
			PersistentAudioSettings.MixerVolume = 0f;
		}
	}

	public void OnMusic(bool ison)
	{
		if (ison)
		{
			PersistentAudioSettings.MusicVolume = 1f;
		}
		else
		{
			PersistentAudioSettings.MusicVolume = 0f;
		}
	}

	public void OnSetting()
	{
		// isSettingOpen follows the panel's visibility, so the same button both opens and closes
		// it.
		if (!isSettingOpen)
		{
			isSettingOpen = true;
			UITween.ShowTween("Setting");
		}
		else
		{
			isSettingOpen = false;
			UITween.HideTween("Setting");
		}
	}

	public void OnCloseSetting()
	{
		// Clearing the flag means the next OnSetting call opens the panel again.
		isSettingOpen = false;
		UITween.HideTween("Setting");
	}

	public void OnHelp()
	{
		ChangeScene.StartChange("Help", 2f);
	}

	public void OnPlayer()
	{
		Loading.LoadScene("Garage", "Loading", false);
	}
}
