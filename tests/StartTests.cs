/*
 * Exercises the game's startup pieces through the Host harness that GameTest provides: the data
 * tables reached through Main.Sington, scene loading through a Loading scene, the Escape-driven
 * exit dialog, and NotificationCenter delivery. Each test registers any scenes or prefabs it needs
 * with Host, triggers the code, then steps or runs the host until the expected state appears.
 */
using System.Collections;
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void DataTableLoadsAndAChangeSurvivesARestart()
    {
        Main main = Main.Sington();
        Assert.Equal("car1", main.GetNowCarData().Key);
        Assert.Equal(0, main.GetUserCarIndex());
        // The 43 rows here pair with AMissingLevelRowGivesNull, where level 43 is found and 44 is
        // not.
        Assert.Equal(43, main.GetKeysBySchema("LevelData").Count);
        // The money is changed only in memory, so the assert after Restart passes only if user
        // data carries over the restart.
        main.GetUserData().money = 1234;

        Host.Restart();

        Assert.Equal(1234, Main.Sington().GetUserData().money);
    }

    [Fact]
    public void AMissingLevelRowGivesNull()
    {
        Assert.NotNull(Main.Sington().GetNowLevelData(43));
        Assert.Null(Main.Sington().GetNowLevelData(44));
    }

    [Fact]
    public void LoadingReachesTheNamedSceneThroughTheLoadingScene()
    {
        // The factory fills in the Loading component's tips, car transform and end position when
        // the Loading scene is built.
        Host.RegisterScene("Loading", () =>
        {
            Loading loading = new GameObject("Loading").AddComponent<Loading>();
            loading.tips = new[] { new GameObject("Tip1"), new GameObject("Tip2") };
            loading.carTrasnform = new GameObject("Car", typeof(RectTransform)).GetComponent<RectTransform>();
            loading.carEndPosition = new Vector3(600, 0, 0);
        });
        Loading.LoadScene("Garage", "Loading");

        // The intermediate Loading scene must appear before Garage does.
        Assert.True(Host.RunUntil(() => Application.loadedLevelName == "Loading", 5));
        Assert.True(Host.RunUntil(() => Application.loadedLevelName == "Garage", 10));
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void EscapeOpensTheExitDialogAndClosesItAgain()
    {
        Host.RegisterPrefab("ExitGame", () => new GameObject("ExitGame", typeof(ExitGame)));
        Host.LoadScene("Cover");
        Main.Sington();
        Host.Step();

        Host.KeyDown(KeyCode.Escape);
        Host.Step();
        Assert.True(ExitGame.Exsit());
        Assert.NotNull(GameObject.Find("ExitGame"));

        // A second Escape is expected to close the dialog, and a third reopens it so Yes can be
        // tested.
        Host.KeyDown(KeyCode.Escape);
        Host.Step();
        Assert.False(ExitGame.Exsit());

        Host.KeyDown(KeyCode.Escape);
        Host.Step();
        ExitGame.GetInstance().Yes();
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void EscapeDoesNothingInTheGame()
    {
        Host.RegisterPrefab("ExitGame", () => new GameObject("ExitGame", typeof(ExitGame)));
        // The prefab is the same as in the Cover test, so the dialog's absence comes from the
        // ingame scene.
        Host.LoadScene("ingame");
        Main.Sington();
        Host.KeyDown(KeyCode.Escape);
        Host.Step();
        Assert.False(ExitGame.Exsit());
    }

    class Listener : MonoBehaviour
    {
        public NotificationCenter.Notification received;

        void Awake()
        {
            // The center is expected to call the private method with the same name as the
            // notification.
            NotificationCenter.DefaultCenter.AddObserver(this, "Ping");
        }

        void Ping(NotificationCenter.Notification note)
        {
            received = note;
        }
    }

    [Fact]
    public void ANotificationReachesAPrivateHandlerWithSenderAndData()
    {
        Listener listener = new GameObject("Listener").AddComponent<Listener>();
        Transform sender = new GameObject("Sender").transform;
        Hashtable data = new Hashtable { { "key", 1 } };

        // No Host.Step follows, so delivery must happen before PostNotification returns.
        NotificationCenter.DefaultCenter.PostNotification(sender, "Ping", data);

        Assert.Same(sender, listener.received.sender);
        Assert.Equal(1, listener.received.data["key"]);
    }
}
