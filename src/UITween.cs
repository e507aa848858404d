/*
 * Slides a UI element's anchored position with DOTween between showStartPosition and
 * showTargetPosition. A static registry keeps every instance by tweenName, so the static methods
 * act on a whole group. Show and Hide animate, while the Set methods jump at once. Every move
 * first kills this component's earlier tween, so the latest call wins, and isTweening stays true
 * from an animated move until it completes or is replaced.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class UITween : MonoBehaviour
{
    public string tweenName;

    public Vector2 showStartPosition;
    public Vector2 showTargetPosition;

    public float showTime = 0.5f;
    public float showDelayTime;
    public float hideTime = 0.5f;
    public float hideDelayTime;

    public bool isTweening { get; private set; }

    /// <summary>
    /// Shared across scenes; entries are added in Awake and removed in OnDestroy.
    /// </summary>
    static Dictionary<string, List<UITween>> tweens = new Dictionary<string, List<UITween>>();

    RectTransform rectTransform
    {
        get { return GetComponent<RectTransform>(); }
    }

    void Awake()
    {
        // With no tweenName the GameObject name is the group, so same-named objects move together.
        if (string.IsNullOrEmpty(tweenName))
        {
            tweenName = name;
        }
        if (!tweens.ContainsKey(tweenName))
        {
            tweens.Add(tweenName, new List<UITween>());
        }
        tweens[tweenName].Add(this);
    }

    void OnDestroy()
    {
        tweens[tweenName].Remove(this);
    }

    public void Show()
    {
        MoveTo(showTargetPosition, showTime, showDelayTime);
    }

    public void Hide()
    {
        MoveTo(showStartPosition, hideTime, hideDelayTime);
    }

    public void SetShow()
    {
        JumpTo(showStartPosition);
    }

    public void SetHide()
    {
        JumpTo(showStartPosition);
    }

    public void SetTarget()
    {
        JumpTo(showTargetPosition);
    }

    void MoveTo(Vector2 position, float time, float delay)
    {
        DOTween.Kill(this);
        isTweening = true;
        // SetUpdate(true) runs the tween on unscaled time, so it still moves with Time.timeScale
        // at 0. SetId(this) is what lets DOTween.Kill(this) find it.
        rectTransform.DOAnchorPos(position, time).SetDelay(delay).SetUpdate(true).SetId(this).OnComplete(() => isTweening = false);
    }

    void JumpTo(Vector2 position)
    {
        DOTween.Kill(this);
        isTweening = false;
        rectTransform.anchoredPosition = position;
    }

    static void ForEach(string name, Action<UITween> action)
    {
        List<UITween> list;
        if (!tweens.TryGetValue(name, out list))
        {
            return;
        }
        // A copy is walked and destroyed entries are skipped, so an action that changes the
        // registry does not break the loop.
        foreach (UITween tween in list.ToArray())
        {
            if (tween != null)
            {
                action(tween);
            }
        }
    }

    public static void ShowTween(string name)
    {
        ForEach(name, tween => tween.Show());
    }

    public static void HideTween(string name)
    {
        ForEach(name, tween => tween.Hide());
    }

    public static void SetTweenShow(string name)
    {
        ForEach(name, tween => tween.SetShow());
    }

    public static void SetTweenHide(string name)
    {
        ForEach(name, tween => tween.SetHide());
    }

    public static void SetTweenTarget(string name)
    {
        ForEach(name, tween => tween.SetTarget());
    }

    public static bool GetIsTweening(string name)
    {
        bool result = false;
        // True if any member is moving; an unknown name gives false.
        ForEach(name, tween => result |= tween.isTweening);
        return result;
    }
}
