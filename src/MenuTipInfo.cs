/*
 * Shows a tip by setting its label and then playing its own UITween, a tween found by tweenName,
 * or both. Start hides infoTween at once. IsTweening asks infoTween when there is one and
 * otherwise looks up tweenName.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuTipInfo : MonoBehaviour
{
    public Text infoTextMesh;
    public UITween infoTween;
    public string tweenName;

    void Start()
    {
        if (infoTween != null)
            infoTween.SetHide();
    }

    public void ShowTip(string text)
    {
        infoTextMesh.text = text;
        if (infoTween != null)
        {
            infoTween.Show();
        }
        if (!string.IsNullOrEmpty(tweenName))
        {
            UITween.ShowTween(tweenName);
        }
    }

    public bool IsTweening()
    {
        if (infoTween != null)
        {
            return infoTween.isTweening;
        }
        else
        {
            return UITween.GetIsTweening(tweenName);
        }
    }
}
