/*
 * Cycles through a list of UI info items, showing one at a time with tweens. BeginScorll makes the
 * root visible and shows the first item. After infoSingleDuration plus infoTweenDuration, each
 * ShowNextInfo hides the current item and shows the next. When the loop passes run out, the last
 * item hides and EndScroll scales the root to zero. While idle, a random 4..6 second countdown
 * starts the scroll again. BeginScorllWithDelay instead schedules a start through
 * showDelayTimeLeft.
 */
using UnityEngine;

public class ScrollInfo : MonoBehaviour
{
    public RectTransform root;
    public RectTransform[] infosRoot;
    public UITween[] infoScrollTween;
    /// <summary>
    /// -1 wraps forever. Any other value counts passes through the list, and 0 and 1 both play it
    /// once.
    /// </summary>
    public int loopInfoCount = -1;
    public int currentLoopInfoLeftCount = -1;
    public int currentInfoIndex = 0;
    public float nextInfoLeftTime;
    public float infoSingleDuration = 2;
    public float infoTweenDuration = 1;

    public float currentPercentPosition;
    public float movePercentSpeed;
    public Vector3 positionLerpLow;
    public Vector3 positionLerpHeigth;
    public Vector3 tempTargetPosition;
    /// <summary>
    /// -20 means no delayed start is pending. BeginScorllWithDelay puts a positive delay here,
    /// which counts down and starts the scroll once it reaches zero.
    /// </summary>
    public float showDelayTimeLeft = -1;
    public bool isScroll = false;
    public Vector2 randomShowScrollRandom = new Vector2(4, 6);
    public  float randomShowScrollLeft;
    public bool stateThereAnyway = false;

    // Use this for initialization
    void Start()
    {
        // With no delay pending and randomShowScrollLeft still 0, the first Update starts a scroll
        // at once, unless stateThereAnyway disables this component.
        showDelayTimeLeft = -20;
        HideAll();

        if (stateThereAnyway)
        {
            enabled = false;
            if (infoScrollTween.Length >0)
            infoScrollTween [Random.Range (0, infoScrollTween.Length* 100) % infoScrollTween.Length].SetTarget () ;
        }
    }

    void Update()
    {
        if (isScroll)
        {
            nextInfoLeftTime -= Time.deltaTime;
            if (nextInfoLeftTime <= 0)
            {
                ShowNextInfo();
            }
        }
        else
        {
            // The random restart counts only while no delayed start is pending.
            if (showDelayTimeLeft < -10)
            {
                if (randomShowScrollLeft <= 0)
                {
                    BeginScorll();
                }
                else
                {
                    randomShowScrollLeft -= Time.deltaTime;
                }
            }
        }
        // Only a countdown that has just crossed zero lands in the (-10, 0] window. BeginScorll
        // resets the value to -20, so it fires once and then stops counting.
        if (showDelayTimeLeft <= 0 && showDelayTimeLeft > -10)
        {
            BeginScorll();
        }
        else if (showDelayTimeLeft > -20) {
            showDelayTimeLeft -= Time.deltaTime;
        }
    }

    public void BeginScorllWithDelay(float delayTime)
    {
        showDelayTimeLeft = delayTime;
        enabled = true;
    }
    [ContextMenu("BeginScorll")]
    public void BeginScorll()
    {
        showDelayTimeLeft = -20;
        randomShowScrollLeft = Random.Range(randomShowScrollRandom.x, randomShowScrollRandom.y);
        isScroll = true;
        currentLoopInfoLeftCount = loopInfoCount;
        HideAll();
        // Starting at -1 makes ShowNextInfo's hide fall out of range and do nothing, and it then
        // shows item 0.
        currentInfoIndex = -1;
        ShowNextInfo();
        root.localScale = Vector3.one;
    }

    public void HideAll()
    {
        for (int j = 0; j < infoScrollTween.Length; j++)
        {
            ToggleInfo(j, false, false);
        }
    }

    public void ShowNextInfo()
    {
        // With the defaults of 2 and 1, each item stays for 3 seconds.
        nextInfoLeftTime = infoSingleDuration + infoTweenDuration;
        ToggleInfo(currentInfoIndex, false);
        // The index equals Length only on the call after the final pass, so this is where a finite
        // scroll ends.
        if (currentInfoIndex == infoScrollTween.Length)
        {
            EndScroll();
        }
        currentInfoIndex++;
        if (currentInfoIndex == infoScrollTween.Length)
        {
            if (loopInfoCount != -1)
            {
                currentLoopInfoLeftCount--;
            }
            if (loopInfoCount == -1
                || currentLoopInfoLeftCount > 0)
            {
                currentInfoIndex = currentInfoIndex % infoScrollTween.Length;
            }
            else {
                // For example, with 3 items and loopInfoCount 1, the count drops to 0 here. The
                // timer shrinks to one tween duration, so item 2 can finish hiding. The index
                // stays at 3, which makes the show below do nothing, and the next call ends the
                // scroll.
                nextInfoLeftTime = infoTweenDuration ;
            }
        }
        ToggleInfo(currentInfoIndex, true);
    }

    /// <summary>
    /// Returns the tween's duration plus its delay for the chosen direction. It returns 0 when the
    /// index is out of range or no tween is used.
    /// </summary>
    public float ToggleInfo(int targetIndex, bool showFlag, bool withTween = true)
    {
        float tempDelayTime = 0;
        if (targetIndex < 0
            || targetIndex > infoScrollTween.Length - 1)
        {
            return tempDelayTime;
        }

        if (showFlag)
        {
            if (withTween)
            {
                infoScrollTween[targetIndex].showTime = infoTweenDuration;
                infoScrollTween[targetIndex].Show();
                tempDelayTime = infoScrollTween[targetIndex].showTime + infoScrollTween[targetIndex].showDelayTime;
            }
            else
            {
                infoScrollTween[targetIndex].SetShow();
            }
        }
        else
        {
            if (withTween)
            {
                infoScrollTween[targetIndex].hideTime = infoTweenDuration;
                infoScrollTween[targetIndex].Hide();
                tempDelayTime = infoScrollTween[targetIndex].hideTime + infoScrollTween[targetIndex].hideDelayTime;
            }
            else
            {
                infoScrollTween[targetIndex].SetHide();
            }
        }
        return tempDelayTime;
    }

    public void ResumeScroll()
    {
        isScroll = true;
    }

    public void PauseScroll()
    {
        isScroll = false;
    }

    public void EndScroll()
    {
        currentPercentPosition = 0;
        isScroll = false;
        root.localScale = Vector3.zero;
    }
}
