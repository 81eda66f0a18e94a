/*
 * Plays the Help tween whenever enabled and sends its buttons to the cover, level select or garage
 * scene.
 */
using UnityEngine;
using DG.Tweening;

public class HelpUI : MonoBehaviour
{
    void OnEnable()
    {
        UITween.ShowTween("Help");
    }

    public void OnBack()
    {
        ChangeScene.StartChange("Cover", 2f);
    }

    public void OnLevel()
    {
        ChangeScene.StartChange("LevelSelect", 2f);
    }

    public void OnGarage()
    {
        Loading.LoadScene("Garage", "Loading");
    }
}
