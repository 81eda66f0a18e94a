/*
 * Demo scene controller wired to UI buttons. It loads scenes, shows interstitials with a chosen ad
 * priority, opens the rate-me and more-games screens, freezes or restores TimeManager.scale, logs
 * analytics events and clears PlayerPrefs. A static count survives scene loads: Start logs it with
 * the scene name, ShowAd raises the priority when it is 1, and the level input fields show or set
 * it. Update moves an optional dot toward the last click and refreshes the info texts every frame.
 */
using UnityEngine;
using WelbeVel.MoreGames;
using UnityEngine.Events;
using WelbeVel;
using WelbeVel.Common;
using UnityEngine.UI;
using WelbeVel.Rateme;
using UnityEngine.Advertisements;

public class ZallalinDemoScene : MonoBehaviour
{
    public RectTransform dot;
    public Vector3 targetPosition;
    public float speed = 30;
    public Text info;
    public InputField levelInputField;
    public Text timeScaleText;
    public  string coverSceneName = string.Empty;
    public  string gameScenName = string.Empty;
    public InputField levelIndexInputField;
    /// <summary>
    /// Static, so it keeps its value across scene loads; TestAnalytics increments it and
    /// LevelIndexChange overwrites it.
    /// </summary>
    public static int count=0;
    void Start()
    {
        Debug.Log(typeof(ZallalinDemoScene).ToString() + " -> Start ");
        if (dot != null)
        {
            // Starting from its own position keeps the dot still until the first click.
            targetPosition = dot.transform.position;
        }
        // This is a substring match, so a scene named Game2 also matches when gameScenName is
        // Game. An empty name is tested first and never matches.
        if(!string.IsNullOrEmpty(gameScenName) && Application.loadedLevelName.Contains(gameScenName))
        {
            ShowAd();
        }
        AnalyticsEvent.LogEvent("Change Scene",Application.loadedLevelName," Count:",count);
        if(levelIndexInputField!=null)
        {
            // Shows the carried-over count so it can be edited and applied through
            // LevelIndexChange.
            levelIndexInputField.text = count.ToString();
        }
    }
    public void LevelIndexChange()
    {
        int index;
        // Text that is not a number leaves count unchanged.
        if (levelIndexInputField != null && int.TryParse(levelIndexInputField.text, out index))
        {
            count = index;
        }
    }
    public void TestNullAdsID()
    {
        Advertisement.Initialize(null, false);
    }

    public void TestEmptyAdsID()
    {
        Advertisement.Initialize(string.Empty, false);
    }

    public void ShowAd()
    {
        // Priority 3 is chosen only when count is exactly 1; GetAdsInfos labels 1, 2 and 3 as
        // Admob, UnityAds and own ad.
        int targetPriority = 1;
        if(count==1)
        {
            targetPriority = 3;
        }
        ZallalinSDK.Instance().change_priority(targetPriority);
        ZallalinSDK.Instance().ShowInterstisialAdmob(string.Empty);  
    }

    void Update()
    {
        if(dot!=null)
        {
            if (Input.GetMouseButtonDown(0))
            {
                targetPosition = Input.mousePosition;
            }
            // MoveTowards advances at most speed * deltaTime per frame and stops exactly on the
            // target; for example, 30 units/s at 60 fps is 0.5 per frame.
            dot.transform.position = Vector3.MoveTowards(dot.transform.position, targetPosition, speed * Time.deltaTime);
        }
        if (info != null)
        {
            info.text = GetAdsInfos();
        }
        if(timeScaleText!=null)
        {
            timeScaleText.text = TimeManager.scale.ToString();
        }
        if (Input.GetKeyUp(KeyCode.Escape))
            QuitGame(); 
    }
    public string GetAdsInfos()
    {
        return "Priority_Ad( 1 Admob , 2 UnityAds , 3 Own Ad):"+AdsHandler.Priority_Ad + "\nAdmob ID: " + vg_interstitial.admobAdsid + "\nUnity Id " + vg_interstitial.unityAdsid;
    }
    public void change_priority(int priority)
    {
        ZallalinSDK.Instance().change_priority(priority);
    }



    public void LoadCoverScene()
    {        
        Application.LoadLevel(coverSceneName);
    }

    public void LoadGameScene()
    {        
        Application.LoadLevel(gameScenName );
    }

    /// <summary>
    /// The parameter shadows the gameScenName field, so any scene name passed in is loaded.
    /// </summary>
    public void LoadLevel(string gameScenName)
    {
        Application.LoadLevel(gameScenName);
    }
    public void Reload()
    {
        Application.LoadLevel(Application.loadedLevelName);
    }

    public void TriggerComplete()
    {
        // Reads the level name from the input field and passes ShowWinmenuButton as the completion
        // callback.
        RatemeLevelHandler.GetInstance().CompleteLevel(levelInputField.text, new UnityAction(ShowWinmenuButton));
    }

    public void ShowWinmenuButton()
    {
        Debug.Log("Show Winmenu Buttons");
        ShowMoreGames();
    }

    public void ShowRateme()
    {
        WelbeVel.Rateme.RatemeHandler.GetInstance().ShowNow();
    }
    public void ResetShowRateme()
    {
       WelbeVel.Rateme.RatemeHandler.GetInstance().Reset();
    }

    public void ShowMoreGames()
    {
        Singleton<MoreGamesManager>.GetInstance().Show();
    }
    
    public void ShowPublishPage()
    {
        Singleton<MoreGamesManager>.GetInstance().GoToPublisherPage();
    }

    public void SetTimeScaleFreeze()
    {
        TimeManager.scale = 0f;
    }
    public void SetTimeScaleNormal()
    {
        TimeManager.scale = 1f;
    }
    public void QuitGame()
    {
        Application.Quit();
    }
    public void TestAnalytics()
    {
        TestAnalytics(levelInputField.text);
    }
    public void TestAnalytics(string eventString)
    {
        // Each logged event advances the shared count, so the next scene's Start also reports the
        // new value.
        count++;
        AnalyticsEvent.LogEvent(eventString, Application.loadedLevelName, " Count:", count);
    }
    [ContextMenu("DeleteAllPlayerPrefs")]
    public void DeleteAllPlayerPrefs()
    {
        PlayerPrefs.DeleteAll();
    }
}
