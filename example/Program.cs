// The start: the host's part of the Unity player. It builds the first scene as its scene file would
// (the Loading scene with its Loading component, loading "Cover"), steps frames until the scene
// changes, then prints what the game logged and the player's data that Main reads.
using System;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Host.EchoLog = false;
        Host.RegisterScene("Loading", () =>
        {
            GameObject loading = new GameObject("Loading");
            Loading component = loading.AddComponent<Loading>();
            component.tips = new[] { new GameObject("Tip1"), new GameObject("Tip2") };
            component.tips[0].SetActive(false);
            component.tips[1].SetActive(false);
            component.carTrasnform = new GameObject("Car", typeof(RectTransform)).GetComponent<RectTransform>();
            component.carEndPosition = new Vector3(600, 0, 0);
        });
        Host.RegisterScene("Cover", () => new GameObject("Cover"));
        Loading.loadName = "Cover";
        Host.LoadScene("Loading");
        Console.WriteLine("Scene: " + Application.loadedLevelName);
        Host.RunUntil(() => Application.loadedLevelName == "Cover", 10f);
        Console.WriteLine("Scene: " + Application.loadedLevelName);

        global::Main main = global::Main.Sington();
        foreach (string line in Host.Log)
            Console.WriteLine("Log: " + line);
        Console.WriteLine("Money: " + main.GetUserData().money);
        Console.WriteLine("Level: " + main.GetUserData().nowlevel);
        Console.WriteLine("Car: " + main.GetNowCarData().Key);
        PlayerPrefs.Save();
    }
}
