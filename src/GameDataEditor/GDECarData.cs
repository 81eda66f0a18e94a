/*
 * Keeps one truck row's values in private fields, and each property setter writes its own storage
 * entry through GDEDataManager, but only when the value changes. Loading reads a defaults
 * dictionary into the fields and then lays saved entries over them, bypassing the setters so a
 * load never writes back. The three lists are public fields with no setter, so their edits reach
 * storage only through the Set_ methods. Each Reset_ method clears one stored entry and rereads
 * that field's default, and ResetAll clears every entry and reloads the whole row. The key must be
 * set, by a constructor or a load, before setters save under the truck's own names.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

namespace GameDataEditor
{
/// <summary>
/// Holds one truck's values under its data key, saved per field as key, underscore, field name:
/// "car2_nowLevel". Item fields save the key of the row they point at.
/// </summary>
[Serializable]
public class GDECarData : IGDEData
{
    /// <summary>
    /// With the key left empty, a setter used before any load writes under a name made of just the
    /// underscore and the field, such as "_money", not under the truck's own entry.
    /// </summary>
    public GDECarData()
    {
        _key = string.Empty;
    }
    
    /// <summary>
    /// Setters use the given key at once, but the fields keep their type defaults until
    /// LoadFromDict or LoadFromSavedData runs.
    /// </summary>
    public GDECarData(string key)
    {
        _key = key;
    }
    /// <summary>
    /// isunlcok is of type boolean.
    /// </summary>
    [SerializeField]
    private bool _isunlcok;
    /// <summary>
    /// The same name is the lookup in the defaults dictionary and the suffix of the storage key, so
    /// it must also match the field name in the defaults data.
    /// </summary>
    private static string isunlcokKey = "isunlcok";
    public bool isunlcok
    { 
        get { return _isunlcok; }
        set
        {
            // With key "car2", setting isunlcok from false to true stores true under
            // "car2_isunlcok", and setting true again writes nothing.
            if (_isunlcok != value)
            {
                _isunlcok = value;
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
    /// realmoney is of type float.
    /// </summary>
    [SerializeField]
    private float _realmoney;
    private static string realmoneyKey = "realmoney";
    public float realmoney
    { 
        get { return _realmoney; }
        set
        {
            // The float comparison is exact, so 1.5 and 1.5000001 count as different and the new
            // value is written.
            if (_realmoney != value)
            {
                _realmoney = value;
                GDEDataManager.SetFloat(_key + "_" + realmoneyKey, _realmoney);
            }
        } 
    }
    /// <summary>
    /// payKey is of type string.
    /// </summary>
    [SerializeField]
    private string _payKey;
    private static string payKeyKey = "payKey";
    public string payKey
    { 
        get { return _payKey; }
        set
        {
            // Strings compare by value: an equal string built elsewhere causes no write, but
            // switching between null and "" does.
            if (_payKey != value)
            {
                _payKey = value;
                GDEDataManager.SetString(_key + "_" + payKeyKey, _payKey);
            }
        } 
    }
    /// <summary>
    /// upDateMoney is of type 32 bit integer.
    /// </summary>
    [SerializeField]
    private int _upDateMoney;
    private static string upDateMoneyKey = "upDateMoney";
    public int upDateMoney
    { 
        get { return _upDateMoney; }
        set
        {
            if (_upDateMoney != value)
            {
                _upDateMoney = value;
                GDEDataManager.SetInt(_key + "_" + upDateMoneyKey, _upDateMoney);
            }
        } 
    }
    /// <summary>
    /// nowLevel is of type 32 bit integer.
    /// </summary>
    [SerializeField]
    private int _nowLevel;
    private static string nowLevelKey = "nowLevel";
    public int nowLevel
    { 
        get { return _nowLevel; }
        set
        {
            // With key "car2", raising nowLevel from 3 to 4 stores 4 under "car2_nowLevel"; a
            // repeat assignment of 4 stores nothing.
            if (_nowLevel != value)
            {
                _nowLevel = value;
                GDEDataManager.SetInt(_key + "_" + nowLevelKey, _nowLevel);
            }
        } 
    }
    /// <summary>
    /// speed is of type float.
    /// </summary>
    [SerializeField]
    private float _speed;
    private static string speedKey = "speed";
    public float speed
    { 
        get { return _speed; }
        set
        {
            if (_speed != value)
            {
                _speed = value;
                GDEDataManager.SetFloat(_key + "_" + speedKey, _speed);
            }
        } 
    }
    /// <summary>
    /// addspeed is of type float.
    /// </summary>
    [SerializeField]
    private float _addspeed;
    private static string addspeedKey = "addspeed";
    public float addspeed
    { 
        get { return _addspeed; }
        set
        {
            if (_addspeed != value)
            {
                _addspeed = value;
                GDEDataManager.SetFloat(_key + "_" + addspeedKey, _addspeed);
            }
        } 
    }
    /// <summary>
    /// handle is of type float.
    /// </summary>
    [SerializeField]
    private float _handle;
    private static string handleKey = "handle";
    public float handle
    { 
        get { return _handle; }
        set
        {
            if (_handle != value)
            {
                _handle = value;
                GDEDataManager.SetFloat(_key + "_" + handleKey, _handle);
            }
        } 
    }
    /// <summary>
    /// addhandle is of type float.
    /// </summary>
    [SerializeField]
    private float _addhandle;
    private static string addhandleKey = "addhandle";
    public float addhandle
    { 
        get { return _addhandle; }
        set
        {
            if (_addhandle != value)
            {
                _addhandle = value;
                GDEDataManager.SetFloat(_key + "_" + addhandleKey, _addhandle);
            }
        } 
    }
    /// <summary>
    /// nowpaint is of type Item.
    /// </summary>
    [SerializeField]
    private GDEItemData _nowpaint;
    private static string nowpaintKey = "nowpaint";
    public GDEItemData nowpaint
    { 
        get { return _nowpaint; }
        set
        {
            // Only this one entry is written here; later changes to the row that the field points
            // at are saved by that row's own setters under its own key.
            if (_nowpaint != value)
            {
                _nowpaint = value;
                GDEDataManager.SetCustom(_key + "_" + nowpaintKey, _nowpaint);
            }
        } 
    }
    /// <summary>
    /// nowwheel is of type Item.
    /// </summary>
    [SerializeField]
    private GDEItemData _nowwheel;
    private static string nowwheelKey = "nowwheel";
    public GDEItemData nowwheel
    { 
        get { return _nowwheel; }
        set
        {
            if (_nowwheel != value)
            {
                _nowwheel = value;
                GDEDataManager.SetCustom(_key + "_" + nowwheelKey, _nowwheel);
            }
        } 
    }
    /// <summary>
    /// current_master is of type Item.
    /// </summary>
    [SerializeField]
    private GDEItemData _current_master;
    private static string current_masterKey = "current_master";
    public GDEItemData current_master
    { 
        get { return _current_master; }
        set
        {
            if (_current_master != value)
            {
                _current_master = value;
                GDEDataManager.SetCustom(_key + "_" + current_masterKey, _current_master);
            }
        } 
    }
    /// <summary>
    /// paint_list is a list of Item rows. Edits to it are saved by Set_paint_list.
    /// </summary>
    public List<GDEItemData> paint_list;
    /// <summary>
    /// Adding, removing or replacing the whole list writes nothing, because there is no setter; the
    /// entire list is stored as one entry, such as "car2_paint_list".
    /// </summary>
    private static string paint_listKey = "paint_list";
    /// <summary>
    /// wheel_list is a list of Item rows. Edits to it are saved by Set_wheel_list.
    /// </summary>
    public List<GDEItemData> wheel_list;
    private static string wheel_listKey = "wheel_list";
    /// <summary>
    /// trashmaster_list is a list of Item rows. Edits to it are saved by Set_trashmaster_list.
    /// </summary>
    public List<GDEItemData> trashmaster_list;
    private static string trashmaster_listKey = "trashmaster_list";
    
    // use Set() right after modifying any of the lists
    public void Set_paint_list()
    {
        // The full current list is written on each call, so one call after a batch of edits is
        // enough.
        GDEDataManager.SetCustomList(_key + "_" + paint_listKey, paint_list);
    }
    public void Set_wheel_list()
    {
        GDEDataManager.SetCustomList(_key + "_" + wheel_listKey, wheel_list);
    }
    public void Set_trashmaster_list()
    {
        GDEDataManager.SetCustomList(_key + "_" + trashmaster_listKey, trashmaster_list);
    }
    
    /// <summary>
    /// Reads the row's defaults from dict, then saved values over them.
    /// </summary>
    public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
    {
        // The key is set before the null check so that both paths read saved entries under the new
        // key.
        _key = dataKey;
        if (dict == null)
        {
            // With no dictionary, saved entries are laid over whatever the fields already hold,
            // for example values from an earlier load, not over fresh defaults.
            LoadFromSavedData(dataKey);
            return;
        }
               // Fields are filled directly, not through setters, so nothing is stored here. With
               // a default money of 5000 and "car2_money" saved as 1200, the field ends at 1200;
               // with nothing saved it stays at 5000.
               dict.TryGetBool(isunlcokKey, out _isunlcok);
               dict.TryGetInt(moneyKey, out _money);
               dict.TryGetFloat(realmoneyKey, out _realmoney);
               dict.TryGetString(payKeyKey, out _payKey);
               dict.TryGetInt(upDateMoneyKey, out _upDateMoney);
               dict.TryGetInt(nowLevelKey, out _nowLevel);
               dict.TryGetFloat(speedKey, out _speed);
               dict.TryGetFloat(addspeedKey, out _addspeed);
               dict.TryGetFloat(handleKey, out _handle);
               dict.TryGetFloat(addhandleKey, out _addhandle);
               dict.TryGetCustom(nowpaintKey, out _nowpaint);
               dict.TryGetCustom(nowwheelKey, out _nowwheel);
               dict.TryGetCustom(current_masterKey, out _current_master);
               dict.TryGetCustomList(paint_listKey, out paint_list);
               dict.TryGetCustomList(wheel_listKey, out wheel_list);
               dict.TryGetCustomList(trashmaster_listKey, out trashmaster_list);
        // This must come after the dictionary reads; if it ran first, the defaults would overwrite
        // the player's saved progress.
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
        // Each read passes the field's current value as its fallback, so a new object with no
        // defaults and nothing saved keeps false, 0 and null.
        _key = dataKey;
        _isunlcok = GDEDataManager.GetBool(_key + "_" + isunlcokKey, _isunlcok);
        _money = GDEDataManager.GetInt(_key + "_" + moneyKey, _money);
        _realmoney = GDEDataManager.GetFloat(_key + "_" + realmoneyKey, _realmoney);
        _payKey = GDEDataManager.GetString(_key + "_" + payKeyKey, _payKey);
        _upDateMoney = GDEDataManager.GetInt(_key + "_" + upDateMoneyKey, _upDateMoney);
        _nowLevel = GDEDataManager.GetInt(_key + "_" + nowLevelKey, _nowLevel);
        _speed = GDEDataManager.GetFloat(_key + "_" + speedKey, _speed);
        _addspeed = GDEDataManager.GetFloat(_key + "_" + addspeedKey, _addspeed);
        _handle = GDEDataManager.GetFloat(_key + "_" + handleKey, _handle);
        _addhandle = GDEDataManager.GetFloat(_key + "_" + addhandleKey, _addhandle);
        _nowpaint = GDEDataManager.GetCustom(_key + "_" + nowpaintKey, _nowpaint);
        _nowwheel = GDEDataManager.GetCustom(_key + "_" + nowwheelKey, _nowwheel);
        _current_master = GDEDataManager.GetCustom(_key + "_" + current_masterKey, _current_master);
        // The list fields are reassigned to whatever these reads return, so code holding the
        // earlier list object may no longer be looking at the field's list.
        paint_list = GDEDataManager.GetCustomList(_key + "_" + paint_listKey, paint_list);
        wheel_list = GDEDataManager.GetCustomList(_key + "_" + wheel_listKey, wheel_list);
        trashmaster_list = GDEDataManager.GetCustomList(_key + "_" + trashmaster_listKey, trashmaster_list);
    }
    
    public void Reset_isunlcok()
    {
        // The stored entry is cleared first, then the defaults dictionary is read again; the field
        // takes the default alone, and since no setter runs, nothing is written back.
        GDEDataManager.ResetToDefault(_key, isunlcokKey);
        Dictionary<string, object> dict;
        // The dictionary is looked up under the key from the last load or constructor, so the
        // reset applies to that truck only.
        GDEDataManager.Get(_key, out dict);
        dict.TryGetBool(isunlcokKey, out _isunlcok);
    }
    public void Reset_money()
    {
        GDEDataManager.ResetToDefault(_key, moneyKey);
        Dictionary<string, object> dict;
        GDEDataManager.Get(_key, out dict);
        dict.TryGetInt(moneyKey, out _money);
    }
    public void Reset_realmoney()
    {
        GDEDataManager.ResetToDefault(_key, realmoneyKey);
        Dictionary<string, object> dict;
        GDEDataManager.Get(_key, out dict);
        dict.TryGetFloat(realmoneyKey, out _realmoney);
    }
    public void Reset_payKey()
    {
        GDEDataManager.ResetToDefault(_key, payKeyKey);
        Dictionary<string, object> dict;
        GDEDataManager.Get(_key, out dict);
        dict.TryGetString(payKeyKey, out _payKey);
    }
    public void Reset_upDateMoney()
    {
        GDEDataManager.ResetToDefault(_key, upDateMoneyKey);
        Dictionary<string, object> dict;
        GDEDataManager.Get(_key, out dict);
        dict.TryGetInt(upDateMoneyKey, out _upDateMoney);
    }
    public void Reset_nowLevel()
    {
        GDEDataManager.ResetToDefault(_key, nowLevelKey);
        Dictionary<string, object> dict;
        GDEDataManager.Get(_key, out dict);
        dict.TryGetInt(nowLevelKey, out _nowLevel);
    }
    public void Reset_speed()
    {
        GDEDataManager.ResetToDefault(_key, speedKey);
        Dictionary<string, object> dict;
        GDEDataManager.Get(_key, out dict);
        dict.TryGetFloat(speedKey, out _speed);
    }
    public void Reset_addspeed()
    {
        GDEDataManager.ResetToDefault(_key, addspeedKey);
        Dictionary<string, object> dict;
        GDEDataManager.Get(_key, out dict);
        dict.TryGetFloat(addspeedKey, out _addspeed);
    }
    public void Reset_handle()
    {
        GDEDataManager.ResetToDefault(_key, handleKey);
        Dictionary<string, object> dict;
        GDEDataManager.Get(_key, out dict);
        dict.TryGetFloat(handleKey, out _handle);
    }
    public void Reset_addhandle()
    {
        GDEDataManager.ResetToDefault(_key, addhandleKey);
        Dictionary<string, object> dict;
        GDEDataManager.Get(_key, out dict);
        dict.TryGetFloat(addhandleKey, out _addhandle);
    }
    public void Reset_nowpaint()
    {
        GDEDataManager.ResetToDefault(_key, nowpaintKey);
        Dictionary<string, object> dict;
        GDEDataManager.Get(_key, out dict);
        dict.TryGetCustom(nowpaintKey, out _nowpaint);
    }
    public void Reset_nowwheel()
    {
        GDEDataManager.ResetToDefault(_key, nowwheelKey);
        Dictionary<string, object> dict;
        GDEDataManager.Get(_key, out dict);
        dict.TryGetCustom(nowwheelKey, out _nowwheel);
    }
    public void Reset_current_master()
    {
        GDEDataManager.ResetToDefault(_key, current_masterKey);
        Dictionary<string, object> dict;
        GDEDataManager.Get(_key, out dict);
        dict.TryGetCustom(current_masterKey, out _current_master);
    }
    /// <summary>
    /// The list field is replaced by the default list from the dictionary, and any reference kept
    /// to the old list no longer matches the field.
    /// </summary>
    public void Reset_paint_list()
    {
        GDEDataManager.ResetToDefault(_key, paint_listKey);
        Dictionary<string, object> dict;
        GDEDataManager.Get(_key, out dict);
        dict.TryGetCustomList(paint_listKey, out paint_list);
    }
    public void Reset_wheel_list()
    {
        GDEDataManager.ResetToDefault(_key, wheel_listKey);
        Dictionary<string, object> dict;
        GDEDataManager.Get(_key, out dict);
        dict.TryGetCustomList(wheel_listKey, out wheel_list);
    }
    public void Reset_trashmaster_list()
    {
        GDEDataManager.ResetToDefault(_key, trashmaster_listKey);
        Dictionary<string, object> dict;
        GDEDataManager.Get(_key, out dict);
        dict.TryGetCustomList(trashmaster_listKey, out trashmaster_list);
    }
    
    /// <summary>
    /// All sixteen stored entries are cleared before the defaults are read, so the saved-data pass
    /// inside LoadFromDict finds only what the resets left.
    /// </summary>
    public void ResetAll()
    { 
        GDEDataManager.ResetToDefault(_key, isunlcokKey);
        GDEDataManager.ResetToDefault(_key, moneyKey);
        GDEDataManager.ResetToDefault(_key, realmoneyKey);
        GDEDataManager.ResetToDefault(_key, payKeyKey);
        GDEDataManager.ResetToDefault(_key, upDateMoneyKey);
        GDEDataManager.ResetToDefault(_key, nowLevelKey);
        GDEDataManager.ResetToDefault(_key, speedKey);
        GDEDataManager.ResetToDefault(_key, addspeedKey);
        GDEDataManager.ResetToDefault(_key, handleKey);
        GDEDataManager.ResetToDefault(_key, addhandleKey);
        GDEDataManager.ResetToDefault(_key, nowpaintKey);
        GDEDataManager.ResetToDefault(_key, nowwheelKey);
        GDEDataManager.ResetToDefault(_key, current_masterKey);
        GDEDataManager.ResetToDefault(_key, paint_listKey);
        GDEDataManager.ResetToDefault(_key, wheel_listKey);
        GDEDataManager.ResetToDefault(_key, trashmaster_listKey);
        // A field whose key is left out of the resets above would have its saved value read back
        // over the default during this reload.
        Dictionary<string, object> dict;
        GDEDataManager.Get(_key, out dict);
        LoadFromDict(_key, dict);
    }
}
}
