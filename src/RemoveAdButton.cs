/*
 * When the SDK reports the interstitial closed, the button is greyed and ignores release.
 * Otherwise, releasing it sets the time scale to 1 and starts a change to the Shop scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// 去广告按钮类
/// </summary>
public class RemoveAdButton : MonoBehaviour, IPointerUpHandler
{
    void Start()
    {
        if(!ZallalinSDK.Instance().isAdmobInterstitialOpen)
        {
            GetComponent<Image>().color = Color.grey;
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (!ZallalinSDK.Instance().isAdmobInterstitialOpen)    { return; }

        TimeManager.scale= 1;

        ChangeScene.StartChange("Shop", 2f);
    }
}
