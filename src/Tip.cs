/*
 * Pauses time while a tip is shown. After one second, a click closes it, sets the time scale to 1,
 * and spawns the next tip from Resources by name if one is set.
 */
using DG.Tweening;
using UnityEngine;

public class Tip : MonoBehaviour
{
	public bool readOver = false;
	public string nextTip = string.Empty;

	void Start()
	{
		DOVirtual.DelayedCall(1f, ReadOver);
        TimeManager.scale= 0;
	}

	void ReadOver()
	{
		readOver = true;
	}

	void Update()
	{
		if (readOver && Input.GetMouseButtonDown(0))
		{
			Destroy(this.gameObject);
            TimeManager.scale = 1;
            if (nextTip != string.Empty)
			{
				Instantiate(Resources.Load(nextTip));
			}
		}
	}
}
