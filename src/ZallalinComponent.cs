/*
 * A base MonoBehaviour whose virtual hooks do nothing by default; subclasses such as
 * ZallalinAdMobBanner override the hooks they need.
 */
using UnityEngine;

public class ZallalinComponent : MonoBehaviour {


    public virtual void FreashData() { } //刷新数据

    public virtual void TwPostSucceeded() { } //推特分享成功

    public virtual void FBPostSucceeded() { } // FB分享成功

    public virtual void BuySucceeded() { } //商店购买成功

    public virtual void OnUnityVideoAdCompleted() { }// Unity视频广告结束
}
