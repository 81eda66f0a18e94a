/*
 * Animates radio level bars with DOTween: StartPlay loops each bar up and down endlessly, and
 * StopPlay collapses them.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class CarInsideRadio : MonoBehaviour 
{
	public RectTransform[] bars;



	[ContextMenu("Play")]
	public void StartPlay()
	{
		for(int i = 0 ; i < bars.Length ; i ++)
		{
			bars[i].sizeDelta = new Vector2(15,Random.Range(0,30));
			// Bars get separate random heights (50 to 112) and durations, so they bounce out of
			// step.
			bars[i].DOSizeDelta(new Vector2(15,Random.Range(50,113)),Random.Range(0.3f,0.5f)).SetLoops(-1,LoopType.Yoyo).SetEase(Ease.InOutSine);
		}
	}


	[ContextMenu("Stop")]
	public void StopPlay()
	{
		for(int i = 0 ; i < bars.Length ; i ++)
		{
			// Killing the looping tween first stops it fighting the shrink.
			bars[i].DOKill();
			bars[i].DOSizeDelta(new Vector2(15,0),0.5f);
		}
	}
}
