/*
 * Counts Escape presses. On the thirtieth press it sets the user's money to 999999999 and unlocks
 * levels 1 through 40, and it stops counting after that, so this happens once.
 */
using UnityEngine;

public class UnlockAll : MonoBehaviour {

    public int currentBackPressCount = 0;

    void Start () {
	
	}
    static void UNlockAllData()
    {
        Main.Sington().GetUserData().money = 999999999;
        for (int i = 1; i <=40; i++)
        {
            Main.Sington().GetNowLevelData(i).isunlcok = true;
        }
    }
	void Update () {
        if (currentBackPressCount < 30)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                currentBackPressCount++;
            }
            if (currentBackPressCount >= 30)
            {
                UNlockAllData();
            }
        }
	}
}
