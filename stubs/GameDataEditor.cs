// Replacement for the Game Data Editor runtime (GameDataEditor): reads the plain GDE JSON data file and keeps changed fields in PlayerPrefs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;

namespace GameDataEditor
{
    public abstract class IGDEData
    {
        protected string _key;

        public string Key => _key;

        public abstract void LoadFromDict(string dataKey, Dictionary<string, object> dict);

        public abstract void LoadFromSavedData(string dataKey);
    }

    public static class GDEDataManager
    {
        public static Dictionary<string, object> DataDictionary { get; private set; } = new Dictionary<string, object>();

        private static List<string> recordOrder = new List<string>();

        public static bool Init(string dataFileName)
        {
            DataDictionary = new Dictionary<string, object>();
            recordOrder = new List<string>();
            string path = Path.Combine(AppContext.BaseDirectory, "Resources", dataFileName + ".json");
            using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(path)))
            {
                foreach (JsonProperty record in doc.RootElement.EnumerateObject())
                {
                    DataDictionary[record.Name] = ToValue(record.Value);
                    recordOrder.Add(record.Name);
                }
            }
            return true;
        }

        private static object ToValue(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.True: return true;
                case JsonValueKind.False: return false;
                case JsonValueKind.Number: return e.TryGetInt32(out int i) ? i : e.GetSingle();
                case JsonValueKind.String: return e.GetString();
                case JsonValueKind.Array: return e.EnumerateArray().Select(ToValue).ToList();
                case JsonValueKind.Object: return e.EnumerateObject().ToDictionary(p => p.Name, p => ToValue(p.Value));
                default: return null;
            }
        }

        public static bool GetAllDataKeysBySchema(string schema, out List<string> dataKeys)
        {
            dataKeys = recordOrder.Where(k => DataDictionary[k] is Dictionary<string, object> d
                && d.TryGetValue("_gdeSchema", out object s) && (string)s == schema).ToList();
            return dataKeys.Count > 0;
        }

        public static bool Get(string key, out Dictionary<string, object> data)
        {
            data = DataDictionary.TryGetValue(key, out object o) ? o as Dictionary<string, object> : null;
            return data != null;
        }

        public static bool GetBool(string key, bool defaultValue) => PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) == 1;

        public static int GetInt(string key, int defaultValue) => PlayerPrefs.GetInt(key, defaultValue);

        public static float GetFloat(string key, float defaultValue) => PlayerPrefs.GetFloat(key, defaultValue);

        public static string GetString(string key, string defaultValue) => PlayerPrefs.GetString(key, defaultValue);

        public static Color GetColor(string key, Color defaultValue)
        {
            string saved = PlayerPrefs.GetString(key, null);
            if (saved == null)
                return defaultValue;
            float[] c = saved.Split(',').Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
            return new Color(c[0], c[1], c[2], c[3]);
        }

        public static T GetCustom<T>(string key, T defaultValue) where T : IGDEData, new()
        {
            string recordKey = GetString(key, defaultValue?.Key);
            return recordKey != null && DataDictionary.TryGetCustom(recordKey, out T value) ? value : defaultValue;
        }

        public static List<T> GetCustomList<T>(string key, List<T> defaultValue) where T : IGDEData, new()
        {
            string joined = GetString(key, defaultValue == null ? null : string.Join(",", defaultValue.Select(d => d.Key)));
            if (joined == null)
                return null;
            var list = new List<T>();
            foreach (string recordKey in joined.Split(',', StringSplitOptions.RemoveEmptyEntries))
            {
                if (DataDictionary.TryGetCustom(recordKey, out T item))
                    list.Add(item);
            }
            return list;
        }

        public static void SetBool(string key, bool value) => PlayerPrefs.SetInt(key, value ? 1 : 0);

        public static void SetInt(string key, int value) => PlayerPrefs.SetInt(key, value);

        public static void SetFloat(string key, float value) => PlayerPrefs.SetFloat(key, value);

        public static void SetString(string key, string value) => PlayerPrefs.SetString(key, value);

        public static void SetColor(string key, Color value) =>
            PlayerPrefs.SetString(key, string.Join(",", new[] { value.r, value.g, value.b, value.a }.Select(f => f.ToString("R", CultureInfo.InvariantCulture))));

        public static void SetCustom<T>(string key, T value) where T : IGDEData => PlayerPrefs.SetString(key, value.Key);

        public static void SetCustomList<T>(string key, List<T> value) where T : IGDEData =>
            PlayerPrefs.SetString(key, string.Join(",", value.Select(v => v.Key)));

        public static void ResetToDefault(string recordKey, string fieldName) => PlayerPrefs.DeleteKey(recordKey + "_" + fieldName);
    }

    public static class DictionaryExtensions
    {
        public static bool TryGetBool(this Dictionary<string, object> dict, string key, out bool value)
        {
            value = dict.TryGetValue(key, out object o) && o is bool b && b;
            return o is bool;
        }

        public static bool TryGetInt(this Dictionary<string, object> dict, string key, out int value)
        {
            value = 0;
            if (!dict.TryGetValue(key, out object o) || !(o is int || o is float))
                return false;
            value = Convert.ToInt32(o);
            return true;
        }

        public static bool TryGetFloat(this Dictionary<string, object> dict, string key, out float value)
        {
            value = 0f;
            if (!dict.TryGetValue(key, out object o) || !(o is int || o is float))
                return false;
            value = Convert.ToSingle(o);
            return true;
        }

        public static bool TryGetString(this Dictionary<string, object> dict, string key, out string value)
        {
            value = dict.TryGetValue(key, out object o) ? o as string : null;
            return value != null;
        }

        public static bool TryGetColor(this Dictionary<string, object> dict, string key, out Color value)
        {
            value = default;
            if (!dict.TryGetValue(key, out object o) || !(o is Dictionary<string, object> c))
                return false;
            c.TryGetFloat("r", out value.r);
            c.TryGetFloat("g", out value.g);
            c.TryGetFloat("b", out value.b);
            if (!c.TryGetFloat("a", out value.a))
                value.a = 1f;
            return true;
        }

        // The value under key is either a record (looked up by its record key) or the key string of a record.
        public static bool TryGetCustom<T>(this Dictionary<string, object> dict, string key, out T value) where T : IGDEData, new()
        {
            value = null;
            if (key == null || !dict.TryGetValue(key, out object o))
                return false;
            string recordKey = key;
            if (o is string referenced)
            {
                recordKey = referenced;
                GDEDataManager.DataDictionary.TryGetValue(referenced, out o);
            }
            if (!(o is Dictionary<string, object> record))
                return false;
            value = new T();
            value.LoadFromDict(recordKey, record);
            return true;
        }

        public static bool TryGetCustomList<T>(this Dictionary<string, object> dict, string key, out List<T> value) where T : IGDEData, new()
        {
            value = null;
            if (!dict.TryGetValue(key, out object o) || !(o is List<object> keys))
                return false;
            value = new List<T>();
            foreach (object recordKey in keys)
            {
                if (GDEDataManager.DataDictionary.TryGetCustom(recordKey as string, out T item))
                    value.Add(item);
            }
            return true;
        }
    }
}
