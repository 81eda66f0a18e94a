/*
 * Checks that game events and clicks on the house-ad, social, rate and more-games buttons reach
 * the analytics tracker as recorded hits with the expected category and action text, and that with
 * no tracker an event is only logged as an error. The tracker comes from loading a registered
 * "Menu" scene, and the tests read GoogleAnalyticsV4.hits, whose last entry LastHit returns. Other
 * tests create two rounds of analytics objects with their keeper components and check that only
 * the newest round survives a frame, and check that adding level ids feeds the rate prompt counter
 * and the message box tip.
 */
using UnityEngine;
using Xunit;
using ZenmerexGames.Common;

public class AnalyticsAndSocialTests : ServiceTest
{
    /// <summary>
    /// Indexes Count - 1, so it throws when no hit has been recorded; read it only after an event
    /// was sent.
    /// </summary>
    static GoogleAnalyticsV4.EventHit LastHit
    {
        get { return GoogleAnalyticsV4.hits[GoogleAnalyticsV4.hits.Count - 1]; }
    }

    /// <summary>
    /// The scene factory must be registered before the load, so the tracker exists in "Menu", the
    /// name every hit below carries as its action.
    /// </summary>
    void LoadMenuWithTracker()
    {
        Host.RegisterScene("Menu", () => new GameObject("GAv4", typeof(GoogleAnalyticsV4)));
        Host.LoadScene("Menu");
    }

    [Fact]
    public void EventsReachTheTrackerWithTheComposedNamesUnlessTheItemSendsNone()
    {
        LoadMenuWithTracker();
        InterstitalHouseAdPanel panel = null;
        Host.Build(() =>
        {
            panel = new GameObject("HouseAdPanel").AddComponent<InterstitalHouseAdPanel>();
            panel.analyticsKeyWord = "Pause";
            panel.newGamePanelGameLink = "market://details?id=other.game";
        });

        panel.OnClickNewGame();
        Assert.Equal("HouseAdNewsPanel Pause_OnClickNewGame:market://details?id=other.game Clicked", LastHit.category);
        Assert.Equal("Menu", LastHit.action);
        AnalyticsEvent.LogUnlockItemSuccessEvent(AnalyticsEvent._vehicle, "car2", AnalyticsEvent._byCoins);
        Assert.Equal("Unlock Vehicle car2 ByCoins Success", LastHit.category);
        // With an empty second argument, nothing follows "Show Menu" in the category.
        AnalyticsEvent.LogUnlockGameModeShowMenu("Free", string.Empty);
        Assert.Equal("GameModeFree Show Menu", LastHit.category);

        // With sendAnalyticsEvnet off, the click must add no hit, so the count stays at the three
        // sent above.
        panel.sendAnalyticsEvnet = false;
        panel.OnClickNewGame();
        Assert.Equal(3, GoogleAnalyticsV4.hits.Count);
    }

    [Fact]
    public void WithoutATrackerAnEventIsOnlyLoggedAsAnError()
    {
        // No tracker scene is loaded in this test, so the event has no tracker to reach.
        AnalyticsEvent.LogItemClickEvent(AnalyticsEvent._freeCoin);

        Assert.Empty(GoogleAnalyticsV4.hits);
        Assert.Contains("Error: Null Google Analytics Instance", Host.Log);
    }

