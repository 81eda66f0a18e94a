using UnityEngine;
using DG.Tweening;

public class LightChange : MonoBehaviour 
{
	Light targetLight;
	// Use this for initialization
	void Start () 
	{
		targetLight = GetComponent<Light>();
		Sequence seq = DOTween.Sequence();
		seq.Append(targetLight.DOColor(Color.red, 0.5f));
		seq.Append(targetLight.DOColor(Color.green, 0.5f));
		seq.Append(targetLight.DOColor(Color.blue, 0.5f));
		// Goes red, green, blue over 1.5 s and then plays back in reverse. -1 repeats it forever.
		seq.SetLoops(-1, LoopType.Yoyo);
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
