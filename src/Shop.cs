/*
 * Editor-driven setup for the shop's purchase buttons. GetCashButtons collects the child
 * BuyCashButtons in hierarchy order. FillInfos copies each parallel list entry into the button at
 * the same index and marks the last hotCount buttons as hot. GetInfos copies button values back
 * into the lists, then fills the buttons again. Back returns to the previous scene through
 * Loading, and WatchAddMoney plays a sound and adds to the user's money.
 */
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// 商店类
/// </summary>
public class Shop : MonoBehaviour
{
    public List<BuyCashButton> cashButtons=new List<BuyCashButton>();

    //resources
    public List<string> itemsPurchaseKey = new List<string>();
    public List<float> itemsPurchasePrice = new List<float>();
    public List<Sprite> itemsSprites = new List<Sprite>();
    public List<int> itemsAddCoinCount = new List<int>();
    public List<int> itemsTempAddCoinCount = new List<int>();
    public int hotCount = 2;//火热标识

    void Start ()
    {

	}
    [ContextMenu("GetCashButtons")]
    public void GetCashButtons()
    {
        cashButtons.Clear();
        cashButtons.AddRange(gameObject.GetComponentsInChildren<BuyCashButton>());

        cashButtons.Sort((a, b) =>
        {
            // Sorting by ascending sibling index makes the list order match the child order that
            // the parallel lists follow.
            return a.transform.GetSiblingIndex() - b.transform.GetSiblingIndex();
        });
    }

    [ContextMenu("FillInfos")]
    public void FillInfos()
    {
        // Every item list must have at least as many entries as there are buttons, or indexing
        // throws.
        for (int i = 0; i < cashButtons.Count; i++)
        {
            cashButtons[i].key = itemsPurchaseKey[i];
            cashButtons[i].price = itemsPurchasePrice[i];

            if (cashButtons[i].icon != null)
            {
                cashButtons[i].icon.sprite = itemsSprites[i];
                cashButtons[i].icon.SetNativeSize();
            }

            cashButtons[i].AddCoin = itemsAddCoinCount[i];

            cashButtons[i].tempAddCoin= itemsTempAddCoinCount[i];
            cashButtons[i].FillInfo();

            // With 6 buttons and a hotCount of 2, buttons 4 and 5 are marked hot.
            cashButtons[i].SetHotState(i >= cashButtons.Count - hotCount); //道具火热标识设定
        }
    }

    [ContextMenu("GetInfos")]
    public void GetInfos()
    {
        for (int i = 0; i < cashButtons.Count; i++)
        {
            // The lists are overwritten by index and never grown, so they must already be long
            // enough.
            itemsPurchaseKey[i] = cashButtons[i].key;
            itemsPurchasePrice[i] = cashButtons[i].price;
            itemsSprites[i] = cashButtons[i].icon.sprite;

            itemsAddCoinCount[i] = cashButtons[i].AddCoin;
            itemsTempAddCoinCount[i] = cashButtons[i].tempAddCoin;
        }

        FillInfos();
    }

	public void Back()
	{
		Loading.LoadScene(ChangeScene.lastSceneName, "Loading");
	}

	public void WatchAddMoney(int money = 10000)
	{
        MasterAudio.PlaySound("Buy");
		// Changes the in-memory user record; the amount defaults to 10000.
		Main.Sington().GetUserData().money += money;
	}

	void OnBuy1()
	{
	}

	void OnBuy2()
	{
	}

	void OnBuy3()
	{
	}

	void OnBuy4()
	{
	}

	void OnBuy5()
	{
	}

	void OnBuy6()
    {
	}
}
