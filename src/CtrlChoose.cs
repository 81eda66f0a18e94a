/*
 * Lets the player pick one of three control schemes, stored as 0 to 2 under the "CtrlType"
 * preference. On first run, when nothing is stored, it shows the first-time panel and selects
 * scheme 0. Otherwise it shows the regular panel with the saved choice. Each choice marks its
 * indicator in yess and posts "FreshCtrlType" so any listening HUD can redraw.
 */
using UnityEngine;

public class CtrlChoose : MonoBehaviour
{
    public GameObject[] yess;

    public GameObject firstSetControlType;

    public GameObject hasSetControlType;

    public int nowChoose;

    private void Start()
    {
        // A default of -1 tells apart "never chosen" from a saved scheme 0.
        nowChoose = GetButtonType(-1);

        if (nowChoose == -1)
        {
            ToggleChooseControlType(true);
            Choose1();
            return;
        }
        ToggleChooseControlType(false);
        Freash();
    }

    private void ToggleChooseControlType(bool isFirstStartGame)
    {

        Debug.Log ( "Toggle Choose Control : " + isFirstStartGame);

        if (firstSetControlType != null)
        {
            firstSetControlType.gameObject.SetActive(isFirstStartGame);
        }
        
        if (hasSetControlType != null)
        {
            hasSetControlType.gameObject.SetActive(!isFirstStartGame);
        }
    }


    public static int GetButtonType(int defaultValue)
    {
        return PlayerPrefs.GetInt("CtrlType", defaultValue);
    }

    private void Freash()
    {
        for (int i = 0; i < yess.Length; i++)
        {
            yess[i].SetActive(false);
        }
        // nowChoose indexes yess directly, so yess needs at least three entries for Choose3.
        yess[nowChoose].SetActive(true);
        NotificationCenter.DefaultCenter.PostNotification(this, "FreshCtrlType");
    }

    public void Choose1()
    {
        nowChoose = 0;
        PlayerPrefs.SetInt("CtrlType", nowChoose);
        Freash();
    }

    public void Choose2()
    {
        nowChoose = 1;
        PlayerPrefs.SetInt("CtrlType", nowChoose);
        Freash();
    }

    public void Choose3()
    {
        nowChoose = 2;
        PlayerPrefs.SetInt("CtrlType", nowChoose);
        Freash();
    }
}
