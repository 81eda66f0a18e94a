using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>A fresh launch for the service tests: the engine's ad service and the SDK singletons start
/// afresh. Builders for the objects these scenes share.</summary>
public abstract class ServiceTest : GameTest
{
    protected ServiceTest()
    {
        Advertisement.TestAdReady = false;
        Advertisement.shownZones.Clear();
        foreach (WelbeVel.MoreGames.MoreGamesManager more in new WelbeVel.MoreGames.MoreGamesManager[] {
            WelbeVel.Common.Singleton<WelbeVel.MoreGames.MoreGamesManager>.GetInstance(),
            ZenmerexGames.Common.Singleton<ZenmerexGames.MoreGames.MoreGamesManager>.GetInstance() })
        {
            more.shown = false;
            more.publisherPageOpenCount = 0;
            more.ShowEventHandler.RemoveAllListeners();
            more.CloseEventHandler.RemoveAllListeners();
        }
        foreach (WelbeVel.Rateme.RatemeHandler rate in new WelbeVel.Rateme.RatemeHandler[] {
            WelbeVel.Rateme.RatemeHandler.GetInstance(), ZenmerexGames.Common.Singleton<ZenmerexGames.Rateme.RatemeHandler>.GetInstance() })
        {
            rate.promptShown = false;
            rate.gamePageOpenCount = 0;
        }
    }

    /// <summary>Sets a serialized private field, as the scene file does.</summary>
    protected static void SetField(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }

    protected static void PointerUp(Component target)
    {
        ExecuteEvents.Execute(target.gameObject, new PointerEventData(EventSystem.current), ExecuteEvents.pointerUpHandler);
    }

    protected static T Ui<T>(string name, Transform parent = null) where T : Component
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        go.transform.SetParent(parent, false);
        return go.GetComponent<T>() ?? go.AddComponent<T>();
    }

    /// <summary>A button wired in the scene to an action of the screen.</summary>
    protected static Button ButtonTo(string name, Action onClick, Transform parent = null)
    {
        Button button = Ui<Button>(name, parent);
        button.onClick.AddListener(() => onClick());
        return button;
    }

    /// <summary>The SDK object of the first scene with the ad handler and the analytics tracker beside it.</summary>
    protected static ZallalinSDK BuildSdk()
    {
        Host.RegisterPrefab("Unibill", () => new GameObject("Unibill", typeof(UnibillDemo)));
        ZallalinSDK sdk = null;
        Host.Build(() =>
        {
            sdk = new GameObject("ZallalinSDK").AddComponent<ZallalinSDK>();
            new GameObject("AdsHandler", typeof(AdsHandler));
            new GameObject("GAv4", typeof(GoogleAnalyticsV4));
        });
        return sdk;
    }

    /// <summary>The message box of the screens, active in the scene so that MessageBox.Instance finds it.</summary>
    protected static MessageBox BuildMessageBox()
    {
        MessageBox box = null;
        Host.Build(() =>
        {
            box = Ui<MessageBox>("MessageBox");
            foreach (string button in new[] { "ok", "yes", "no", "cancel" })
            {
                Button b = Ui<Button>(button, box.transform);
                b.onClick.AddListener(() => box.OnButtonClick(b));
                SetField(box, button + "Button", b);
                if (button != "cancel")
                    SetField(box, button + "ButtonText", Ui<Text>("Text", b.transform));
            }
            SetField(box, "messageText", Ui<Text>("Message", box.transform));
        });
        return box;
    }

    protected static string MessageOf(MessageBox box)
    {
        return box.transform.Find("Message").GetComponent<Text>().text;
    }

    protected static Button BoxButton(MessageBox box, string name)
    {
        return box.transform.Find(name).GetComponent<Button>();
    }
}
