/*
 * Keeps editor flags, counters and a map-list path in static fields shared by every instance, and
 * builds runtime map paths under Unity's streaming assets folder.
 */
using UnityEngine;

// uteGLOBAL3dMapEditor - Contains all global variables
public class uteGLOBAL3dMapEditor : MonoBehaviour
{
    public static bool XZsnapping = true;
    public static bool isEditorRunning = false;
    public static bool OverlapDetection = true;
    public static bool canBuild = false;
    public static int mapObjectCount = 0;

    public static string runtimeMapListPath = "/uteMaps/uteMapListForRuntime.txt";

    public static bool CalculateXZPivot = false;
    public static int UndoSession = 0;

    public static string getRuntimeMapListPath()
    {
        // Plain concatenation, so runtimeMapListPath needs its leading slash; the default gives
        // streamingAssetsPath plus /uteMaps/uteMapListForRuntime.txt.
        return(Application.streamingAssetsPath + runtimeMapListPath);
    }

    public static string getRuntimeMapDir()
    {
        // Trailing slash lets callers append a file name directly.
        return(Application.streamingAssetsPath + "/uteMaps/");
    }
}
