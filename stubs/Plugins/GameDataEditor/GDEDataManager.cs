// Stand-in for the Game Data Editor runtime: loads the JSON data table from Resources and keeps changed values in PlayerPrefs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json;
using UnityEngine;

namespace GameDataEditor
{
    /// <summary>
    /// The table is one JSON object: row key -> row object, each row tagged with its schema in "_gdeSchema".
    /// Changed values are saved in PlayerPrefs under "row_field"; lists and colours as comma-separated text.
    /// </summary>
    public static class GDEDataManager
    {
        public const string SchemaField = "_gdeSchema";

        static Dictionary<string, object> dataDictionary = new Dictionary<string, object>();

        public static Dictionary<string, object> DataDictionary
        {
            get { return dataDictionary; }
        }

        public static bool Init(string dataFilePath)
        {
            TextAsset asset = Resources.Load<TextAsset>(dataFilePath);
            if (asset == null)
            {
                Debug.LogError("GDE data file not found: " + dataFilePath);
                return false;
            }

            using (JsonDocument doc = JsonDocument.Parse(asset.text))
            {
                dataDictionary = (Dictionary<string, object>)ToPlain(doc.RootElement);
            }
            return true;
        }

        static object ToPlain(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    Dictionary<string, object> dict = new Dictionary<string, object>();
                    foreach (JsonProperty p in e.EnumerateObject())
                    {
                        dict[p.Name] = ToPlain(p.Value);
                    }
                    return dict;
                case JsonValueKind.Array:
                    List<object> list = new List<object>();
                    foreach (JsonElement item in e.EnumerateArray())
                    {
                        list.Add(ToPlain(item));
                    }
                    return list;
                case JsonValueKind.Number:
                    long l;
                    if (e.TryGetInt64(out l))
                    {
                        return l;
                    }
                    return e.GetDouble();
                case JsonValueKind.String:
                    return e.GetString();
                case JsonValueKind.True:
                    return true;
                case JsonValueKind.False:
                    return false;
                default:
                    return null;
            }
        }

        public static bool Get(string key, out Dictionary<string, object> data)
        {
            object row;
            dataDictionary.TryGetValue(key, out row);
            data = row as Dictionary<string, object>;
            return data != null;
        }

        public static bool GetAllDataKeysBySchema(string schema, out List<string> dataKeys)
        {
            dataKeys = new List<string>();
            foreach (KeyValuePair<string, object> pair in dataDictionary)
            {
                Dictionary<string, object> row = pair.Value as Dictionary<string, object>;
                object rowSchema;
                if (row != null && row.TryGetValue(SchemaField, out rowSchema) && (rowSchema as string) == schema)
                {
                    dataKeys.Add(pair.Key);
                }
            }
            return dataKeys.Count > 0;
        }

        /// <summary>
        /// Drops the saved value so the row's default from the table applies again.
        /// </summary>
        public static void ResetToDefault(string itemName, string fieldName)
        {
            PlayerPrefs.DeleteKey(itemName + "_" + fieldName);
            PlayerPrefs.Save();
        }

        public static bool GetBool(string key, bool defaultVal)
        {
            return PlayerPrefs.GetInt(key, defaultVal ? 1 : 0) == 1;
        }

        public static void SetBool(string key, bool val)
        {
            PlayerPrefs.SetInt(key, val ? 1 : 0);
            PlayerPrefs.Save();
        }

        public static int GetInt(string key, int defaultVal)
        {
            return PlayerPrefs.GetInt(key, defaultVal);
        }

        public static void SetInt(string key, int val)
        {
            PlayerPrefs.SetInt(key, val);
            PlayerPrefs.Save();
        }

        public static float GetFloat(string key, float defaultVal)
        {
            return PlayerPrefs.GetFloat(key, defaultVal);
        }

        public static void SetFloat(string key, float val)
        {
            PlayerPrefs.SetFloat(key, val);
            PlayerPrefs.Save();
        }

        public static string GetString(string key, string defaultVal)
        {
            return PlayerPrefs.HasKey(key) ? PlayerPrefs.GetString(key) : defaultVal;
        }

        public static void SetString(string key, string val)
        {
            PlayerPrefs.SetString(key, val);
            PlayerPrefs.Save();
        }

        public static Color GetColor(string key, Color defaultVal)
        {
            List<float> parts = GetFloatList(key, null);
            if (parts == null || parts.Count < 4)
            {
                return defaultVal;
            }
            return new Color(parts[0], parts[1], parts[2], parts[3]);
        }

        public static void SetColor(string key, Color val)
        {
            SetFloatList(key, new List<float> { val.r, val.g, val.b, val.a });
        }

        public static List<float> GetFloatList(string key, List<float> defaultVal)
        {
            if (!PlayerPrefs.HasKey(key))
            {
                return defaultVal;
            }
            List<float> list = new List<float>();
            foreach (string part in SplitList(PlayerPrefs.GetString(key)))
            {
                list.Add(float.Parse(part, CultureInfo.InvariantCulture));
            }
            return list;
        }

        public static void SetFloatList(string key, List<float> val)
        {
            List<string> parts = new List<string>();
            foreach (float f in val)
            {
                parts.Add(f.ToString("R", CultureInfo.InvariantCulture));
            }
            SetString(key, string.Join(",", parts));
        }

        /// <summary>
        /// A custom field is saved as the key of the row it points at.
        /// </summary>
        public static T GetCustom<T>(string key, T defaultVal) where T : IGDEData, new()
        {
            if (!PlayerPrefs.HasKey(key))
            {
                return defaultVal;
            }
            T val;
            dataDictionary.TryGetCustom(PlayerPrefs.GetString(key), out val);
            return val;
        }

        public static void SetCustom<T>(string key, T val) where T : IGDEData
        {
            SetString(key, val == null ? string.Empty : val.Key);
        }

        public static List<T> GetCustomList<T>(string key, List<T> defaultVal) where T : IGDEData, new()
        {
            if (!PlayerPrefs.HasKey(key))
            {
                return defaultVal;
            }
            List<T> list = new List<T>();
            foreach (string rowKey in SplitList(PlayerPrefs.GetString(key)))
            {
                T val;
                if (dataDictionary.TryGetCustom(rowKey, out val))
                {
                    list.Add(val);
                }
            }
            return list;
        }

        public static void SetCustomList<T>(string key, List<T> val) where T : IGDEData
        {
            List<string> keys = new List<string>();
            foreach (T item in val)
            {
                keys.Add(item.Key);
            }
            SetString(key, string.Join(",", keys));
        }

        static string[] SplitList(string text)
        {
            return text.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
        }
    }
}
