/*
 * Builds the level select grid from the normal level ids, opening on the page of the user's
 * current level. Each icon gets its number and stars and is locked or unlocked, and a label shows
 * star progress toward endless mode.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class LevelSelect : MonoBehaviour
{
    public LevelListMaker maker;
    public SelectType1 pageSelect;
    public Text ShowNeedNum;

    // Use this for initialization
    void Start()
    {
        var ids = LevelIDManager.Manager.normalLevelIds;

        // Rounds up so a partial page counts: 25 ids at 12 per page give 3 pages.
        var totalPageCount = Mathf.CeilToInt((float)ids.Count / maker.GetPageCountPer());
        pageSelect.maxPage = totalPageCount;
        pageSelect.nowPage = maker.GetLevelPage(Main.Sington().GetUserData().nowlevel);
        var lists = maker.MakeList(ids.Count);

        for (int i = 0; i < lists.Count; i++)
        {
            // Assumes MakeList returns no more icons than there are ids.
            var data = Main.Sington().GetNowLevelData(ids[i]);
            // The shown number is the icon's position plus one, not the id.
            lists[i].GetComponent<LevelIcon>().level = i + 1;
            lists[i].GetComponent<LevelIcon>().starCount = data.nowStars;
            if (data.isunlcok == false)
            {
                lists[i].GetComponent<LevelIcon>().SetLock();
            }
            else
            {
                lists[i].GetComponent<LevelIcon>().SetUnLock();
            }
        }

        // Reads as current stars over the stars needed.
        ShowNeedNum.text = ModeInfo.GetSington().NowStarNumber() + "/" + Main.Sington().GetUserData().unlockStarsNumber;
    }

    public void Back()
    {
        Loading.LoadScene("Garage", "Loading");
    }

    public void ClickFreeModButton()
    {
        // Only shows a message; reaching the required stars unlocks nothing here.
        if (ModeInfo.GetSington().NowStarNumber() >= Main.Sington().GetUserData().unlockStarsNumber)
        {
            FreeModHit.ShowHit("ENDLESS MODE  has been unlocked !!!", 2);
        }
        else
        {
            FreeModHit.ShowHit("ENDLESS MODE won't be unlocked until you win 21 stars.", 2);
        }
    }
}
