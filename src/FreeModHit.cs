using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A short message on screen, such as endless mode being unlocked. The scene's instance registers
/// itself in Awake. hitText should sit on a child, so this object stays active to hide it again.
/// </summary>
public class FreeModHit : MonoBehaviour
{
    static FreeModHit sington;

    public Text hitText;

    // Real seconds left before the message hides.
    float showTime;

    void Awake()
    {
        sington = this;
        hitText.gameObject.SetActive(false);
    }

    /// <summary>
    /// Logs the text and shows it for time seconds. The time runs in real seconds, so the message
    /// also hides while the game is paused. Without an instance in the scene it is only logged.
    /// </summary>
    public static void ShowHit(string text, float time = 2)
    {
        Debug.Log(text);
        if (sington == null)
        {
            return;
        }

        sington.hitText.text = text;
        sington.hitText.gameObject.SetActive(true);
        sington.showTime = time;
    }

    void Update()
    {
        if (showTime > 0)
        {
            showTime -= Time.unscaledDeltaTime;
            if (showTime <= 0)
            {
                hitText.gameObject.SetActive(false);
            }
        }
    }
}
