/*
 * Shows the user's money in a Text label by polling it every half second. The label is rewritten
 * only when the amount has changed, and the cached count starts at -1 so the first poll always
 * writes. When useSeparatedDot is on, the digits are grouped with a separator. OnShop opens the
 * shop scene.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Coins : MonoBehaviour {

    public Text text;

    public string oldString;
    public string newString;
    public bool useSeparatedDot = true;
    public int separatedCount = 3;
    public string separatedChar = ",";
    public int oldCoinCount = -1;

    void Start () {
        InvokeRepeating("FreashCoins", 0.01f, 0.5f);
	}
	
    [ContextMenu("FreashCoins")]
	void FreashCoins()
    {
        if (oldCoinCount == Main.Sington().GetUserData().money){
            return;
        }

        oldCoinCount = Main.Sington().GetUserData().money;
        oldString = string.Empty + Main.Sington().GetUserData().money;
        text.text = oldString;

        if (useSeparatedDot){
            SeparatedNumber();
        }
    }

    [ContextMenu("SeparatedNumber")]
    public void SeparatedNumber()
    {
        newString = ToSeparatedNumber(oldString, separatedCount, separatedChar);
        text.text = newString;
    }

    static public string ToSeparatedNumber(string targetString, int targetSeparatedCount = 3, string targetSeparatedString = ",")
    {
        string resultString = targetString;

        int digitCount = 0;
        int dotIndex = targetString.LastIndexOf(".");

        if (dotIndex == -1)
        {
            dotIndex = targetString.Length;
        }

        // Walks left from the decimal point or the string end, counting digits, and inserts the
        // separator before position i after each full group. Later indices are smaller, so the
        // insertion does not shift them. Example: "1234567" with groups of 3 gets inserts at i=4
        // and then i=1, giving "1,234,567". The i != 0 check prevents a leading separator, as in
        // "123456".
        for (int i = dotIndex - 1; i >= 0; i--)
        {
            digitCount++;

            if (digitCount % targetSeparatedCount == 0 && digitCount != 0 && i != 0)
            {
                Debug.Log("temp : " + digitCount.ToString() + " Index : " + i.ToString());
                resultString = resultString.Insert(i, targetSeparatedString);
            }
        }
        Debug.Log("OldCount");
        return resultString;
    }

    public void OnShop()
    {
        ChangeScene.StartChange("Shop", 2);
    }
}
