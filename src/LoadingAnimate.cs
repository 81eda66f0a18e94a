using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
/// <summary>
/// 载入动画类
/// </summary>
public class LoadingAnimate : MonoBehaviour
{
    public Loading loading;
    public RectTransform car;
    // Use this for initialization
    void Start()
    {
       
    }
	
	// Update is called once per frame
	void Update ()
    {
	}
}
