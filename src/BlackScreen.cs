/*
 * Fades in a full-screen black image through the static PlayBlack, runs the queued callbacks
 * halfway through the fade, and disables the image when the fade time ends. PlayBlack relies on
 * the static tween cached in Start, so it only works after an instance has started.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

public class BlackScreen : MonoBehaviour
{
    static UITween blackanim;
    Image blackimage;
    public static void PlayBlack(Action blackevent = null,float time = 1)
    {
        blackanim.GetComponent<BlackScreen>().PlayBlackStart(blackevent,time);
    }

    void PlayBlackStart(Action blackevent = null,float time = 1)
    {
        playblackevent += blackevent;
        blackimage.enabled = true;
        blackanim.showTime = time;
        blackanim.Show();
        // Cancelling first means a repeat call restarts the hide timer instead of hiding at the
        // earlier time.
        CancelInvoke("CloseblackAnim");
        Invoke("CloseblackAnim",time);
        Invoke("RunBlackEvent",time * 0.5f);
    }

    void RunBlackEvent()
    {
        if(playblackevent != null)
        {
            playblackevent();
            // Subtracting the delegate from itself leaves it null, so each queued callback runs
            // once.
            playblackevent -= playblackevent;
        }
    }

    void CloseblackAnim()
    {
        blackimage.enabled = false;
    }

    Action playblackevent;
    static List<Action> playblackeventQueue;

	void Start () {
        blackanim = GetComponent<UITween>();
        blackimage = GetComponent<Image>();
    }
}
