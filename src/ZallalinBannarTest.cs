/*
 * Test screen for an AdMob banner. Start fills each FoldItem with the names of the banner size and
 * layout enums and preselects the loader's current values. The change handlers parse a FoldItem's
 * Value back into the enum, store it on the loader and reload the banner. Other buttons show an
 * interstitial or close and reload the banner.
 */
using System.Collections.Generic;
using GameDataEditor;

using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;


public class ZallalinBannarTest : MonoBehaviour {
    public ZallalinAdMobBanner admobBannerLoader;
    public FoldItem[] sizeTypeItemList;
    public FoldItem[] layoutTypeItemList;

    void Start() {
        List<string> enumStringSizeTypeList = GetEnumStringList(typeof(AdmobAd.BannerAdType));
        List<string> layoutTypeStringList = GetEnumStringList(typeof(AdmobAd.AdLayout));
        for (int i = 0; i < sizeTypeItemList.Length; i++)
        {
            sizeTypeItemList[i].Init(enumStringSizeTypeList, admobBannerLoader.bannerType.ToString());
        }
        for (int i = 0; i < layoutTypeItemList.Length; i++)
        {       
            layoutTypeItemList[i].Init(layoutTypeStringList, admobBannerLoader.adLayoutPosition.ToString());
        }
    }	
	// Update is called once per frame
	void Update () {	
	}
    public void ChangeSizeType(FoldItem changeItem)
    {
        try
        {
            // Enum.Parse throws on any string that is not a member name, such as the FoldItem
            // placeholder. The catch logs the error, and the loader keeps its previous type and
            // banner.
            AdmobAd.BannerAdType changeBannerType = (AdmobAd.BannerAdType)Enum.Parse(typeof(AdmobAd.BannerAdType), changeItem.Value);
            admobBannerLoader.bannerType = changeBannerType;
            admobBannerLoader.LoadBannerAd();
        }
        catch(Exception e)
        {
            Debug.LogError(e.Message);
        }

    }
    public void ChangeLayoutPosition(FoldItem changeItem)
    {
        try
        {
            AdmobAd.AdLayout changeLayout = (AdmobAd.AdLayout)Enum.Parse(typeof(AdmobAd.AdLayout), changeItem.Value);
            admobBannerLoader.adLayoutPosition = changeLayout;
            admobBannerLoader.LoadBannerAd();
        }
        catch(Exception e)
        {
            Debug.LogError(e.Message);
        }

    }

    public List<string> GetEnumStringList(Type enumType)
    {
        // The public static fields of an enum type are its named constants, so this yields the
        // member names that Enum.Parse accepts back.
        FieldInfo[] fields = enumType.GetFields(BindingFlags.Public | BindingFlags.Static);
        List<string> enumStringList = new List<string>();
        for (int i = 0; i < fields.Length; i++)
        {
            enumStringList.Add(fields[i].Name);
        }
        return enumStringList;
    }

    public void ShowAd()
    {
        ZallalinSDK.Instance().ShowInterstisialAdmob(string.Empty);
    }

    public void CloseBannerAd()
    {
        admobBannerLoader.CloseBanner();
    }

    public void ShowBannerAd()
    {
        admobBannerLoader.LoadBannerAd();
    }
}
