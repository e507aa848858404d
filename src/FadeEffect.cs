/*
 * Sends the message named method to target after time seconds.
 */
using UnityEngine;
using DG.Tweening;

public static class FadeEffect
{
    public static void DoFade(float time, GameObject target, string method, float keepTime)
    {
        DOVirtual.DelayedCall(time, () => target.SendMessage(method));
    }
}
