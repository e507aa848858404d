/*
 * Drives the in-race HUD and its pause, win and fail panels. Each frame, Update writes the
 * remaining race time as mm:ss (skipped in free mode) and passes the user car's speed to the speed
 * display. The panel methods switch GameObjects on and play or hide UITween animations by name.
 * OpenPause and ClosePause share the DOTween id "ClosePause", which lets a reopen cancel a pending
 * deactivation.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class CarParkUICtrl : MonoBehaviour
{
	public CarParkGameRule gameRule;

	public SpeedInfo speedInfo;

	public Text gameTimeText;

	public Text goodText;

	public Text infoText;

	public Text starTimeText;

	public GameObject pause;

	public GameObject win;

	public GameObject fail;

	public Text starBonue;

	public Text timeBonus;

	public Text totalBonus;

	public Text starInfo;

	public Text timeInfo;

	public Text failHint;

	public GameObject blackmask;

	public bool isShowFail;

	public Button skipButton;

	public RectTransform controlButtonsRoot;

	public int nowGameGetMoney { get; set; }

	public float showMenuDuration = 1f;

	public float hideMenuDuration = 1f;

	public bool inShowingmenu = false;


	void Start()
	{
		// The black mask is destroyed half a second after Start, so it covers the scene only
		// briefly.
		GameObject.Destroy(blackmask, 0.5f);
	}

	public void OpenPause()
	{
		pause.SetActive(true);
		UITween.ShowTween("Pause");

		// inShowingmenu is cleared once the show duration has passed.
		DOVirtual.DelayedCall(showMenuDuration, () => { inShowingmenu = false; } );
		// Kills any pending ClosePause deactivation, so a quick reopen is not switched off by an
		// earlier close.
		DOTween.Kill("ClosePause");
	}

	public void ClosePause()
	{
		UITween.HideTween("Pause");
		// The panel is deactivated hideMenuDuration later, after the hide tween has played. The id
		// lets OpenPause cancel this call.
		DOVirtual.DelayedCall(hideMenuDuration, delegate()
		{
			pause.SetActive(false);
		}).SetId("ClosePause");
	}

	public void OpenFail()
	{
		// Only the first call shows the panel, and nothing here resets isShowFail, so later calls
		// do nothing.
		if (!isShowFail)
		{
			fail.SetActive(true);
			UITween.ShowTween("Fail");
			isShowFail = true;
		}
	}

	public void OpenWin()
	{
		win.SetActive(true);
		UITween.ShowTween("win");

	}

	public void SetWinInfo(int starB, int timeB, string starsinfoB, string timeinfoB)
	{
		starBonue.text = string.Empty + starB;
		timeBonus.text = string.Empty + timeB;
		// Only the time bonus is kept as nowGameGetMoney, while the total shows both bonuses:
		// starB 100 and timeB 50 show 150 but store 50.
		nowGameGetMoney = timeB;
		totalBonus.text = string.Empty + (starB + timeB);
		starInfo.text = starsinfoB;
		timeInfo.text = timeinfoB;
	}

	void Update()
	{
		FreashTime();
		// Needs gameRule and its userCar assigned, or every frame fails here.
		speedInfo.SetSpeed(gameRule.userCar.Speed);
	}

	public void ShowInfo(string info)
	{
		infoText.text = info;
		// The same message goes to both the info banner and the fail hint.
		failHint.text = info;
		UITween.ShowTween("ShowInfo");
	}

	public void FreashGoodData(string info)
	{
		goodText.text = info;
	}
	public void FreashStarTime(float time)
	{
		int min,sec;
		// Truncates rather than rounds: 125.7 seconds gives min 2 and sec 5, shown as "02:05".
		min = (int)(time / 60);
		sec = (int)(time - min * 60);
		starTimeText.text = min.ToString("00") + ":" + sec.ToString("00");
	}
	private void FreashTime()
	{
		if (!gameRule.isFreeMode)
		{
			int min,sec;
			min = (int)(gameRule.time / 60);
			sec = (int)(gameRule.time - min * 60);
			gameTimeText.text = min.ToString("00") + ":" + sec.ToString("00");
		}
	}

	public void SetSkipButtonState(bool showFlag)
	{
		// The skip button and the control buttons are never shown together.
		if (showFlag) {
			if(skipButton != null)
			{
				skipButton.gameObject.SetActive(true);
			}
			SetControlShow(false);
		} else {
			if(skipButton != null)
			{
				skipButton.gameObject.SetActive(false);
			}
			SetControlShow(true);
		}
	}

	public void SetControlShow(bool bol)
	{
		// A missing or destroyed root is ignored. Scaling to zero hides the buttons without
		// deactivating the object.
		if(!controlButtonsRoot) return;
		if(bol)
		{
			controlButtonsRoot.localScale = Vector3.one;
		}
		else
		{
			controlButtonsRoot.localScale = Vector3.zero;
		}
	}
}
