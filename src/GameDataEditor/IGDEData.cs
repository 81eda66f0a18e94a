/*
 * Base for generated data objects: holds the shared key, publicly readable but set only by
 * subclasses, and requires dictionary and saved-data loading.
 */
using System.Collections.Generic;

namespace GameDataEditor
{
public abstract class IGDEData
{
    protected string _key;

    public string Key
    {
        get
        {
            return _key;
        }
        private set
        {
            _key = value;
        }
    }

    protected IGDEData()
    {
    }

    public abstract void LoadFromDict(string key, Dictionary<string, object> dict);

    public abstract void LoadFromSavedData(string key);
}
}
