/*
 * Builds a minimap panel by hand, with four limit points 100 from its middle, adds world points
 * for it to show as icons, and checks where the icons, the map and its centre end up after a short
 * run. The miniMap field set by BuildMap is what the assertions read. The last test instead loads
 * a level prefab through a registered "ingame" scene and checks which of the day and night images
 * is enabled.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MiniMapTests : GameTest
{
    MiniMap miniMap;

    static RectTransform Rect(string name, Transform parent, Vector3 position)
    {
        RectTransform rect = new GameObject(name, typeof(RectTransform)).GetComponent<RectTransform>();
        rect.SetParent(parent);
        rect.localPosition = position;
        return rect;
    }

    // The map panel: limits top, bottom, left and right at 100 from its centre.
    void BuildMap(float scale, bool follow)
    {
        miniMap = new GameObject("MiniMap", typeof(RectTransform)).AddComponent<MiniMap>();
        miniMap.points = new List<MiniMapPoint>();
        miniMap.center = Rect("Center", miniMap.transform, Vector3.zero);
        // Map hangs under Center, so a turn of the centre also turns the map.
        miniMap.map = Rect("Map", miniMap.center, Vector3.zero);
        miniMap.limits = new Transform[]
        {
            Rect("Top", miniMap.transform, new Vector3(0, 100, 0)), Rect("Bottom", miniMap.transform, new Vector3(0, -100, 0)),
            Rect("Left", miniMap.transform, new Vector3(-100, 0, 0)), Rect("Right", miniMap.transform, new Vector3(100, 0, 0)),
        };
        miniMap.scale = scale;
        miniMap.followPlayer = follow;
        miniMap.isAngleFollowPlayer = follow;
    }

    static MiniMapPoint Point(string name, Vector3 position, MiniMapPoint.MiniPointType type)
    {
        MiniMapPoint point = new GameObject(name).AddComponent<MiniMapPoint>();
        point.transform.position = position;
        point.type = type;
        return point;
    }

    [Fact]
    public void IconsFollowTheWorldAndTheMapTurnsWithThePlayer()
    {
        MiniMapPoint player = null, trashcan = null;
        MiniMapPointTrack marker = null;
        Host.Build(() =>
        {
            BuildMap(2, true);
            miniMap.centeroffset = new Vector2(5, 0);
            player = Point("Truck", new Vector3(10, 0, 20), MiniMapPoint.MiniPointType.Player);
            player.transform.eulerAngles = new Vector3(0, 90, 0);
            trashcan = Point("Trashcan", new Vector3(30, 0, 20), MiniMapPoint.MiniPointType.Other);
            marker = new GameObject("Marker").AddComponent<MiniMapPointTrack>();
            marker.currentTransform = Rect("Arrow", null, new Vector3(0, 0, 7));
            marker.keyWord = "Truck";
            marker.targetMapType = MiniMapPoint.MiniPointType.Player;
            marker.alwayTrack = true;
        });
        Host.Run(0.1f);

        // An icon sits at world x and z times scale plus centeroffset: the truck at (10, 20) with
        // scale 2 and offset (5, 0) gives (25, 40), and the trashcan at x 30 gives (65, 40).
        Approx.Near(new Vector2(25, 40), player.inMiniMapUI.rectTransform.anchoredPosition);
        Approx.Near(new Vector2(65, 40), trashcan.inMiniMapUI.rectTransform.anchoredPosition);
        // The player's heading of 90 turns the centre by 90 and the player's icon by 270, and the
        // map moves by the opposite of that icon's position, (-25, -40).
        Assert.Equal(270, player.inMiniMapUI.transform.localEulerAngles.z, 3);
        Approx.Near(new Vector2(-25, -40), miniMap.map.anchoredPosition);
        Assert.Equal(90, miniMap.center.localEulerAngles.z, 3);
        // The player's icon sits at the map's centre, where the tracking marker follows it.
        Approx.Near(Vector3.zero, player.inMiniMapUI.transform.position);
        Approx.Near(new Vector3(0, 0, 7), marker.currentTransform.position);

        player.transform.position = new Vector3(20, 0, 20);
        Host.Step();
        // Moving the truck to x 20 gives 20 × 2 + 5 = 45 for its icon and -45 for the map.
        Approx.Near(new Vector2(45, 40), player.inMiniMapUI.rectTransform.anchoredPosition);
        Approx.Near(new Vector2(-45, -40), miniMap.map.anchoredPosition);

        Image trashcanIcon = trashcan.inMiniMapUI;
        trashcan.enabled = false;
        Host.Step();
        // Disabling a point destroys its icon and drops it from points; the check is == null
        // because a destroyed Unity object compares equal to null only through that operator.
        Assert.True(trashcanIcon == null);
        Assert.Equal(new[] { player }, miniMap.points);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void AnIconOutsideTheMapIsHeldAtItsEdge()
    {
        MiniMapPoint far = null, hidden = null;
        Host.Build(() =>
        {
            BuildMap(1, false);
            far = Point("FarTrashcan", new Vector3(500, 0, 10), MiniMapPoint.MiniPointType.Other);
            hidden = Point("Hidden", new Vector3(0, 0, -300), MiniMapPoint.MiniPointType.Other);
            hidden.alwaysShow = false;
        });
        Host.Step();
        // With scale 1 and no following, the far can at world x 500, z 10 is held at the right
        // limit with y kept, (100, 10, 0); the hidden point, with alwaysShow off, is not held.
        Approx.Near(new Vector3(100, 10, 0), far.inMiniMapUI.transform.position);
        Approx.Near(new Vector3(0, -300, 0), hidden.inMiniMapUI.transform.position);

        // On a round map the icon is held on the circle through the limits.
        miniMap.useRange = true;
        Host.Step();
        Vector3 onCircle = far.inMiniMapUI.transform.position;
        // With useRange the icon keeps its direction and is pulled onto the radius-100 circle:
        // (500, 10) scaled by 100 / 500.1 gives about (99.98, 2.0).
        Assert.Equal(100, onCircle.magnitude, 2);
        Assert.True(onCircle.x > 99 && onCircle.y > 1);
        Assert.Empty(Host.Exceptions);
    }

    [Theory]
    [InlineData("DayMap", true)]
    [InlineData("NightMap", false)]
    public void TheLevelShowsTheDayOrTheNightMap(string levelMap, bool day)
    {
        Host.RegisterPrefab("Level/Level5", () =>
        {
            TrashcanCreator level = new GameObject("Level5").AddComponent<TrashcanCreator>();
            level.currentLevelMap = new GameObject(levelMap).AddComponent<LevelMap>();
            level.currentLevelMap.transform.SetParent(level.transform);
            return level.gameObject;
        });
        // nowlevel 5 matches the Level/Level5 prefab registered above; between the rows only the
        // LevelMap's name changes, DayMap or NightMap.
        Main.Sington().GetUserData().nowlevel = 5;
        Image dayMap = null, nightMap = null;
        Host.RegisterScene("ingame", () =>
        {
            BuildMap(1, false);
            dayMap = miniMap.dayMap = new GameObject("Day").AddComponent<Image>();
            nightMap = miniMap.nightMap = new GameObject("Night").AddComponent<Image>();
            CarParkGameRule rule = new GameObject("GameRule").AddComponent<CarParkGameRule>();
            rule.uiCtrl = new GameObject("Canvas").AddComponent<CarParkUICtrl>();
            rule.uiCtrl.gameMap = miniMap;
        });
        Host.LoadScene("ingame");
        Assert.Equal(day, dayMap.enabled);
        Assert.Equal(!day, nightMap.enabled);
    }
}
