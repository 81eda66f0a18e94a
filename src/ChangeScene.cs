using UnityEngine;

/// <summary>
/// Leaves the current scene for another through the fade, and remembers the scene that was left.
/// </summary>
public class ChangeScene
{
    public static string lastSceneName;

    public static void StartChange(string sceneName, float time)
    {
        lastSceneName = Application.loadedLevelName;
        // Half of the time fades to dark, where the scene changes.
        FadeEffect.DoChangeScene(sceneName, time * 0.5f, 0f);
    }
}
