/*
 * Drives a progress bar: Init sets the maximum and target, and FreshInfo sets the current value
 * and updates the label, the fill image, the current pole, and the tint from the clamped percent.
 * Each frame, Update shows warningImage while currentPercent lies within warningFillValue's x..y
 * range and hides it otherwise by scaling it to zero. While the warning shows, warningTimeLeft
 * counts down and plays warningTween when it reaches zero. Init must run with a nonzero maximum
 * before FreshInfo is called on its own, because both divide by maxSlot.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImageSlot : MonoBehaviour
{
    public string head;
    public bool onlyShowTotal;
    public string middle = "/";
    public string trail = "t";
    public string strFormat = "f0";
    public Text text;
    public float maxSlot;
    public float targetSlot;
    public float currentSlot;


    public Image currentImage;
    public Image targetImage;
    public Image colorChangeImage;
    public Color normalColor;
    public Color warningColor;
    public float currentPercent;


    public Image targetPoleImage;//the target point image
    public Image currentPoleImage;//current pole image
    public Vector3 targetPoleStartLocalPosition;//the pole start local position
    public Vector3 targetPoleEndLocalPosition;//the pole end local position

    public float warningTimeLeft = 2f;


    public Image warningImage;
    public UITween  warningTween ;
    public Vector2 warningFillValue;

    void Start()
    {
        // Start shortens the warning delay to 0.2 seconds on any level other than 2, as read from
        // the user data's nowlevel.
        if (Main.Sington().GetUserData().nowlevel!=2)
        {
            warningTimeLeft = 0.2f;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (currentPercent >= warningFillValue.x
            && currentPercent <= warningFillValue.y)
        {
            ToggleWarning(true);
        }
        else
        {
            ToggleWarning(false);
        }
    }


    void ToggleWarning(bool warnFlag)
    {
        if (warningImage == null)
        {
            return;
        }
        if (warnFlag)
        {
            if (warningImage.rectTransform.localScale != Vector3.one)
            {
                warningImage.rectTransform.localScale = Vector3.one;
            }
            // The countdown runs only on warning frames and is never reset. The tween is tried
            // just once, in the frame the countdown crosses zero, and only if it is not already
            // tweening.
            if (warningTimeLeft > 0)
            {
                warningTimeLeft -= Time.deltaTime;
                if (warningTimeLeft <= 0)
                {
                    if (warningTween != null && !warningTween.isTweening)
                    {
                        warningTween.Show();
                    }
                }
            }
        }
        else
        {
            if (warningImage.rectTransform.localScale != Vector3.zero)
            {
                warningImage.rectTransform.localScale = Vector3.zero;
            }
        }
    }


    /// <summary>
    /// maxSlot must be nonzero, since the fills divide by it. FreshInfo(0) runs after maxSlot and
    /// targetSlot are assigned, so its text and percent use the new values.
    /// </summary>
    public void Init(float max, float target)
    {
        currentSlot = 0;
        maxSlot = max;
        targetSlot = target;
        FreshInfo(0);
        if (targetImage != null)
        {
            targetImage.fillAmount = targetSlot / maxSlot;
        }
        // The target pole sits at the target position.
        if (targetPoleImage != null)
        {
            targetPoleImage.rectTransform.localPosition = Vector3.Lerp(targetPoleStartLocalPosition, targetPoleEndLocalPosition, targetSlot / maxSlot);
        }
    }

    public void FreshInfo(float currentValue)
    {
        currentSlot = currentValue;
        // The percent is current over maxSlot, not over targetSlot, clamped to 0..1. For example,
        // current 30 of max 40 gives 0.75 and current 50 gives 1. Update reads this value for the
        // warning range.
        currentPercent = Mathf.Clamp01(currentSlot / maxSlot);
        if (text != null)
        {
            // With head empty, strFormat f0, middle / and trail t, current 12 and target 20 give
            // 12/20t, while onlyShowTotal gives 20t.
            if (onlyShowTotal)
                text.text =  targetSlot.ToString (strFormat) + trail;
            else
                text.text =  head +  currentSlot.ToString(strFormat) + middle + targetSlot.ToString(strFormat) + trail;
        }
        if (currentImage != null)
        {
            currentImage.fillAmount = currentPercent;
        }
        if (currentPoleImage != null)
        {
            currentPoleImage.rectTransform.localPosition = Vector3.Lerp(targetPoleStartLocalPosition, targetPoleEndLocalPosition, currentPercent);
        }
        if (colorChangeImage != null)
        {
            // The tint moves from normalColor at 0 percent to warningColor at 1.
            colorChangeImage.color = Color.Lerp(normalColor, warningColor, currentPercent);
        }
    }
}