    [Fact]
    public void TheKeepersKeepOnlyTheNewestAnalyticsObject()
    {
        GameObject[] v3 = new GameObject[2], v4 = new GameObject[2];
        // Each lambda reads the shared loop variable i, so the arrays fill correctly only because
        // Host.Build runs the lambda before i advances.
        for (int i = 0; i < 2; i++)
            Host.Build(() =>
            {
                v3[i] = new GameObject("GAv3", typeof(GoogleAnalyticsV3), typeof(KeepGAv3Single));
                v4[i] = new GameObject("GAv4", typeof(GoogleAnalyticsV4), typeof(KeepGoogleAnalyticsSingle));
            });
        // One step lets the keeper components act; the first round is destroyed and the survivors
        // carry the "_2" name.
        Host.Step();

        // Unity's == reports a destroyed object as null, which is why == null is used here instead
        // of Assert.Null.
        Assert.True(v3[0] == null && v4[0] == null);
        Assert.Equal("GAv3_2", v3[1].name);
        Assert.Equal("GAv4_2", v4[1].name);
        Assert.Same(v3[1].GetComponent<KeepGAv3Single>(), KeepGAv3Single.KeepGAv3SingleInstance);
        Assert.Same(v4[1].GetComponent<KeepGoogleAnalyticsSingle>(), KeepGoogleAnalyticsSingle.KeepGoogleAnalyticsSingleInstance);
        Assert.Single(Object.FindObjectsOfType<GoogleAnalyticsV4>());
        Assert.Same(v4[1].GetComponent<GoogleAnalyticsV4>(), GoogleAnalyticsV4.getInstance());
    }

    [Fact]
    public void SocialRateAndMoreGamesButtonsOpenTheirPagesAndLogTheClick()
    {
        LoadMenuWithTracker();
        FaceBookButton facebook = null;
        TwitterButton twitter = null;
        RatemeButton rate = null;
        MoreGameButton more = null, publisher = null;
        Host.Build(() =>
        {
            facebook = Ui<FaceBookButton>("Facebook");
            twitter = Ui<TwitterButton>("Twitter");
            rate = Ui<RatemeButton>("Rate");
            more = Ui<MoreGameButton>("More");
            more.analyticsKeyWord = "Menu";
            publisher = Ui<MoreGameButton>("Publisher");
            publisher.showPublisherPage = true;
        });

        // PointerUp sends a pointer-up event, not a click, so these buttons must act on release.
        PointerUp(facebook);
        PointerUp(twitter);
        PointerUp(rate);
        PointerUp(more);
        PointerUp(publisher);

        // Only the two social buttons open URLs through the host; the rate and more-games clicks
        // are checked on their singletons instead.
        Assert.Equal(new[] { "https://www.facebook.com/ExampleGameStudio", "https://twitter.com/examplestudio" }, Host.OpenedUrls);
        Assert.Equal(1, Singleton<ZenmerexGames.Rateme.RatemeHandler>.GetInstance().gamePageOpenCount);
        Assert.True(Singleton<ZenmerexGames.MoreGames.MoreGamesManager>.GetInstance().shown);
        Assert.Equal(1, Singleton<ZenmerexGames.MoreGames.MoreGamesManager>.GetInstance().publisherPageOpenCount);
        // The publisher button has no analyticsKeyWord, so its category starts with a space; both
        // more-games categories keep the double space before "Button".
        Assert.Equal(new[] { "Click FaceBook Button", "Click Twitter Button", "Click Rateme Button",
            "Menu Click OpenMoreGames  Button --> Publish Page ? False", " Click OpenMoreGames  Button --> Publish Page ? True" },
            GoogleAnalyticsV4.hits.ConvertAll(h => h.category));
        Assert.True(GoogleAnalyticsV4.hits.TrueForAll(h => h.action == "Menu"));
    }

    [Fact]
    public void AddLevelIdCountsANewLevelForTheRatePromptAndShowsTheTip()
    {
        MessageBox box = BuildMessageBox();
        CarParkGameRule rule = null;
        Host.Build(() =>
        {
            GameObject holder = new GameObject("GameRule");
            // The holder is inactive, so the component is added without its Awake running before
            // AddLevelId is called.
            holder.SetActive(false);
            rule = holder.AddComponent<CarParkGameRule>();
        });

        // Two calls must count as two played levels for the rate prompt.
        rule.AddLevelId();
        rule.AddLevelId();

        Assert.Equal(2, WelbeVel.Rateme.RatemeLevelHandler.PlayedLevelCount());
        Assert.Equal("Show Button", MessageOf(box));
    }
}
