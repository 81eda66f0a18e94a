/*
 * Holds a user's money, level, star count and string-valued nowcar field in memory and stores each
 * change in GDEDataManager under the user key, an underscore and the field name. Loading reads a
 * dictionary first and lets saved values override it, and the reset methods restore defaults
 * through GDEDataManager before rereading. _key has to be set first, because every stored key is
 * built from it.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

namespace GameDataEditor
{
[Serializable]
public class GDEUserDataData : IGDEData
{
    /// <summary>
    /// Fields keep their type defaults until a load call fills them.
    /// </summary>
    public GDEUserDataData()
    {
        _key = string.Empty;
    }
    
    /// <summary>
    /// Stores the key only; call a load method to read values.
    /// </summary>
    public GDEUserDataData(string key)
    {
        _key = key;
    }
    /// <summary>
    /// money is of type 32 bit integer.
    /// </summary>
    [SerializeField]
    private int _money;
    /// <summary>
    /// Used both as the dictionary lookup name and as the saved-key suffix.
    /// </summary>
    private static string moneyKey = "money";
    public int money
    { 
        get { return _money; }
        set
        {
            // Only a real change is stored: with _key "User", raising money from 40 to 60 writes
            // 60 under "User_money".
            if (_money != value)
            {
                _money = value;
                GDEDataManager.SetInt(_key + "_" + moneyKey, _money);
            }
        } 
    }
    /// <summary>
    /// nowlevel is of type 32 bit integer.
    /// </summary>
    [SerializeField]
    private int _nowlevel;
    private static string nowlevelKey = "nowlevel";
    public int nowlevel
    { 
        get { return _nowlevel; }
        set
        {
            if (_nowlevel != value)
            {
                _nowlevel = value;
                GDEDataManager.SetInt(_key + "_" + nowlevelKey, _nowlevel);
            }
        } 
    }
    /// <summary>
    /// unlockStarsNumber is of type 32 bit integer.
    /// </summary>
    [SerializeField]
    private int _unlockStarsNumber;
    private static string unlockStarsNumberKey = "unlockStarsNumber";
    public int unlockStarsNumber
    { 
        get { return _unlockStarsNumber; }
        set
        {
            if (_unlockStarsNumber != value)
            {
                _unlockStarsNumber = value;
                GDEDataManager.SetInt(_key + "_" + unlockStarsNumberKey, _unlockStarsNumber);
            }
        } 
    }
    /// <summary>
    /// nowcar is of type string.
    /// </summary>
    [SerializeField]
    private string _nowcar;
    private static string nowcarKey = "nowcar";
    public string nowcar
    { 
        get { return _nowcar; }
        set
        {
            // String comparison is by content, so null and an empty string count as different and
            // the change is stored.
            if (_nowcar != value)
            {
                _nowcar = value;
                GDEDataManager.SetString(_key + "_" + nowcarKey, _nowcar);
            }
        } 
    }
    
    
    /// <summary>
    /// Initializes a new instance of UserData with data read from the given dictionary.
    /// </summary>
    /// <param name="dict">Dict containing data values, typically read from JSON file.</param>
    public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
    {
        _key = dataKey;
        // With no dictionary, each field falls back to its current value when nothing is saved.
        if (dict == null)
        {
            LoadFromSavedData(dataKey);
            return;
        }
               dict.TryGetInt(moneyKey, out _money);
               dict.TryGetInt(nowlevelKey, out _nowlevel);
               dict.TryGetInt(unlockStarsNumberKey, out _unlockStarsNumber);
               dict.TryGetString(nowcarKey, out _nowcar);
        // Runs after the dictionary reads so saved values win: a dictionary nowlevel of 1 with
        // "User_nowlevel" saved as 5 yields 5.
        LoadFromSavedData(dataKey);
    }

    /// <summary>
    /// Method that loads saved data from disk.
    /// </summary>
    /// <param name="dataKey">
    /// The key used to identify a collection of loaded data.
    /// </param>
    public override void LoadFromSavedData(string dataKey)
    {
        _key = dataKey;
        // The current field value is the fallback, so unsaved fields keep what the dictionary or
        // constructor gave them.
        _money = GDEDataManager.GetInt(_key + "_" + moneyKey, _money);
        _nowlevel = GDEDataManager.GetInt(_key + "_" + nowlevelKey, _nowlevel);
        _unlockStarsNumber = GDEDataManager.GetInt(_key + "_" + unlockStarsNumberKey, _unlockStarsNumber);
        _nowcar = GDEDataManager.GetString(_key + "_" + nowcarKey, _nowcar);
    }
    
    /// <summary>
    /// Restores one field's default in GDEDataManager, then rereads only that field from the
    /// dictionary, leaving the others as they are.
    /// </summary>
    public void Reset_money()
    {
        GDEDataManager.ResetToDefault(_key, moneyKey);
        Dictionary<string, object> dict;
        GDEDataManager.Get(_key, out dict);
        dict.TryGetInt(moneyKey, out _money);
    }
    public void Reset_nowlevel()
    {
        GDEDataManager.ResetToDefault(_key, nowlevelKey);
        Dictionary<string, object> dict;
        GDEDataManager.Get(_key, out dict);
        dict.TryGetInt(nowlevelKey, out _nowlevel);
    }
    public void Reset_unlockStarsNumber()
    {
        GDEDataManager.ResetToDefault(_key, unlockStarsNumberKey);
        Dictionary<string, object> dict;
        GDEDataManager.Get(_key, out dict);
        dict.TryGetInt(unlockStarsNumberKey, out _unlockStarsNumber);
    }
    public void Reset_nowcar()
    {
        GDEDataManager.ResetToDefault(_key, nowcarKey);
        Dictionary<string, object> dict;
        GDEDataManager.Get(_key, out dict);
        dict.TryGetString(nowcarKey, out _nowcar);
    }
    
    /// <summary>
    /// All four field keys must be reset here, or an omitted field keeps its saved value when
    /// LoadFromDict reapplies saved data.
    /// </summary>
    public void ResetAll()
    { 
        GDEDataManager.ResetToDefault(_key, moneyKey);
        GDEDataManager.ResetToDefault(_key, nowlevelKey);
        GDEDataManager.ResetToDefault(_key, nowcarKey);
        GDEDataManager.ResetToDefault(_key, unlockStarsNumberKey);
        Dictionary<string, object> dict;
        GDEDataManager.Get(_key, out dict);
        // Reloading through LoadFromDict refreshes every field and reapplies saved data on top of
        // the dictionary values.
        LoadFromDict(_key, dict);
    }
}
}
