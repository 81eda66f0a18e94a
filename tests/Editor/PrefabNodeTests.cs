/*
 * Exercises EasyPrefabNode's save and rebuild of mission node hierarchies, and the MissionNode run
 * logic on the rebuilt nodes. Each test first registers a generated prefab for each node type with
 * Host, then builds a scene inside Host.Build. GetNowData flattens the hierarchy into nodeList
 * entries holding type name, depth and extra data. LoadAsset followed by Host.Step replaces the
 * scene's nodes with nodes made from that list. The rebuilt transforms are then found by path, and
 * MissionStart and MissionComplete drive them to check jump, back, sequential and parallel
 * behaviour.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PrefabNodeTests : GameTest
{
    /// <summary>
    /// Loads the resource named after the node type, then renames and reparents the copy and
    /// returns its T component; the cast needs the load to give a GameObject.
    /// </summary>
    static T Node<T>(Transform parent, string name) where T : MissionNode
    {
        GameObject go = (GameObject)Object.Instantiate(Resources.Load(typeof(T).Name));
        go.name = name;
        go.transform.parent = parent;
        return go.GetComponent<T>();
    }

    // Each node prefab carries its asset name, as the editor's FreashAssetName sets it.
    static void RegisterNodePrefabs()
    {
        // In C# 5 and later each foreach pass gets a new loop variable, so each factory lambda
        // builds its own node type next to EasyPrefabNode.
        foreach (System.Type type in new[] { typeof(MissionNode), typeof(MClickMissionNode), typeof(CarShowNode) })
            Host.RegisterPrefab(type.Name, () => new GameObject(type.Name, typeof(EasyPrefabNode), type)).GetComponent<EasyPrefabNode>().FreashAssetName();
    }

    /// <summary>
    /// Transform.Find takes a slash-separated path relative to root, such as "Mission/Park"; if
    /// nothing is found it returns null and the GetComponent call then throws.
    /// </summary>
    static T Rebuilt<T>(Transform root, string path) where T : Component
    {
        return root.Find(path).GetComponent<T>();
    }

    [Fact]
    public void AMissionHierarchyIsSavedRebuiltAndStepsThroughItsJumps()
    {
        RegisterNodePrefabs();
        EasyPrefabNode tutorial = null;
        Host.Build(() =>
        {
            tutorial = new GameObject("Tutorial").AddComponent<EasyPrefabNode>();
            new GameObject("Lights").transform.parent = tutorial.transform;
            MissionNode mission = Node<MissionNode>(tutorial.transform, "Mission");
            mission.isParent = true;
            Node<MissionNode>(mission.transform, "Drive");
            MClickMissionNode park = Node<MClickMissionNode>(mission.transform, "Park");
            park.jumpType = MissionNode.JumpType.JUMP;
            park.JumpTo = 3;
            Node<MissionNode>(mission.transform, "Skip");
            Node<CarShowNode>(mission.transform, "Show").jumpType = MissionNode.JumpType.BACK;
        });

        tutorial.GetNowData();
        // Entries are named by prefab type, not by scene name, in depth-first order: Mission, then
        // its four children.
        Assert.Equal(new[] { "MissionNode", "MissionNode", "MClickMissionNode", "MissionNode", "CarShowNode" }, tutorial.nodeList.Select(n => n.name));
        // Lights has no node and so no entry; Mission is depth 0 and each of its children is depth
        // 1.
        Assert.Equal(new[] { 0, 1, 1, 1, 1 }, tutorial.nodeList.Select(n => n.depth));
        // Extra fields are stored as name and value strings, with the enum kept by its name.
        Assert.Contains(tutorial.nodeList[2].exData, d => d.Name == "jumpType" && d.value == "JUMP");

        // The saved nodes replace the scene's ones; other children stay.
        tutorial.LoadAsset();
        Host.Step();
        Assert.Equal(new[] { "Lights", "Mission" }, tutorial.transform.Cast<Transform>().Select(t => t.name));
        Transform root = tutorial.transform;
        MissionNode rebuilt = Rebuilt<MissionNode>(root, "Mission");
        Assert.Equal(new[] { "Drive", "Park", "Skip", "Show" }, rebuilt.transform.Cast<Transform>().Select(t => t.name));
        // JumpTo keeps its value 3 through the round trip in exData.
        Assert.Equal(3, Rebuilt<MClickMissionNode>(root, "Mission/Park").JumpTo);

        // A sequential parent starts its first child; each finished step jumps as it is set.
        MissionNode[] steps = rebuilt.transform.Cast<Transform>().Select(t => t.GetComponent<MissionNode>()).ToArray();
        rebuilt.MissionStart();
        Assert.True(steps[0].isActive);
        // The name gets a state suffix, here "--Running..." while the step is active.
        Assert.Equal("Drive--Running...", steps[0].name);
        steps[0].MissionComplete();
        Assert.True(steps[1].isActive);
        steps[1].MissionComplete();
        // JumpTo 3 counts sibling places from 0 (Drive 0, Park 1, Skip 2, Show 3), so Park goes
        // straight to Show and Skip is passed over.
        Assert.True(steps[3].isActive);
        Assert.False(steps[2].isActive);
        steps[3].MissionComplete();
        // BACK on Show moves one place back to Skip at index 2.
        Assert.True(steps[2].isActive);
        Assert.Equal("Show--Done", steps[3].name);
        Assert.IsType<CarShowNode>(steps[3]);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void ASavedHierarchyIsRebuiltWithItsPlacesDepthsAndData()
    {
        RegisterNodePrefabs();
        EasyPrefabNode route = null;
        Host.Build(() =>
        {
            route = new GameObject("Route").AddComponent<EasyPrefabNode>();
            MissionNode depot = Node<MissionNode>(route.transform, "Depot");
            depot.isParent = depot.isParallel = true;
            depot.transform.localPosition = new Vector3(1, 2, 3);
            depot.transform.localEulerAngles = new Vector3(0, 90, 0);
            depot.transform.localScale = new Vector3(2, 2, 2);
            MissionNode load = Node<MissionNode>(depot.transform, "Load");
            load.isAutoComplete = load.isCompleteParent = true;
            // A node that makes its own children is saved without them.
            CarShowNode unload = Node<CarShowNode>(depot.transform, "Unload");
            unload.GetComponent<EasyPrefabNode>().CreatBySelf = true;
            Node<MissionNode>(unload.transform, "Inner");
            Node<MissionNode>(route.transform, "Return");
        });

        route.GetNowData();
        // Depths run Depot 0, Load 1, Unload 1, Return 0; Inner has no entry because Unload has
        // CreatBySelf set.
        Assert.Equal(new[] { 0, 1, 1, 0 }, route.nodeList.Select(n => n.depth));
        // The flag is true for the first node entered at each level, here Depot and then Load.
        Assert.Equal(new[] { true, true, false, false }, route.nodeList.Select(n => n.isFirsrOfChild));
        route.LoadAsset();
        Host.Step();

        Transform root = route.transform;
        MissionNode depot2 = Rebuilt<MissionNode>(root, "Depot");
        Assert.Equal(new Vector3(1, 2, 3), depot2.transform.localPosition);
        // The angles come back as floats, so they are compared within a distance and not exactly.
        Assert.True((depot2.transform.localEulerAngles - new Vector3(0, 90, 0)).magnitude < 1e-3f);
        Assert.Equal(new Vector3(2, 2, 2), depot2.transform.localScale);
        Assert.True(depot2.isParallel);
        CarShowNode unload2 = Rebuilt<CarShowNode>(root, "Depot/Unload");
        // Inner is not rebuilt under Unload.
        Assert.Equal(0, unload2.transform.childCount);
        // Return keeps its place after Depot as child 1 of the root.
        Assert.Equal("Return", root.GetChild(1).name);

        // A parallel parent starts every child; the auto-complete one finishes its parent, which moves on.
        depot2.MissionStart();
        // Trace: the parallel start activates Load and Unload. Load completes itself and, with
        // isCompleteParent set, completes Depot, which is then named "--Done". Unload stays
        // active, and Return, Depot's next sibling, starts.
        Assert.False(depot2.isActive);
        Assert.Equal("Depot--Done", depot2.name);
        Assert.True(unload2.isActive);
        Assert.True(root.GetChild(1).GetComponent<MissionNode>().isActive);
        Assert.Empty(Host.Exceptions);
    }
}
