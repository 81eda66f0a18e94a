/*
 * Runs each transform helper component through its editor command and checks the resulting
 * position, rotation or scale against worked numbers. The objects are built inside Host.Build, and
 * each command is called by its menu name through EditorMenu.Run. Near compares vectors within
 * 0.001, so small float error from rotations does not fail a check. The second test covers snap
 * rounding of negative values and a zero snap unit.
 */
using System;
using UnityEngine;
using Xunit;

public class TransformToolTests : GameTest
{
    /// <summary>
    /// Compares by the length of the difference vector, and the failure message shows both vectors.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual)
    {
        Assert.True((expected - actual).magnitude < 1e-3f, "expected " + expected + " but was " + actual);
    }

    /// <summary>
    /// A null parent leaves the object at the scene root, so localPosition is then its world
    /// position.
    /// </summary>
    static GameObject Child(Transform parent, string name, Vector3 localPosition)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        go.transform.localPosition = localPosition;
        return go;
    }

    [Fact]
    public void EachToolMovesRotatesOrScalesAsItsCommandSays()
    {
        // SetGroundPosition is looked up by name in LevelMap's assembly and added by Type, so it
        // is handled as a Component and its groundLayer field is set through EditorMenu.Set.
        Type groundType = typeof(LevelMap).Assembly.GetType("SetGroundPosition");
        TransformAdjust adjust = null;
        PivotBottomOffset pivot = null;
        SnapTransformValue snap = null;
        AnchorLocalPosition anchor = null;
        AnchorPositionToParent toParent = null;
        GridSetPosition grid = null;
        Component ground = null;
        TransformLocationPair truck = null;
        Host.Build(() =>
        {
            adjust = new GameObject("Adjusted").AddComponent<TransformAdjust>();
            adjust.transform.rotation = Quaternion.Euler(0, 90, 0);
            adjust.adjustValue = new Vector3(0, 0, 2);

            pivot = new GameObject("Rock").AddComponent<PivotBottomOffset>();
            pivot.gameObject.AddComponent<MeshFilter>().sharedMesh = new Mesh { vertices = new[] { new Vector3(0, -0.5f, 0), new Vector3(0, 1, 0) } };
            pivot.transform.position = new Vector3(0, 3, 0);

            snap = new GameObject("Snapped").AddComponent<SnapTransformValue>();
            snap.transform.localPosition = new Vector3(7.6f, 2.4f, 1.2f);
            snap.transform.localRotation = Quaternion.Euler(0, 47, 0);
            snap.transform.localScale = new Vector3(1.3f, 1, 1);
            snap.localPositionSnapUnit = new Vector3(5, 1, 0);
            snap.localRotationSnapUnit = new Vector3(0, 45, 0);
            snap.localScaleSnapUnit = new Vector3(0.5f, 0, 0);

            anchor = Child(new GameObject("Base").transform, "Anchored", new Vector3(4, 2, 6)).AddComponent<AnchorLocalPosition>();
            anchor.anchorValue = new Vector3(0, 1, 0);
            Child(anchor.transform, "Sign", new Vector3(1, 0, 0));
            toParent = Child(new GameObject("Holder").transform, "Offset", new Vector3(5, 0, 0)).AddComponent<AnchorPositionToParent>();
            Child(toParent.transform, "Pole", new Vector3(0, 1, 0));

            grid = new GameObject("Grid").AddComponent<GridSetPosition>();
            for (int i = 0; i < 8; i++)
                Child(grid.transform, "Cell" + i, Vector3.zero);

            // A ground box with its top at y 0, and a crate that has its own collider.
            GameObject floor = new GameObject("Floor", typeof(BoxCollider));
            floor.GetComponent<BoxCollider>().size = new Vector3(20, 1, 20);
            floor.transform.position = new Vector3(0, -0.5f, 10);
            ground = new GameObject("Crate", typeof(BoxCollider)).AddComponent(groundType);
            ground.transform.position = new Vector3(0, 0.8f, 10);
            EditorMenu.Set(ground, "groundLayer", (LayerMask)1);

            // Two fixed gates and a truck that snaps to the nearest one on the ground plane.
            foreach (float x in new[] { 10f, 30f })
                Child(null, "Gate", new Vector3(x, 0, 0)).AddComponent<TransformLocationPair>();
            truck = Child(null, "Truck", new Vector3(24, 5, 1)).AddComponent<TransformLocationPair>();
            truck.targetLocationType = TransformLocationPair.LocationType.DynamicLocation;
            truck.locationKeyWords = "Gate";
        });

        // Adds along its own axes (turned 90 degrees, its forward is world +X), then multiplies the scale.
        EditorMenu.Run(adjust, "Adjust");
        // Trace: a yaw of 90 turns local +Z into world +X, so adding (0,0,2) along local axes
        // lands at (2,0,0).
        Near(new Vector3(2, 0, 0), adjust.transform.position);
        adjust.targetProperties = TransformProperties.Scale;
        adjust.targetCaculation = TransformAdjustCalculation.multiply;
        adjust.adjustValue = new Vector3(2, 3, 1);
        EditorMenu.Run(adjust, "Adjust");
        // The scale (1,1,1) is multiplied component by component by (2,3,1).
        Near(new Vector3(2, 3, 1), adjust.transform.localScale);

        EditorMenu.Run(pivot, "CaculateOffset");
        Assert.Equal(-0.5f, pivot.lowest);
        // Trace: the lowest vertex has y -0.5, and the offset is position y 3 minus -0.5, which is
        // 3.5.
        Assert.Equal(3.5f, pivot.offset);
        EditorMenu.Run(pivot, "SetGroudPosition");
        // A position y of 0.5 puts the lowest vertex at -0.5 + 0.5 = 0, the ground.
        Near(new Vector3(0, 0.5f, 0), pivot.transform.position);

        EditorMenu.Run(snap, "SnapValue");
        // Trace: 7.6 rounds to the 5 unit as 10, 2.4 to the 1 unit as 2, and z, with unit 0, keeps
        // 1.2. The yaw 47 snaps to 45, and scale x 1.3 to the 0.5 unit gives 1.5.
        Near(new Vector3(10, 2, 1.2f), snap.transform.localPosition);
        Near(new Vector3(0, 45, 0), snap.transform.localRotation.eulerAngles);
        Near(new Vector3(1.5f, 1, 1), snap.transform.localScale);

        // The anchor keeps the children where they were in the world.
        EditorMenu.Run(anchor, "SetToAnchorPositionWithoutChangeChildren");
        // The anchor's y of 1 keeps local y at 2, while x and z go to 0.
        Near(new Vector3(0, 2, 0), anchor.transform.localPosition);
        // Sign's world position is still (4,2,6) plus (1,0,0).
        Near(new Vector3(5, 2, 6), anchor.transform.Find("Sign").position);
        EditorMenu.Run(toParent, "AnchorLocalPositionToZero");
        Near(Vector3.zero, toParent.transform.localPosition);
        // Offset moves from (5,0,0) to zero, and Pole keeps its world position (5,1,0).
        Near(new Vector3(5, 1, 0), toParent.transform.Find("Pole").position);

        EditorMenu.Run(grid, "SortPosition");
        // Cell 4 at x 40 and cell 7 at (20,0,10) fit rows of five cells spaced 10 apart: 7 is row
        // 1, column 2.
        Near(new Vector3(20, 0, 10), grid.transform.GetChild(7).localPosition);
        Near(new Vector3(40, 0, 0), grid.transform.GetChild(4).localPosition);

        // The crate's own collider is left out: it lands on the floor, lifted by upOffset.
        EditorMenu.Run(ground, "SetTOGround");
        // The floor's top is -0.5 + 0.5 = 0, so the crate's origin ends 0.05 above it.
        Near(new Vector3(0, 0.05f, 10), ground.transform.position);
        Assert.True(ground.gameObject.activeSelf);

        EditorMenu.Run(truck, "SearchWorldFixedLocations");
        // The three children are the two gates and the truck, each of which has a
        // TransformLocationPair.
        Assert.Equal(3, TransformLocationPair.locationParent.childCount);
        EditorMenu.Run(truck, "AdjustLocation");
        // Trace: on the ground plane the truck at x 24 is 6 from the gate at 30 and 14 from the
        // gate at 10, so it takes (30,0,0) and drops its height of 5.
        Near(new Vector3(30, 0, 0), truck.transform.position);

        TransformInfo saved = new TransformInfo();
        saved.SaveInfo(truck.transform);
        saved.LoadInfo(pivot.transform);
        // The saved world position of the truck is applied to the rock.
        Near(truck.transform.position, pivot.transform.position);

        ZallalinComponent banner = new GameObject("Banner").AddComponent<ZallalinComponent>();
        banner.transform.position = new Vector3(1, 2, 3);
        banner.SetPX(-4);
        // SetPX changes only world x and leaves y and z.
        Near(new Vector3(-4, 2, 3), banner.transform.position);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void SnapRoundsToTheNearestUnitOnEitherSideAndSkipsAZeroUnit()
    {
        SnapTransformValue snap = new GameObject("Snapped").AddComponent<SnapTransformValue>();
        snap.transform.localPosition = new Vector3(-7.6f, -7.4f, 3.3f);
        snap.localPositionSnapUnit = new Vector3(5, 5, 0);
        EditorMenu.Run(snap, "SnapLocalPosition");
        // Trace: -7.6 / 5 = -1.52 rounds to -2, giving -10, and -7.4 / 5 = -1.48 rounds to -1,
        // giving -5. z has unit 0 and stays 3.3.
        Near(new Vector3(-10, -5, 3.3f), snap.transform.localPosition);
    }
}
