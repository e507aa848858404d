/*
 * Provides one shared popup, loaded from a Resources prefab on first use. It shows a yes/no
 * confirmation, an OK notice, or a flashing warning that closes itself. The static methods pass
 * through GetDialog to the instance methods, which reset every handler, so only the latest
 * caller's callbacks fire. Update and all tweens use unscaled time, so they keep running while
 * timeScale is zero.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class DialogMessage
{
    public const string noEnoughCoins = "Not enough cash!\nDo you want to buy Some?";
    public const string unlockBoatFirstBeforUnlockColor = "Please unlock the hovercraft!";
    public const string coinMaxCounLimit = "Your purse has reached its maximum capacity!";
    public const string unlockFreeModeFirst = "You need to unlock the free mode on LEVEL SELECT screen.";
    public const string enoughCoinToBuyNewBoatHead = "You have enough cash to buy ";
    public const string enoughCoinToBuyNewBoatTril = " now.";
    public const string timeToBuyNewBoat = "You'd better buy a new hovercraft to try again.";
    public const string quitTheGame = "Are you sure you want to exit the game?";
}

public class Dialog : MonoBehaviour {

    public Button yesButton;
    public RectTransform yesButtonRectTransform;
    public Button noButton;
    public RectTransform noButtonRectTransform;
    public Button okButton;
    public RectTransform okButtonRectTransform;

    public string targetMessage;

    public Button backdropButton;
    public RectTransform messageFrameBg;
    public RectTransform messageRoot;
    public Text messageTextMesh;
    public Text warnMessageTextMesh;

    /// <summary>
    /// This is the button the caller passed when showing the dialog. The yes, no and OK handlers
    /// receive it instead of the button that was clicked.
    /// </summary>
    private Button returnSourceButton;

    public Color warnNormalColor;
    public Color warnHighLightColor;
    public float warnFlashHighLightInterval;
    public float warnFlashNormalInterval;
    /// <summary>
    /// Time left before the warning flash switches phase. The highlight phase lasts
    /// warnFlashHighLightInterval and the normal phase lasts warnFlashNormalInterval.
    /// </summary>
    public float warnFlashIntervalLeft;
    public bool warnFlashHighLightFlag;

    public bool isWarningDialog;
    public bool warningLinearColorChange;
    public float noticeScaleTime = 0.25f;
    public float noticeScaleValue = 0.9f;
    public Vector3 initRootScale = Vector3.one * 0.5f;
    public Vector3 targetRootScale = Vector3.one;
    public float tweenMessageRootDuration = 0.25f;
    public Ease tweenMessageRootEase = Ease.OutBack;
    public bool yesButtonInLeftSide;
    /// <summary>
    /// Set by CurrentDialogShowDialog and cleared by CloseDialog. Warnings never set it.
    /// </summary>
    public bool inShowing;
    public float warningMessageDuration = 1.0f;
    public float warningMessageDurationLeftTime = 1.0f;

    event System.Action<Button> OnYes;
    event System.Action<Button> OnNo;
    event System.Action<Button> OnClosed;
	event System.Action<Button> OnOk;

    /// <summary>
    /// The single instance that the static methods share. GetDialogWithoutCreate returns null until
    /// GetDialog has created it.
    /// </summary>
    private static Dialog currentDialog = null;

    public static Dialog GetDialogWithoutCreate()
    {
        return currentDialog;
    }

    public static Dialog GetDialog()
    {
        if (currentDialog == null)
            currentDialog = ((GameObject)GameObject.Instantiate(Resources.Load("Prefab/" + typeof(Dialog).ToString()))).GetComponent<Dialog>();

        return currentDialog;
    }

    public static Dialog ShowWarningMessage(string message)
    {
        GetDialog().CurrentDialogShowWarningMessage(message);
        return currentDialog;
    }

    public void CurrentDialogShowWarningMessage(string message)
    {
        this.gameObject.SetActive(true);

        // Each warning restarts the full countdown, even if an earlier warning is still showing.
        warningMessageDurationLeftTime = warningMessageDuration;
        isWarningDialog = true;
        // Clearing the handlers means the automatic close in Update fires none of a previous
        // dialog's callbacks.
        OnYes = null;
        OnNo = null;
        OnOk = null;
        OnClosed = null;

        backdropButton.gameObject.SetActive(false);
        // Scaling the frame to zero hides the box and backdrop, so only the flashing text remains
        // visible.
        messageFrameBg.localScale = Vector3.zero;

        targetMessage = message;
        messageTextMesh.text = string.Empty;

        warnMessageTextMesh.text = message;
        warnMessageTextMesh.color = warnNormalColor;
        messageTextMesh.gameObject.SetActive(false);
        warnMessageTextMesh.gameObject.SetActive(true);

        yesButton.gameObject.SetActive(false);
        noButton.gameObject.SetActive(false);
        okButton.gameObject.SetActive(false);

        this.gameObject.SetActive(true);

        PlaySound(targetMessage);
    }

    public static Dialog ShowDialog(string message, System.Action<Button> yesAction = null, System.Action<Button> noAction = null, Button sourceButton = null, System.Action<Button> closeAction = null, bool yesButtonInLeftSide = false)
    {
        GetDialog().CurrentDialogShowDialog(message, yesAction, noAction, sourceButton, closeAction, yesButtonInLeftSide);
        return currentDialog;
    }

    public void CurrentDialogShowDialog(string message, System.Action<Button> yesAction, System.Action<Button> noAction, Button sourceButton, System.Action<Button> closeAction, bool yesButtonInLeftSide)
    {
        Debug.Log("Dialog : " + this.gameObject.name);
        this.gameObject.SetActive(true);
        TweenShow();
        inShowing = true;
        isWarningDialog = false;
        OnYes = null;
        // Setting to null and then adding leaves exactly the passed delegate, or none if it is
        // null.
        OnYes += yesAction;
        OnNo = null;
        OnNo += noAction;
        OnOk = null;
        OnClosed = null;
        OnClosed += closeAction;

        backdropButton.gameObject.SetActive(true);
        messageFrameBg.localScale = Vector3.one;

        returnSourceButton = sourceButton;
        targetMessage = message;
        messageTextMesh.text = message;
        warnMessageTextMesh.text = string.Empty;
        messageTextMesh.gameObject.SetActive(true);
        warnMessageTextMesh.gameObject.SetActive(false);

        // Either action being present gives yes/no buttons. With both null, only OK is shown, and
        // since OnOk was cleared, clicking it runs just closeAction through CloseDialog.
        if (yesAction != null || noAction != null)
        {
            // Yes is placed on the requested side before the buttons become visible.
            CheckYesAndNoButtonPosition(yesButtonInLeftSide);
            yesButton.gameObject.SetActive(true);
            noButton.gameObject.SetActive(true);
            okButton.gameObject.SetActive(false);
            this.gameObject.SetActive(true);
        }
        else
        {
            yesButton.gameObject.SetActive(false);
            noButton.gameObject.SetActive(false);
            okButton.gameObject.SetActive(true);
            this.gameObject.SetActive(true);
        }

        PlaySound(targetMessage);
    }

    public void PlaySound(string str)
    {
        // The sound is chosen only by the dialog type; the message text plays no part.
        if (isWarningDialog)
        {
            PlayLoseDataConfirm();
        }
        else
        {
            PlayPayCoinConfirm();
        }
    }
    public void PlayPayCoinConfirm()
    {
    }
    public void PlayLoseDataConfirm()
    {
    }

    // Use this for initialization
    void Start ()
    {
    }
	
	// Update is called once per frame
	void Update ()
    {
        if (isWarningDialog)
        {
            // The countdown uses unscaled time so a warning still closes while the game is paused.
            warningMessageDurationLeftTime -= Time.unscaledDeltaTime;
            if (warningMessageDurationLeftTime < 0)
            {
                // The rest of this block still runs this frame. After deactivation, Unity stops
                // calling Update.
                CloseDialog(null);
            }
            warnFlashIntervalLeft -= Time.unscaledDeltaTime;
            if (warnFlashIntervalLeft < 0)
            {
                if (!warnFlashHighLightFlag)
                {
                    warnFlashHighLightFlag = true;
                    warnFlashIntervalLeft = warnFlashHighLightInterval;
                    if (!warningLinearColorChange) warnMessageTextMesh.color = warnHighLightColor;
                }
                else
                {
                    warnFlashHighLightFlag = false;
                    warnFlashIntervalLeft = warnFlashNormalInterval;
                    if (!warningLinearColorChange) warnMessageTextMesh.color = warnNormalColor;
                }
            }
            if (warningLinearColorChange)
            {
                if(warnFlashHighLightFlag)
                {
                    // The fraction left runs from 1 to 0, so the highlight phase fades from the
                    // highlight color to the normal color. With a 0.5 interval and 0.25 left, the
                    // color is halfway between the two.
                    warnMessageTextMesh.color = ((warnFlashIntervalLeft / warnFlashHighLightInterval)*(warnHighLightColor - warnNormalColor)) + warnNormalColor;
                }
                else
                {
                    // The normal phase runs the other way, fading from the normal color back
                    // toward the highlight color.
                    warnMessageTextMesh.color = ((warnFlashIntervalLeft / warnFlashNormalInterval) * (warnNormalColor - warnHighLightColor)) + warnHighLightColor;
                }
            }

        }
        else if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape closes only normal dialogs. A null button is passed, so only OnClosed runs.
            CloseDialog(null);
        }
    }
    
    public void OnButtonClick(Button evt)
    {
       // Each branch closes first and calls the handler afterward. OnClosed therefore runs before
       // OnYes, OnNo or OnOk, and a handler can reopen this dialog without it being hidden again.
       if (evt == yesButton)
        {
            CloseDialog(evt);

            if (OnYes != null)
                OnYes(returnSourceButton);
        }
        else if (evt == noButton)
        {
            CloseDialog(evt);

            if (OnNo != null)
                OnNo(returnSourceButton);
        }
        else if (evt == okButton)
        {
            CloseDialog(evt);

            if (OnOk != null)
                OnOk(returnSourceButton);
        }
    }

    public void OnButtonDown(Button evt)
    {
        // Pressing the backdrop shrinks the box to noticeScaleValue over half of noticeScaleTime,
        // which is 0.125s with the defaults. OnButtonUp scales it back.
        if (evt == backdropButton)
        {
            PlaySound(targetMessage);

            // Killing the running tween keeps the shrink from fighting an unfinished show or
            // restore.
            messageRoot.DOKill();
            messageRoot.DOScale(Vector3.one * noticeScaleValue, noticeScaleTime * 0.5f).SetUpdate(true);
        }
    }

    public void OnButtonUp(Button evt)
    {
        if (evt == backdropButton)
        {
            messageRoot.DOKill();
            messageRoot.DOScale(Vector3.one, noticeScaleTime * 0.5f).SetUpdate(true);
        }
    }

    public void CloseDialog(Button evt)
    {
        Debug.Log("On OnClose");
        // OnClosed runs after deactivation, so a handler that reopens this same dialog stays shown.
        inShowing = false;
        this.gameObject.SetActive(false);

        if (OnClosed != null)
            OnClosed(evt);
    }

    public void Shake()
    {
        PlaySound(targetMessage);

        // The grow-back is delayed by the shrink's length, so the whole pulse takes
        // noticeScaleTime.
        messageRoot.DOKill();
        messageRoot.DOScale(Vector3.one * noticeScaleValue, noticeScaleTime * 0.5f).SetUpdate(true);
        messageRoot.DOScale(Vector3.one, noticeScaleTime * 0.5f).SetDelay(noticeScaleTime * 0.5f).SetUpdate(true);
    }

    public void TweenShow()
    {
        messageRoot.DOKill();
        // The box jumps to initRootScale and then grows to targetRootScale. The default OutBack
        // ease overshoots slightly before settling.
        messageRoot.localScale = initRootScale;
        messageRoot.DOScale(targetRootScale, tweenMessageRootDuration).SetUpdate(true).SetEase(tweenMessageRootEase);
    }

    public void CheckYesAndNoButtonPosition(bool leftSide = false)
    {
        // The chosen side is stored in the field, which CurrentDialogShowDialog's parameter of the
        // same name shadows.
        yesButtonInLeftSide = leftSide;

        if(leftSide)
        {
            // The buttons are swapped only when yes is on the wrong side by local x, so repeated
            // calls keep the layout unchanged.
            if (yesButtonRectTransform.localPosition.x > noButtonRectTransform.localPosition.x)
                ExtensionMethod.SwapPosition(ref yesButtonRectTransform, ref noButtonRectTransform, true);
        }
        else
        {
            if (yesButtonRectTransform.localPosition.x < noButtonRectTransform.localPosition.x)
                ExtensionMethod.SwapPosition(ref yesButtonRectTransform, ref noButtonRectTransform, true);
        }
    }

    public void FlashWarning()
    {

    }
}
