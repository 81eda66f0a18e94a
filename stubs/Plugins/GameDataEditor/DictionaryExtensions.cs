// Stand-in for the Game Data Editor dictionary extensions: typed reads of the plain values parsed from the data table.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace GameDataEditor
{
    public static class DictionaryExtensions
    {
        static bool Find(Dictionary<string, object> dict, string key, out object value)
        {
            value = null;
            return dict != null && key != null && dict.TryGetValue(key, out value) && value != null;
        }

        public static bool TryGetBool(this Dictionary<string, object> dict, string key, out bool result)
        {
            object value;
            result = Find(dict, key, out value) && Convert.ToBoolean(value, CultureInfo.InvariantCulture);
            return value != null;
        }

        public static bool TryGetInt(this Dictionary<string, object> dict, string key, out int result)
        {
            object value;
            result = Find(dict, key, out value) ? Convert.ToInt32(value, CultureInfo.InvariantCulture) : 0;
            return value != null;
        }

        public static bool TryGetFloat(this Dictionary<string, object> dict, string key, out float result)
        {
            object value;
            result = Find(dict, key, out value) ? Convert.ToSingle(value, CultureInfo.InvariantCulture) : 0f;
            return value != null;
        }

        public static bool TryGetString(this Dictionary<string, object> dict, string key, out string result)
        {
            object value;
            result = Find(dict, key, out value) ? Convert.ToString(value, CultureInfo.InvariantCulture) : null;
            return value != null;
        }

        /// <summary>
        /// A colour is a list [r, g, b, a] of numbers from 0 to 1; alpha may be left out.
        /// </summary>
        public static bool TryGetColor(this Dictionary<string, object> dict, string key, out Color result)
        {
            List<float> parts;
            result = default(Color);
            if (!dict.TryGetFloatList(key, out parts) || parts.Count < 3)
            {
                return false;
            }
            result = new Color(parts[0], parts[1], parts[2], parts.Count > 3 ? parts[3] : 1f);
            return true;
        }

        public static bool TryGetFloatList(this Dictionary<string, object> dict, string key, out List<float> result)
        {
            object value;
            result = null;
            List<object> list = Find(dict, key, out value) ? value as List<object> : null;
            if (list == null)
            {
                return false;
            }
            result = new List<float>();
            foreach (object item in list)
            {
                result.Add(Convert.ToSingle(item, CultureInfo.InvariantCulture));
            }
            return true;
        }

        /// <summary>
        /// The value is either the key of another row (a custom field) or, on the data table itself,
        /// the row. A missing row gives null.
        /// </summary>
        public static bool TryGetCustom<T>(this Dictionary<string, object> dict, string key, out T result) where T : IGDEData, new()
        {
            object value;
            result = null;
            if (!Find(dict, key, out value))
            {
                return false;
            }

            string rowKey = key;
            Dictionary<string, object> row = value as Dictionary<string, object>;
            if (row == null)
            {
                rowKey = value as string;
                if (rowKey == null || !GDEDataManager.Get(rowKey, out row))
                {
                    return false;
                }
            }

            result = new T();
            result.LoadFromDict(rowKey, row);
            return true;
        }

        public static bool TryGetCustomList<T>(this Dictionary<string, object> dict, string key, out List<T> result) where T : IGDEData, new()
        {
            object value;
            result = null;
            List<object> list = Find(dict, key, out value) ? value as List<object> : null;
            if (list == null)
            {
                return false;
            }
            result = new List<T>();
            foreach (object rowKey in list)
            {
                T item;
                if (GDEDataManager.DataDictionary.TryGetCustom(rowKey as string, out item))
                {
                    result.Add(item);
                }
            }
            return true;
        }
    }
}
