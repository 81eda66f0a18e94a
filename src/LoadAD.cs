/*
 * Half a second after start, checks whether the scene just left matches any name in
 * loadAdSceneNames, or is LevelSelect while the loading target contains "ingame".
 */
using UnityEngine;
using DG.Tweening;
/// <summary>
/// 调用load广告
/// </summary>
public class LoadAD : MonoBehaviour
{

    public string[] loadAdSceneNames;

    void Start()
    {
        Invoke("LoadAd",.5f);
    }
    void LoadAd()
    {
        for (int i = 0; i < loadAdSceneNames.Length; i++)
        {
            if (ChangeScene.lastSceneName == loadAdSceneNames[i])
            {
            }
        }

        if (ChangeScene.lastSceneName == "LevelSelect" &&Loading.loadName.Contains("ingame"))
        {
        }
    }
}
