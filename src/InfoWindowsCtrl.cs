/*
 * Opens a Dialog and turns its button presses into SendMessage calls on a target GameObject by
 * method name; an empty or null name sends nothing. With onlyOk, one callback, passed last,
 * handles every press: the ok button schedules yesMethod and then closeMethod, and any other
 * button schedules just closeMethod. Otherwise the yes, no and last callbacks send yesMethod,
 * noMethod and closeMethod. The ad variant shows the ok button and, when it is pressed, waits for
 * a rewarded video before sending watchMethod.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public static class InfoWindowsCtrl
{
    public static void AddInfo(GameObject target, string info, string yesMethod, bool onlyOk, string noMethod = "", string closeMethod = "")
    {
        if (onlyOk)
        {
            Dialog.ShowDialog(info, null, null, null, button =>
            {
                if (button == Dialog.GetDialog().okButton)
                {
                    Answer(target, yesMethod);
                }
                Answer(target, closeMethod);
            });
        }
        else
        {
            Dialog.ShowDialog(info, button => Answer(target, yesMethod), button => Answer(target, noMethod), null, button => Answer(target, closeMethod));
        }
    }

    public static void AddWatchADInfo(GameObject target, string info, string money, string yesMethod, string watchMethod, string noMethod)
    {
        Dialog dialog = Dialog.ShowDialog(info + "\n" + money, button => Answer(target, yesMethod), button => Answer(target, noMethod), null, button =>
        {
            if (button == Dialog.GetDialog().okButton)
            {
                WatchAD(target, watchMethod);
            }
        });
        dialog.okButton.gameObject.SetActive(true);
    }

    static void Answer(GameObject target, string method)
    {
        if (!string.IsNullOrEmpty(method))
        {
            // After the dialog has closed: an answer may open it again.
            DOVirtual.DelayedCall(0, () => target.SendMessage(method));
        }
    }

    static void WatchAD(GameObject target, string method)
    {
        WatchADAnswer answer = target.AddComponent<WatchADAnswer>();
        answer.method = method;
        ZallalinSDK.Instance().WatchRewardUnityVideoAd(answer);
    }

    class WatchADAnswer : ZallalinComponent
    {
        public string method;

        /// <summary>
        /// Sent on the same GameObject at once, not delayed; Destroy(this) removes only this helper
        /// component.
        /// </summary>
        public override void OnUnityVideoAdCompleted()
        {
            SendMessage(method);
            Destroy(this);
        }
    }
}
