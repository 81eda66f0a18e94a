/*
 * Initialises GDEDataManager with "gde_data" in Awake and serves typed records from its shared
 * dictionary: user data, the current car found through the user's nowcar key, level records by
 * index, and keys by schema. Sington builds one persistent "Main" object on first use, so callers
 * need not place this component in a scene. AddComponent runs Awake at once, so the data is
 * initialised before the first getter returns. Update also handles Escape, opening or dismissing
 * an exit dialog outside the Loading and ingame scenes.
 */
using UnityEngine;
using System.Collections.Generic;
using GameDataEditor;
using UnityEngine.UI;
using DG.Tweening;
using ExtensityMethodLibrary;

/// <summary>
/// 存储数据类
/// </summary>
public class Main : MonoBehaviour
{
    /// <summary>
    /// These fields hold the last record each getter found, and the getters overwrite them on every
    /// call.
    /// </summary>
    public GDEUserDataData data;
    public GDECarData carData;
    public GDELevelDataData level;
    void Awake()
    {
        GDEDataManager.Init("gde_data");
    }

    //------------------------------------新的数据类别------------------------------------------

    public Dictionary<string, object> GetGameDate()
    {
        return GDEDataManager.DataDictionary;
    }

    /// <summary>
    /// 获取某schema类型下的数据
    /// </summary>
    /// <param name="schemaName">schema名</param>
    /// <returns></returns>
    public List<string> GetKeysBySchema(string schemaName)
    {
        List<string> tempNames;
        GDEDataManager.GetAllDataKeysBySchema(schemaName, out tempNames);
        return tempNames;
    }

    public GDELevelDataData GetNowLevelData(int levelIndex)
    {
        // Record keys are "level" plus the index, so index 3 looks up "level3".
        DictionaryExtensions.TryGetCustom(GetGameDate(), "level" + levelIndex, out level);
        return level;
    }
    
    public GDEUserDataData GetUserData()
    {
        DictionaryExtensions.TryGetCustom(GetGameDate(), "UserData", out data);
        return data;
    }

    public GDECarData GetNowCarData()
    {
        DictionaryExtensions.TryGetCustom(GetGameDate(), GetUserData().nowcar, out carData);
        return carData;
    }

    public int GetUserCarIndex()
    {
        // Reads data.nowcar after GetUserData has refreshed data. Only the last character is
        // parsed, as a one-based digit, so "car3" gives 2.
        return int.Parse(GetUserData().nowcar.Substring(data.nowcar.Length - 1)) - 1;
    }

    public int GetUserTrashmasterIndex()
    {
        string user_Master_Key = GetNowCarData().current_master.Key;
        // The last character of the master key is treated the same way, so a key ending in "2"
        // gives index 1.
        return int.Parse(user_Master_Key.Substring(user_Master_Key.Length - 1)) - 1;
    }

    public GDEItemData GetItemByKeyString(List<GDEItemData> list, string key)
    {
        // Returns the last item whose Key matches, or null when the list is null or nothing
        // matches.
        GDEItemData found = null;

        if (list != null)
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].Key == key)
                {
                    found = list[i];
                }
            }
        }
        return found;
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        { 
            // Escape does nothing in these two scenes.
            if (Application.loadedLevelName == "Loading" || Application.loadedLevelName == "ingame")
            {
                return;
            }

            // A second Escape while the dialog exists answers No to it instead of opening another.
            if (ExitGame.Exsit())
            {
                ExitGame.GetInstance().No();
            }
            else
            {
                Instantiate(Resources.Load("ExitGame") as GameObject).name = "ExitGame";
            }
        }
    }

    private static Main _sington;
    public static Main Sington()
    {
        // The object is created on the first call and kept across scene loads. Later calls return
        // the same component.
        if(_sington==null)
        {
            GameObject mainObject = new GameObject();
            mainObject.name = "Main";
            DontDestroyOnLoad(mainObject);
            _sington = mainObject.AddComponent<Main>();
            return _sington;
        }
        return _sington;
    }
}
