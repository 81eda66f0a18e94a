/*
 * Shows a downloaded house ad on this object's Image and opens its link when clicked. Awake hides
 * the Image and starts the download. It then deactivates the object when house ads are switched
 * off in ZallalinSDK, and shrinks it to zero scale when a random draw exceeds showChangce or a
 * saved counter says to skip this appearance. The server reply is split on "-vg-" into a click url
 * and an image url, and the image becomes the sprite; clicks ask the click url for the final link
 * and open it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class houseadnew : ZallalinComponent {

    Texture2D bannerimg;
    string bannerid = "YOUR_HOUSE_AD_ID";
    string banneridIos = "YOUR_HOUSE_AD_ID";
    string bannerurl;
    public string analyticsKeyWord = string.Empty;
    public bool sendAnalyticsEvnet = true;
    [Header("按概率出现:")]
    public float showChangce = 1;
    [Header("按次数率出现:")]
    public int[] showCount;
    [Header("数据保存的key:")]
    public string saveKey = "Ad";

    // Use this for initialization
    void Awake()
    {
        this.name = "housead";

        // The Image starts empty, disabled and transparent so nothing shows until loadbanner
        // installs a sprite; OnClick relies on the sprite staying null until then.
        GetComponent<Image>().sprite = null;
        GetComponent<Image>().enabled = false;
        GetComponent<Image>().color = new Color(1, 1, 1, 0);
        
        StartCoroutine(loadbanner());
        if (!(ZallalinSDK.Instance().isHouseadOpen == true))
        {
            gameObject.SetActive(false);
        }
        // Random.Range tops out at 1, so the default of 1 never hides; 0.3 hides about 70% of
        // appearances. This return also skips the counter below, so random skips do not advance
        // it.
        if (UnityEngine.Random.Range(0f, 1f) > showChangce)
        {
            transform.localScale = Vector3.zero;
            return;
        }
        // Each showCount entry is how many appearances to skip before showing one, per stage.
        // Example: {2,3} with fresh prefs: two skips raise the count to 2, the third Awake shows,
        // resets the count and moves to stage 1; then three are skipped between shows, and the
        // last stage repeats.
        if (showCount.Length > 0)
        {
            // Keys combine bannerid and saveKey, so each saveKey keeps its own counter and stage.
            int times = PlayerPrefs.GetInt(bannerid + saveKey + "Timse", 0);
            int index = PlayerPrefs.GetInt(bannerid + saveKey + "Index", 0);
            if (times >= showCount[index])
            {
                PlayerPrefs.SetInt(bannerid + saveKey + "Timse", 0);
                if (showCount.Length > (index + 1))
                {
                    PlayerPrefs.SetInt(bannerid + saveKey + "Index", index + 1);
                }
            }
            else
            {
                times++;
                PlayerPrefs.SetInt(bannerid + saveKey + "Timse", times);
                transform.localScale = Vector3.zero;
                return;
            }
        }
    }

    public void OnClick()
    {
        // The null sprite check keeps clicks inert until an image has loaded, and after a failed
        // load.
        if (GetComponent<Image>().sprite != null)
        {
            AnalyticsEvent.CheckLogEvent(sendAnalyticsEvnet, () => {
                AnalyticsEvent.LogItemClickEvent("HouseAdBanner", analyticsKeyWord);
            });
            StartCoroutine(makeclick());
        }
    }
    IEnumerator loadbanner()
    {
        string serviceUrl = "adserver.example";
        print(" loadhttp://" + serviceUrl + "/md.request.php?s=" + bannerid + "&o=YOUR_AD_OWNER_ID&rt=android_app&u=Mozilla&o2=null&t=0&connection_type=null&listads=&c.mraid=1&sdk=banner&u_wv=MozillaAndroid");
        WWW www = new WWW("http://" + serviceUrl + "/md.request.php?s=" + bannerid + "&o=YOUR_AD_OWNER_ID&rt=android_app&u=Mozilla&o2=null&t=0&connection_type=null&listads=&c.mraid=1&sdk=banner&u_wv=MozillaAndroid");
        yield return www;
        // A network error yields an empty array, so errors and replies with fewer than three parts
        // end in the same failure branch; parts[0] is not used.
        string[] parts = string.IsNullOrEmpty(www.error) ? www.text.Split(new string[] { "-vg-" }, System.StringSplitOptions.None) : new string[0];
        if (parts.Length < 3)
        {
            GetComponent<Image>().sprite = null;
            Debug.LogError("house ad Error:" + www.error);
            www.Dispose();
            yield break;
        }
        bannerurl = parts[1];
        www.Dispose();
        www = new WWW(parts[2]);
        bannerimg = new Texture2D(300, 250, TextureFormat.RGB24, false);
        yield return www;
        if (string.IsNullOrEmpty(www.error))
        {
            www.LoadImageIntoTexture(bannerimg);
            GetComponent<Image>().color = Color.white;
            // Sprite.Create requires the fixed 300x250 rect to lie inside the downloaded texture.
            Sprite adsprite = Sprite.Create(www.texture, new Rect(0, 0, 300, 250), new Vector2(0.5f, 0.5f));
            GetComponent<Image>().sprite = adsprite;
            GetComponent<Image>().enabled = true;
            www.Dispose();
            // The show event is logged only after the image has loaded.
            AnalyticsEvent.CheckLogEvent(sendAnalyticsEvnet, () => {
                AnalyticsEvent.LogItemShowEvent("HouseAdBanner", analyticsKeyWord);
            });
        }
        else
        {
            GetComponent<Image>().sprite = null;
            Debug.LogError("house ad Error:" + www.error);
            www.Dispose();
            yield break;
        }
    }

    public override void FreashData()
    {
        // Follows the current house-ad switch, deactivating the object when house ads are off.
        this.gameObject.SetActive(ZallalinSDK.Instance().isHouseadOpen);
    }

    IEnumerator makeclick()
    {
        // A non-empty reply is treated as the link to open; an error or empty reply opens nothing.
        WWW www = new WWW(bannerurl + "&givelink=1");
        yield return www;
        if (string.IsNullOrEmpty(www.error) && !string.IsNullOrEmpty(www.text))
            Application.OpenURL(www.text);
        www.Dispose();
        yield break;
    }
}
