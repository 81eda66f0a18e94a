using UnityEngine;
using DG.Tweening;

public class LightChange : MonoBehaviour 
{
	Light slight;
	// Use this for initialization
	void Start () 
	{
		slight = GetComponent<Light>();
		Sequence seq = DOTween.Sequence();
		seq.Append(slight.DOColor(Color.red, 0.5f));
		seq.Append(slight.DOColor(Color.green, 0.5f));
		seq.Append(slight.DOColor(Color.blue, 0.5f));
		// Goes red, green, blue over 1.5 s and then plays back in reverse. -1 repeats it forever.
		seq.SetLoops(-1, LoopType.Yoyo);
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
