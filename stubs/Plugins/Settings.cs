// Stand-in for Xam.Plugins.Settings (Plugin.Settings.CrossSettings, Plugin.Settings.Abstractions.ISettings):
// keeps each value under its key, as a phone's preferences do, in a JSON file at CrossSettings.FilePath.
// Every write saves the file and every read reads it.
using System;
using System.IO;
using Newtonsoft.Json.Linq;
using Plugin.Settings.Abstractions;

namespace Plugin.Settings.Abstractions
{
    /// <summary>
    /// Only the bool, string and int overloads are here, with no fileName argument, and the setters
    /// return void; the plugin's ISettings also covers other value types and has Remove, Clear and
    /// Contains, and its AddOrUpdateValue returns bool.
    /// </summary>
    public interface ISettings
    {
        bool GetValueOrDefault(string key, bool defaultValue);
        string GetValueOrDefault(string key, string defaultValue);
        int GetValueOrDefault(string key, int defaultValue);
        void AddOrUpdateValue(string key, bool value);
        void AddOrUpdateValue(string key, string value);
        void AddOrUpdateValue(string key, int value);
    }
}

namespace Plugin.Settings
{
    public static class CrossSettings
    {
        public static string FilePath { get; set; } =
            Environment.GetEnvironmentVariable("XAM_SETTINGS_FILE") ?? Path.Combine(AppContext.BaseDirectory, "settings.json");

        public static ISettings Current { get; } = new JsonFileSettings();

        class JsonFileSettings : ISettings
        {
            public bool GetValueOrDefault(string key, bool defaultValue) => Get(key, defaultValue);
            public string GetValueOrDefault(string key, string defaultValue) => Get(key, defaultValue);
            public int GetValueOrDefault(string key, int defaultValue) => Get(key, defaultValue);
            public void AddOrUpdateValue(string key, bool value) => Set(key, value);
            public void AddOrUpdateValue(string key, string value) => Set(key, value);
            public void AddOrUpdateValue(string key, int value) => Set(key, value);

            static JObject Load() => File.Exists(FilePath) ? JObject.Parse(File.ReadAllText(FilePath)) : new JObject();

            static T Get<T>(string key, T defaultValue) =>
                Load().TryGetValue(key, out var token) ? token.ToObject<T>() : defaultValue;

            static void Set<T>(string key, T value)
            {
                var values = Load();
                values[key] = value == null ? JValue.CreateNull() : JToken.FromObject(value);
                File.WriteAllText(FilePath, values.ToString());
            }
        }
    }
}
