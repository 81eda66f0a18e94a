/*
 * Drives four garage badges for the current car: affordable locked containers, paints and tyres,
 * and an affordable upgrade, each also requiring the car to be unlocked. FreshState reads user
 * money and car data and sets the badges, then resets the countdown that Update runs, so
 * refreshing repeats every freshInterval seconds from the first frame.
 */
using UnityEngine;
using GameDataEditor;
using System.Collections.Generic;

public class GarageUnlockCheck : MonoBehaviour {
    public GameObject paintUnlockAvailable;
    public GameObject tyreUnlockAvailable;
    public GameObject upgradeAvailable;
    public GameObject containeAvailable;
    public Garage targetGarage;
    public float freshLeftTime;
    public float freshInterval = 0.2f;  //刷新检测间隔
    public GDEUserDataData userData;
    public GDECarData preCarData;
    public int preCoinCount = -1;

    public void FreshState() {
        freshLeftTime = freshInterval;
        userData = Main.Sington().GetUserData();
        preCarData = targetGarage.GetNowCar();
        preCoinCount = userData.money;
        containeAvailable.SetActive(CheckItemUnlock(preCarData.trashmaster_list,preCoinCount)&&preCarData.isunlcok);
        paintUnlockAvailable.SetActive(CheckItemUnlock(preCarData.paint_list,preCoinCount)&& preCarData.isunlcok);
        tyreUnlockAvailable.SetActive(CheckItemUnlock(preCarData.wheel_list, preCoinCount) && preCarData.isunlcok);
        upgradeAvailable.SetActive(CheckUpgrade(preCarData,preCoinCount)&&preCarData.isunlcok);
    }

    //检查是否能升级
    public bool CheckUpgrade(GDECarData targetCar,int coinCount) {
        bool result = false;
        // Level 5 is treated as the top level; e.g. level 3 with upDateMoney 500 and 600 coins
        // returns true.
        if (targetCar.nowLevel !=5) {
            if (coinCount >= targetCar.upDateMoney) {
                result = true;
            }
        }
        return result;
    }

    /// <summary>
    /// True if any locked item is affordable; e.g. locked items at 800 and 300 with 500 coins
    /// return true.
    /// </summary>
    bool CheckItemUnlock(List<GDEItemData> itemList,int coinCount) {
        bool result = false;
        for (int i = 0; i < itemList.Count; i++) {
            if (itemList[i].isunlcok==false) {
                if (coinCount>= itemList[i].money) {
                    result = true;
                }
            }
        }
        return result;
    }

    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	    // With the default interval of 0.2 s, the first frame drops 0 below zero and refreshes,
	    // and FreshState then sets 0.2 again; a negative value set from outside stops refreshing.
	    if (freshLeftTime>=0) {
            freshLeftTime -= Time.deltaTime;
            if (freshLeftTime <= 0) {
                FreshState();
            }
        }
	}
}
