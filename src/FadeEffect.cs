using UnityEngine;
using System.Collections;

/// <summary>
/// Fades the screen to dark and back. At the dark midpoint it changes the scene or calls a method on
/// a target. It counts real time, so it also runs while the game is paused.
/// </summary>
public class FadeEffect : MonoBehaviour
{
    private static FadeEffect instance;
    public float alpha;
    private bool changingScene;

    private static FadeEffect GetInstance()
    {
        if (instance == null)
        {
            GameObject fadeObject = new GameObject("FadeEffect");
            DontDestroyOnLoad(fadeObject);
            instance = fadeObject.AddComponent<FadeEffect>();
        }
        return instance;
    }

    public static void DoChangeScene(string sceneName, float time, float keepTime)
    {
        FadeEffect fade = GetInstance();
        // Loading asks every frame once its time is up; the change already under way goes on.
        if (fade.changingScene)
        {
            return;
        }
        fade.changingScene = true;
        fade.StartCoroutine(fade.Fade(time, keepTime, () => Application.LoadLevel(sceneName)));
    }

    public static void DoFade(float time, GameObject target, string methodName, float keepTime = 0)
    {
        FadeEffect fade = GetInstance();
        fade.StartCoroutine(fade.Fade(time, keepTime, () => target.SendMessage(methodName, SendMessageOptions.DontRequireReceiver)));
    }

    IEnumerator Fade(float time, float keepTime, System.Action atDark)
    {
        yield return StartCoroutine(Alpha(0, 1, time));
        atDark();
        float left = keepTime;
        while (left > 0)
        {
            left -= Time.unscaledDeltaTime;
            yield return null;
        }
        changingScene = false;
        yield return StartCoroutine(Alpha(1, 0, time));
    }

    IEnumerator Alpha(float from, float to, float time)
    {
        for (float passed = 0; passed < time; passed += Time.unscaledDeltaTime)
        {
            alpha = Mathf.Lerp(from, to, passed / time);
            yield return null;
        }
        alpha = to;
    }
}
