using UnityEngine;

/// <summary>
/// The game's clock: pause, tips and dialogs set scale to 0 to stop the game and to 1 to run it.
/// </summary>
public class TimeManager
{
    public static float scale
    {
        get { return Time.timeScale; }
        set { Time.timeScale = value; }
    }
}
