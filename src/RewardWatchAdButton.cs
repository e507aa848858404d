/*
 * Shows whether a rewarded video ad is ready and routes clicks. Update polls the SDK every frame
 * and calls SetAdState only when readiness changes. SetAdState toggles the ready and not-ready
 * labels and sprite; with ishideNoadState it instead hides the whole button while no ad is ready.
 * Clicks run the available or not-available callbacks, and the SDK's completion override runs the
 * finish callbacks.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class RewardWatchAdButton : ZallalinComponent
{
	public bool adStateFlag = false;
	public bool preAdStateFalg = true;
	
	public Text adStateAvailableText;
	public Text adStateNoAvailableText;
	public Image adStateImage;
	public Sprite availableSprite;
	public Sprite noAvailableSprite;

    public bool showNoVailableAdDialog = true;

	public Action availableAction;
	public Action noAvailableAction;
	public Action finishWatchAdAction;
	public Action<RewardWatchAdButton> availableActionButton;
	public Action<RewardWatchAdButton> noAvailableActionButton;
	public Action<RewardWatchAdButton> finishWatchAdActionButton;


    public bool ishideNoadState;

    public GameObject upgradeblackmask;

	void Awake()
	{
		// This runs before any poll, so the button starts in the not-ready state until Update sees
		// an ad.
		SetAdState();
	}

	void Update()
	{
		adStateFlag = ZallalinSDK.Instance().IsRewardUnityVideoAdReady();
		if(preAdStateFalg != adStateFlag)
		{
			SetAdState();
		}
        else if (!adStateFlag && ishideNoadState )
        {
            if (upgradeblackmask != null)
            upgradeblackmask.transform.localScale = Vector3.zero;
        }
	}

	[ContextMenu("SetAdState")]
	public void SetAdState()
	{

        Debug.Log("Set Ad State Flag "+ adStateFlag);
        if (adStateNoAvailableText != null) {
            adStateNoAvailableText.gameObject.SetActive(!adStateFlag);
        }
		if(adStateAvailableText != null)
		{
			adStateAvailableText.gameObject.SetActive(adStateFlag);
		}
		
		
		if(adStateImage != null)
		{
			if(adStateFlag)
			{
                // With ishideNoadState, a ready ad restores the button's scale, while an unready
                // one only shrinks it and keeps the old sprite.
                if (!ishideNoadState)
                {
                    adStateImage.sprite = availableSprite;
                }
                else
                {
                    this.gameObject.transform.localScale = Vector3.one;
                    adStateImage.sprite = availableSprite;
                }
			}
			else
			{
                if (!ishideNoadState)
                {
                    adStateImage.sprite = noAvailableSprite;
                }
                else
                {
                    this.gameObject.transform.localScale = Vector3.zero;

                }
            }


            // Resizes the image to the chosen sprite's own pixel size.
            adStateImage.SetNativeSize();
		}


		preAdStateFalg = adStateFlag;
	}

	public void OnClickWatchVideo()
	{
		if(adStateFlag)
		{
			if(availableAction != null)
			{
				availableAction.Invoke();
			}
			if(availableActionButton != null)
			{
				availableActionButton.Invoke(this);
			}
		}
		else
		{
			if(noAvailableAction != null)
			{
				noAvailableAction.Invoke();
			}
			if(noAvailableActionButton != null)
			{
				noAvailableActionButton.Invoke(this);
			}
            // With showNoVailableAdDialog set, an info window also asks the player to check the
            // connection.
            if(showNoVailableAdDialog)
            OnClickNoAvailableVideo();
		}
	}

    public  void OnClickNoAvailableVideo()
    {
        InfoWindowsCtrl.AddInfo(this.gameObject, "Please check your internet connection", "", true, "", "");
    }

	public override void OnUnityVideoAdCompleted ()
	{
		if(finishWatchAdAction != null)
		{
			finishWatchAdAction.Invoke();
		}
		if(finishWatchAdActionButton != null)
		{
			finishWatchAdActionButton.Invoke(this);
		}
	}
}
