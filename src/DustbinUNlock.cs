/*
 * Starts a purchase for the given id through the SDK and, when it succeeds, hands the stored
 * itemData to callBack.
 */
using System;
using GameDataEditor;

public class DustbinUNlock : ZallalinComponent
{
    public string purcharKey = string.Empty;
    public Action<GDEItemData> callBack;
    public GDEItemData itemData;

    public void Purchar(string id)
    {
        purcharKey = id;
        ZallalinSDK.Instance().BillItem(this, purcharKey);
    }

    public override void BuySucceeded()
    {
        callBack(itemData);
    }
}
