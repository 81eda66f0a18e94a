using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

/// <summary>
/// A named panel that shows by scaling up to showScale and hides by scaling down to hideScale. It
/// runs on real time, so panels also open while the game is paused. Panels register under tweenName
/// when they wake, and the statics reach them by that name.
/// </summary>
public class UITween : MonoBehaviour
{
    private static Dictionary<string, UITween> tweens = new Dictionary<string, UITween>();

    public string tweenName;
    public Vector3 showScale = Vector3.one;
    public Vector3 hideScale = Vector3.zero;
    public float showTime = 0.3f;
    public float hideTime = 0.3f;
    public float showDelayTime;
    public float hideDelayTime;
    public bool isTweening;

    void Awake()
    {
        if (!string.IsNullOrEmpty(tweenName))
        {
            tweens[tweenName] = this;
        }
    }

    private static UITween Get(string name)
    {
        UITween tween;
        if (tweens.TryGetValue(name, out tween) && tween != null)
        {
            return tween;
        }
        Debug.LogWarning("UITween " + name + " not found");
        return null;
    }

    public static void ShowTween(string name)
    {
        UITween tween = Get(name);
        if (tween != null)
            tween.Show();
    }

    public static void HideTween(string name)
    {
        UITween tween = Get(name);
        if (tween != null)
            tween.Hide();
    }

    public static void SetTweenHide(string name)
    {
        UITween tween = Get(name);
        if (tween != null)
            tween.SetHide();
    }

    public static void SetTweenTarget(string name)
    {
        UITween tween = Get(name);
        if (tween != null)
            tween.SetTarget();
    }

    public static bool GetIsTweening(string name)
    {
        UITween tween = Get(name);
        return tween != null && tween.isTweening;
    }

    public void Show()
    {
        PlayTo(showScale, showTime, showDelayTime);
    }

    public void Hide()
    {
        PlayTo(hideScale, hideTime, hideDelayTime);
    }

    private void PlayTo(Vector3 scale, float time, float delay)
    {
        transform.DOKill();
        isTweening = true;
        transform.DOScale(scale, time).SetDelay(delay).SetUpdate(true).OnComplete(() => isTweening = false);
    }

    public void SetShow()
    {
        transform.DOKill();
        isTweening = false;
        transform.localScale = showScale;
    }

    public void SetHide()
    {
        transform.DOKill();
        isTweening = false;
        transform.localScale = hideScale;
    }

    /// <summary>
    /// Puts the panel at its target, the shown state, without animating.
    /// </summary>
    public void SetTarget()
    {
        SetShow();
    }
}
