/*
 * Keeps one item's ten fields in memory and mirrors each change into GDEDataManager under a key
 * built from the item key, an underscore and the field name. LoadFromDict fills the fields from a
 * dictionary and then lets any saved values override them, while LoadFromSavedData reads only the
 * saved values. The per-field Reset methods and ResetAll ask GDEDataManager to restore defaults
 * and then reread the affected fields. _key must be set, through a constructor or a load call,
 * before setters or resets are used, since every stored key is built from it.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

namespace GameDataEditor
{
/// <summary>
/// Serializable plus the [SerializeField] private backing fields let Unity serialize the field
/// values themselves, not the properties that write to GDEDataManager.
/// </summary>
[Serializable]
public class GDEItemData : IGDEData
{
    /// <summary>
    /// Leaves every field at its type default until a load call sets both the key and the values.
    /// </summary>
    public GDEItemData()
    {
        _key = string.Empty;
    }
    
    /// <summary>
    /// Only records the key; no values are read here, so LoadFromDict or LoadFromSavedData is still
    /// needed to fill the fields.
    /// </summary>
    public GDEItemData(string key)
    {
        _key = key;
    }
    /// <summary>
    /// isunlcok is of type boolean.
    /// </summary>
    [SerializeField]
    private bool _isunlcok;
    /// <summary>
    /// Each static name does two jobs: it is the lookup name inside the loaded dictionary and the
    /// suffix of the saved key, so renaming it changes both.
    /// </summary>
    private static string isunlcokKey = "isunlcok";
    public bool isunlcok
    { 
        get { return _isunlcok; }
        set
        {
            // Writing only on a real change avoids a store call when the same value is assigned
            // again; with _key "Car1", setting money from 100 to 100 writes nothing, while 100 to
            // 150 stores 150 under "Car1_money".
            if (_isunlcok != value)
            {
                _isunlcok = value;
                // The stored key must match the one LoadFromSavedData reads, or the value is
                // written but never loaded back.
                GDEDataManager.SetBool(_key + "_" + isunlcokKey, _isunlcok);
            }
        } 
    }
    /// <summary>
    /// money is of type 32 bit integer.
    /// </summary>
    [SerializeField]
    private int _money;
    private static string moneyKey = "money";
    public int money
    { 
        get { return _money; }
        set
        {
            if (_money != value)
            {
                _money = value;
                GDEDataManager.SetInt(_key + "_" + moneyKey, _money);
            }
        } 
    }
    /// <summary>
    /// fullCapacity is of type float.
    /// </summary>
    [SerializeField]
    private float _fullCapacity;
    private static string fullCapacityKey = "fullCapacity";
    public float fullCapacity
    { 
        get { return _fullCapacity; }
        set
        {
            // Float comparison here is exact, so any difference in the value, however small,
            // triggers a write.
            if (_fullCapacity != value)
            {
                _fullCapacity = value;
                GDEDataManager.SetFloat(_key + "_" + fullCapacityKey, _fullCapacity);
            }
        } 
    }
    /// <summary>
    /// maxfullCapacity is of type float.
    /// </summary>
    [SerializeField]
    private float _maxfullCapacity;
    private static string maxfullCapacityKey = "maxfullCapacity";
    public float maxfullCapacity
    { 
        get { return _maxfullCapacity; }
        set
        {
            if (_maxfullCapacity != value)
            {
                _maxfullCapacity = value;
                GDEDataManager.SetFloat(_key + "_" + maxfullCapacityKey, _maxfullCapacity);
            }
        } 
    }
    /// <summary>
    /// realMoney is of type float.
    /// </summary>
    [SerializeField]
    private float _realMoney;
    private static string realMoneyKey = "realMoney";
    public float realMoney
    { 
        get { return _realMoney; }
        set
        {
            if (_realMoney != value)
            {
                _realMoney = value;
                GDEDataManager.SetFloat(_key + "_" + realMoneyKey, _realMoney);
            }
        } 
    }
    /// <summary>
    /// resouce is of type string.
    /// </summary>
    [SerializeField]
    private string _resouce;
    private static string resouceKey = "resouce";
    public string resouce
    { 
        get { return _resouce; }
        set
        {
            // String inequality compares contents, and null and an empty string count as different
            // values, so changing one to the other is stored.
            if (_resouce != value)
            {
                _resouce = value;
                GDEDataManager.SetString(_key + "_" + resouceKey, _resouce);
            }
        } 
    }
    /// <summary>
    /// icon is of type string.
    /// </summary>
    [SerializeField]
    private string _icon;
    private static string iconKey = "icon";
    public string icon
    { 
        get { return _icon; }
        set
        {
            if (_icon != value)
            {
                _icon = value;
                GDEDataManager.SetString(_key + "_" + iconKey, _icon);
            }
        } 
    }
    /// <summary>
    /// purcharkey is of type string.
    /// </summary>
    [SerializeField]
    private string _purcharkey;
    private static string purcharkeyKey = "purcharkey";
    public string purcharkey
    { 
        get { return _purcharkey; }
        set
        {
            if (_purcharkey != value)
            {
                _purcharkey = value;
                GDEDataManager.SetString(_key + "_" + purcharkeyKey, _purcharkey);
            }
        } 
    }
    /// <summary>
    /// paintcolor is of type Color.
    /// </summary>
    [SerializeField]
    private Color _paintcolor;
    private static string paintcolorKey = "paintcolor";
    public Color paintcolor
    { 
        get { return _paintcolor; }
        set
        {
            // UnityEngine.Color equality tolerates a very small difference between components, so
            // a change below that tolerance is treated as no change and is not stored.
            if (_paintcolor != value)
            {
                _paintcolor = value;
                GDEDataManager.SetColor(_key + "_" + paintcolorKey, _paintcolor);
            }
        } 
    }
    /// <summary>
    /// trashmasterItem is of type string.
    /// </summary>
    [SerializeField]
    private string _trashmasterItem;
    private static string trashmasterItemKey = "trashmasterItem";
    public string trashmasterItem
    { 
        get { return _trashmasterItem; }
        set
        {
            if (_trashmasterItem != value)
            {
                _trashmasterItem = value;
                GDEDataManager.SetString(_key + "_" + trashmasterItemKey, _trashmasterItem);
            }
        } 
    }
    
    
    /// <summary>
    /// Initializes a new instance of Item with data read from the given dictionary.
    /// </summary>
    /// <param name="dict">Dict containing data values, typically read from JSON file.</param>
    public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
    {
        // The key is assigned before the null check so that both paths leave the instance bound to
        // dataKey.
        _key = dataKey;
        // With no dictionary, only saved values are read, and each field falls back to whatever it
        // already holds, such as 0, false or null on a fresh instance.
        if (dict == null)
        {
            LoadFromSavedData(dataKey);
            return;
        }
               // Dictionary values are read first only to serve as the defaults for the saved-data
               // pass that follows.
               dict.TryGetBool(isunlcokKey, out _isunlcok);
               dict.TryGetInt(moneyKey, out _money);
               dict.TryGetFloat(fullCapacityKey, out _fullCapacity);
               dict.TryGetFloat(maxfullCapacityKey, out _maxfullCapacity);
               dict.TryGetFloat(realMoneyKey, out _realMoney);
               dict.TryGetString(resouceKey, out _resouce);
               dict.TryGetString(iconKey, out _icon);
               dict.TryGetString(purcharkeyKey, out _purcharkey);
               dict.TryGetColor(paintcolorKey, out _paintcolor);
               dict.TryGetString(trashmasterItemKey, out _trashmasterItem);
        // Saved data runs last so it overrides the dictionary: if the dictionary gives money 100
        // and "Car1_money" holds 250, money ends as 250; with nothing saved it stays 100.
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
        // Each GetX call receives the current field value as its fallback, so a field with no
        // saved entry keeps its value instead of being cleared.
        _isunlcok = GDEDataManager.GetBool(_key + "_" + isunlcokKey, _isunlcok);
        _money = GDEDataManager.GetInt(_key + "_" + moneyKey, _money);
        _fullCapacity = GDEDataManager.GetFloat(_key + "_" + fullCapacityKey, _fullCapacity);
        _maxfullCapacity = GDEDataManager.GetFloat(_key + "_" + maxfullCapacityKey, _maxfullCapacity);
        _realMoney = GDEDataManager.GetFloat(_key + "_" + realMoneyKey, _realMoney);
        _resouce = GDEDataManager.GetString(_key + "_" + resouceKey, _resouce);
        _icon = GDEDataManager.GetString(_key + "_" + iconKey, _icon);
        _purcharkey = GDEDataManager.GetString(_key + "_" + purcharkeyKey, _purcharkey);
        _paintcolor = GDEDataManager.GetColor(_key + "_" + paintcolorKey, _paintcolor);
        _trashmasterItem = GDEDataManager.GetString(_key + "_" + trashmasterItemKey, _trashmasterItem);
    }
    
    /// <summary>
    /// Each Reset method asks GDEDataManager to restore one field of this key to its default, then
    /// fetches the dictionary for the key and rereads just that field; the other fields in memory
    /// are untouched.
    /// </summary>
    public void Reset_isunlcok()
    {
        GDEDataManager.ResetToDefault(_key, isunlcokKey);
        Dictionary<string, object> dict;
        GDEDataManager.Get(_key, out dict);
        // The field is refreshed from the fetched dictionary only, not from saved data as
        // LoadFromDict does.
        dict.TryGetBool(isunlcokKey, out _isunlcok);
    }
    public void Reset_money()
    {
        GDEDataManager.ResetToDefault(_key, moneyKey);
        Dictionary<string, object> dict;
        GDEDataManager.Get(_key, out dict);
        dict.TryGetInt(moneyKey, out _money);
    }
    public void Reset_fullCapacity()
    {
        GDEDataManager.ResetToDefault(_key, fullCapacityKey);
        Dictionary<string, object> dict;
        GDEDataManager.Get(_key, out dict);
        dict.TryGetFloat(fullCapacityKey, out _fullCapacity);
    }
    public void Reset_maxfullCapacity()
    {
        GDEDataManager.ResetToDefault(_key, maxfullCapacityKey);
        Dictionary<string, object> dict;
        GDEDataManager.Get(_key, out dict);
        dict.TryGetFloat(maxfullCapacityKey, out _maxfullCapacity);
    }
    public void Reset_realMoney()
    {
        GDEDataManager.ResetToDefault(_key, realMoneyKey);
        Dictionary<string, object> dict;
        GDEDataManager.Get(_key, out dict);
        dict.TryGetFloat(realMoneyKey, out _realMoney);
    }
    public void Reset_resouce()
    {
        GDEDataManager.ResetToDefault(_key, resouceKey);
        Dictionary<string, object> dict;
        GDEDataManager.Get(_key, out dict);
        dict.TryGetString(resouceKey, out _resouce);
    }
    public void Reset_icon()
    {
        GDEDataManager.ResetToDefault(_key, iconKey);
        Dictionary<string, object> dict;
        GDEDataManager.Get(_key, out dict);
        dict.TryGetString(iconKey, out _icon);
    }
    public void Reset_purcharkey()
    {
        GDEDataManager.ResetToDefault(_key, purcharkeyKey);
        Dictionary<string, object> dict;
        GDEDataManager.Get(_key, out dict);
        dict.TryGetString(purcharkeyKey, out _purcharkey);
    }
    public void Reset_paintcolor()
    {
        GDEDataManager.ResetToDefault(_key, paintcolorKey);
        Dictionary<string, object> dict;
        GDEDataManager.Get(_key, out dict);
        dict.TryGetColor(paintcolorKey, out _paintcolor);
    }
    public void Reset_trashmasterItem()
    {
        GDEDataManager.ResetToDefault(_key, trashmasterItemKey);
        Dictionary<string, object> dict;
        GDEDataManager.Get(_key, out dict);
        dict.TryGetString(trashmasterItemKey, out _trashmasterItem);
    }
    
    /// <summary>
    /// Unlike the single-field resets, this reloads every field through LoadFromDict, so a null
    /// dictionary from Get falls back to saved data and saved entries are applied last.
    /// </summary>
    public void ResetAll()
    { 
        // Each call touches one field key, so their order does not matter. All ten keys must be
        // listed here, or an omitted field keeps its saved value on reload.
        GDEDataManager.ResetToDefault(_key, isunlcokKey);
        GDEDataManager.ResetToDefault(_key, moneyKey);
        GDEDataManager.ResetToDefault(_key, resouceKey);
        GDEDataManager.ResetToDefault(_key, iconKey);
        GDEDataManager.ResetToDefault(_key, paintcolorKey);
        GDEDataManager.ResetToDefault(_key, fullCapacityKey);
        GDEDataManager.ResetToDefault(_key, maxfullCapacityKey);
        GDEDataManager.ResetToDefault(_key, realMoneyKey);
        GDEDataManager.ResetToDefault(_key, purcharkeyKey);
        GDEDataManager.ResetToDefault(_key, trashmasterItemKey);
        Dictionary<string, object> dict;
        GDEDataManager.Get(_key, out dict);
        // Passing _key keeps the instance bound to the same item it was reset for.
        LoadFromDict(_key, dict);
    }
}
}
