/*
 * Checks that the map editor's static settings start at their defaults and that the runtime map
 * list path sits under the streaming-assets map folder. It also checks that a tile carrying every
 * editor marker component keeps all of them when copied with Instantiate.
 */
using System;
using UnityEngine;
using Xunit;

public class MapEditorTests : GameTest
{
    [Fact]
    public void MapEditorSettingsHoldTheirDefaultsAndTheMarkersStayOnACopiedTile()
    {
        Assert.True(uteGLOBAL3dMapEditor.XZsnapping && uteGLOBAL3dMapEditor.OverlapDetection);
        Assert.False(uteGLOBAL3dMapEditor.isEditorRunning || uteGLOBAL3dMapEditor.canBuild || uteGLOBAL3dMapEditor.CalculateXZPivot);
        // A sum of zero shows both counters are zero only if neither can be negative.
        Assert.Equal(0, uteGLOBAL3dMapEditor.mapObjectCount + uteGLOBAL3dMapEditor.UndoSession);
        // The map list lives in the runtime map folder.
        Assert.Equal(uteGLOBAL3dMapEditor.getRuntimeMapDir() + "uteMapListForRuntime.txt", uteGLOBAL3dMapEditor.getRuntimeMapListPath());
        Assert.StartsWith(Application.streamingAssetsPath, uteGLOBAL3dMapEditor.getRuntimeMapDir());

        Type[] markers = { typeof(uteDetectBuildCollision), typeof(uteDummyTag), typeof(uteHelpBox), typeof(uteLM), typeof(uteLayersEngine),
            typeof(uteMapEditorEngine), typeof(uteSaveMap), typeof(uteTagObject), typeof(uteTcTag), typeof(uteTileConnectionsEngine) };
        GameObject tile = new GameObject("Tile", markers);
        GameObject copy = UnityEngine.Object.Instantiate(tile);
        Assert.All(markers, m => Assert.NotNull(copy.GetComponent(m)));
        // The two objects counted are the original tile and its copy, so the copy has its own
        // uteTagObject.
        Assert.Equal(2, UnityEngine.Object.FindObjectsOfType<uteTagObject>().Length);
    }
}
