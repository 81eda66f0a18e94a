/*
 * Checks the daily bonus window, which MenuScene.DailyBonus builds with five days paying 100 to
 * 500 coins. Host drives simulated time. The tests read the window's scale, the day markers and
 * the player's money, and they preload or save the two prefs the window keeps between launches.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>The window reads the day of the year and the streak it saved on the last day it paid
/// ("NowDay", "DailyBouns"); a later launch is set up by those saved values.</summary>
public class DailyBonusTests : MenuTest
{
    static void SavedLastDay(int daysAgo, int streak)
    {
        // Stores the day of the year as it was daysAgo days before now, so daysAgo 1 reads as
        // yesterday and daysAgo 0 as today.
        PlayerPrefs.SetInt("NowDay", DateTime.Now.AddDays(-daysAgo).DayOfYear);
        PlayerPrefs.SetInt("DailyBouns", streak);
    }

    [Fact]
    public void TheWindowOpensAfterASecondPaysTodaysCoinsAndCloses()
    {
        DailyBonusCtrl daily = MenuScene.DailyBonus();
        Host.Step();
        // After the first step the window is still at scale zero; it grows to full size
        // afterwards.
        Assert.Equal(Vector3.zero, daily.transform.localScale);

        Assert.True(Host.RunUntil(() => daily.transform.localScale == Vector3.one, 1.5f));
        Assert.Equal("TODAY", daily.list[0].day.text);
        Assert.True(daily.list[0].todayimage.activeSelf);
        Assert.False(daily.closeButton.activeSelf);
        // The money is still the starting 5000 when the window is fully open, so payment comes
        // later, at the same time the close button appears.
        Assert.Equal(5000, Money);

        Assert.True(Host.RunUntil(() => daily.closeButton.activeSelf, 1.5f));
        // 5000 plus list[0].coins, which is 100 * (0 + 1) = 100.
        Assert.Equal(5100, Money);
        Assert.True(daily.list[0].hasImage.enabled);
        Assert.False(daily.list[0].image.enabled);

        Click("Close");
        Host.Step();
        // Unity's overloaded == treats a destroyed component as equal to null, while Assert.Null
        // checks the real reference, so the test compares with == here.
        Assert.True(daily == null);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void OnTheSameDayNothingIsPaidAgain()
    {
        MenuScene.DailyBonus();
        Host.Run(2.5f);
        Assert.Equal(5100, Money);

        Relaunch();
        Assert.True(DailyBonusCtrl.IsGot());
        DailyBonusCtrl daily = MenuScene.DailyBonus();
        Host.Run(2.5f);
        Assert.Equal(5100, Money);
        Assert.True(daily.list[0].hasImage.enabled);
        Assert.False(daily.list[0].todayimage.activeSelf);
        Assert.False(daily.list[1].hasImage.enabled);
    }

    [Theory]
    [InlineData(1, 1, 2)]
    [InlineData(2, 2, 0)]
    [InlineData(1, 4, 0)]
    public void TheStreakMovesOnADayLaterAndStartsOverAfterAMissedDayOrTheLastDay(int daysAgo, int streak, int today)
    {
        SavedLastDay(daysAgo, streak);
        Assert.False(DailyBonusCtrl.IsGot());
        DailyBonusCtrl daily = MenuScene.DailyBonus();
        Host.Run(2.5f);

        // For the case (1, 1, 2), the saved streak 1 was yesterday, so today is index 2 and pays
        // 100 * 3 = 300, giving 5300. For (1, 4, 0), index 4 is the last of five days, so the
        // streak wraps to index 0.
        Assert.Equal(5000 + daily.list[today].coins, Money);
        Assert.Equal("TODAY", daily.list[today].day.text);
        for (int i = 0; i < daily.list.Length; i++)
            Assert.Equal(i <= today, daily.list[i].hasImage.enabled);
        Assert.Equal(today, PlayerPrefs.GetInt("DailyBouns"));
        Assert.True(DailyBonusCtrl.IsGot());
    }
}
