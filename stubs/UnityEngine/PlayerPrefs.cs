// Stand-in for the Unity engine: PlayerPrefs, kept in memory and saved as one JSON file.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine {
    /// <summary>
    /// String and int values. The first use reads PlayerPrefs.json from
    /// Application.persistentDataPath if it exists; Save() writes it.
    /// </summary>
    public static class PlayerPrefs {
        internal static Dictionary<string, object> data;

        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        static Dictionary<string, object> Data {
            get {
                if (data == null) {
                    data = new Dictionary<string, object>();
                    if (File.Exists(FilePath)) {
                        foreach (KeyValuePair<string, JsonElement> pair in JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath))) {
                            data[pair.Key] = pair.Value.ValueKind == JsonValueKind.Number ? pair.Value.GetInt32() : pair.Value.GetString();
                        }
                    }
                }
                return data;
            }
        }

        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue) => Data.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static void SetString(string key, string value) => Data[key] = value;
        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => Data.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static void SetInt(string key, int value) => Data[key] = value;
        public static bool HasKey(string key) => Data.ContainsKey(key);
        public static void DeleteKey(string key) => Data.Remove(key);

        public static void Save() {
            Directory.CreateDirectory(Application.persistentDataPath);
            // Unity keeps PlayerPrefs in a platform store such as the Windows registry, not in a
            // JSON file under persistentDataPath.
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Data));
        }
    }
}
