// Stand-in for the Unity engine's PlayerPrefs: the values are kept in PlayerPrefs.json in the
// working directory, so a second start of the game reads what the first saved.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.json";
        static Dictionary<string, object> values;

        static Dictionary<string, object> Values => values ??= File.Exists(FileName)
            ? JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(FileName))
            : new Dictionary<string, object>();

        static void Set(string key, object value)
        {
            Values[key] = value;
            File.WriteAllText(FileName, JsonConvert.SerializeObject(values));
        }

        public static void SetInt(string key, int value) => Set(key, value);

        public static void SetString(string key, string value) => Set(key, value);

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Values.TryGetValue(key, out var value) && value is long or int ? System.Convert.ToInt32(value) : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Values.TryGetValue(key, out var value) && value is string text ? text : defaultValue;
        }

        public static void DeleteAll()
        {
            Values.Clear();
            File.Delete(FileName);
        }
    }
}
