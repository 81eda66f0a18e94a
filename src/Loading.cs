/*
 * Runs a loading screen between scenes. LoadScene stores the target in the static loadName and
 * changes to the loading scene. There, Start shows a random tip and resets TimeManager.scale. In
 * async mode, loading starts one second later. Otherwise, keepTime counts down and the scene then
 * fades to loadName. Each frame, Update moves the car marker between its start and end positions
 * by the progress value.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Loading : MonoBehaviour
{
    public bool isAsync = true;
    static public string loadName;
    AsyncOperation async;
    int progress = 0;
    public float value;
    public float keepTime;
    private float totleTime;
    private bool isStart;
    public GameObject[] tips;
    public RectTransform carTrasnform;
    public Vector3 carStartPosition;
    public Vector3 carEndPosition;

    // Use this for initialization
    void Start()
    {
        // The int Random.Range(0, 2) gives 0 or 1, so only the first two tips can appear, and the
        // array needs at least two.
        tips[Random.Range(0, 2)].SetActive(true);
        TimeManager.scale = 1;

        totleTime = keepTime;

        if (isAsync)
            Invoke("StartLoadScene", 1);
    }
    void StartLoadScene()
    {
        isStart = true;
        StartCoroutine(loadScene());
    }
    IEnumerator loadScene()
    {
        async = Application.LoadLevelAsync(loadName);
        yield return async;
    }
    void OnGUI()
    {
    }

    void Update()
    {
        if (isAsync)
        {
            if (isStart)
            {

                // isStart is set before StartCoroutine, and the coroutine assigns async before its
                // first yield, so async is set by the time this runs.
                progress = (int)(async.progress * 100);
                value = async.progress;
            }
        }
        else
        {
            if (keepTime <= 0)
            {
                FadeEffect.DoChangeScene(loadName, 0.5f, 0.2f);
            }
            else
            {
                keepTime -= Time.deltaTime;
                // value is the elapsed fraction: keepTime 3 of totleTime 4 gives 0.25.
                value = 1 - (keepTime/totleTime);
            }
        }
        FreshPosition(value);
    }

    public void FreshPosition(float  percentValue)
    {
        percentValue = Mathf.Clamp01(percentValue);
        carTrasnform.localPosition = Vector3.Lerp(carStartPosition, carEndPosition, percentValue);

    }

    public static void LoadScene(string sceneName,string  loadingScene)
    {
        loadName = sceneName;
        ChangeScene.StartChange(loadingScene, 2f);
    }

    public static void LoadGameLevel()
    {
        LoadScene("ingame","Loading");
    }
}
