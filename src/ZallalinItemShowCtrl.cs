/*
 * In Awake, decides whether this object appears; when it does not, it is hidden by setting its
 * scale to zero.
 */
using UnityEngine;
using System;

public class ZallalinItemShowCtrl : MonoBehaviour {
    [Header("按次数率出现:")]
    public int[] showCount;   
    [Header("按概率出现:")]
    public float showChangce = 1;  
    [Header("数据保存的key:")]
    public string saveKey = "Ad";

	void Awake () {
        
        // First a random roll: it passes when the value is at or below showChangce, so 1 always
        // passes and 0 almost never does.
        if (UnityEngine.Random.Range(0, 1f) <= showChangce)
        {
            //设置概率成功
        }
        else
        {
            transform.localScale = Vector3.zero;
            return;
        }
        if (showCount.Length > 0)
        {
            // A skip counter and a stage index are saved under saveKey; the object shows once the
            // counter reaches showCount at the current stage.
            int times = PlayerPrefs.GetInt(saveKey + "Timse", 0);
            int index = PlayerPrefs.GetInt(saveKey + "Index", 0);
            if (times >= showCount[index])
            {
                PlayerPrefs.SetInt(saveKey + "Timse", 0);
                // The index stops at the last entry, so that count repeats from then on. Example
                // {2,3}: hidden twice, shown, hidden three times, shown, and so on.
                if (showCount.Length > index + 1) //如果还在范围内
                {
                    PlayerPrefs.SetInt(saveKey + "Index", index + 1);
                }
            }
            else
            {
                times++;
                PlayerPrefs.SetInt(saveKey + "Timse", times);
                transform.localScale = Vector3.zero;
                return;

            }
        }
	}
}
