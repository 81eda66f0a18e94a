/*
 * Four seconds after start, swaps Tip1 and Tip2 every four seconds without end, hiding one as it
 * shows the other.
 */
using UnityEngine;

using UnityEngine.UI;
using DG.Tweening;

public class TipCtrl : MonoBehaviour
{
    void Start()
    {
        Invoke("ShowTip1", 4f);
    }

    void ShowTip1()
    {
        UITween.HideTween("Tip2");
        UITween.ShowTween("Tip1");
        Invoke("ShowTip2", 4f);
    }
    void ShowTip2()
    {
        UITween.HideTween("Tip1");
        UITween.ShowTween("Tip2");
        Invoke("ShowTip1", 4f);
    }
}
