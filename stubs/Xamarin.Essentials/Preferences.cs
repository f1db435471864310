// Stand-in for Xamarin.Essentials.Preferences: the values are kept as JSON in preferences.json
// under FileSystem.AppDataDirectory.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace Xamarin.Essentials
{
    public static class Preferences
    {
        static readonly object locker = new object();

        static string FilePath => Path.Combine(FileSystem.AppDataDirectory, "preferences.json");

        static Dictionary<string, string> Load()
        {
            var path = FilePath;
            return File.Exists(path)
                ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) ?? new Dictionary<string, string>()
                : new Dictionary<string, string>();
        }

        static T Read<T>(string key, T defaultValue, Func<string, T> parse)
        {
            lock (locker)
                return Load().TryGetValue(key, out var value) && value != null ? parse(value) : defaultValue;
        }

        static void Write(string key, string value)
        {
            lock (locker)
            {
                var values = Load();
                if (value == null) values.Remove(key); else values[key] = value;
                File.WriteAllText(FilePath, JsonSerializer.Serialize(values));
            }
        }

        public static bool ContainsKey(string key)
        {
            lock (locker) return Load().ContainsKey(key);
        }

        public static void Remove(string key) => Write(key, null);

        public static void Clear()
        {
            lock (locker) File.Delete(FilePath);
        }

        public static string Get(string key, string defaultValue) => Read(key, defaultValue, v => v);
        public static bool Get(string key, bool defaultValue) => Read(key, defaultValue, bool.Parse);
        public static int Get(string key, int defaultValue) => Read(key, defaultValue, v => int.Parse(v, CultureInfo.InvariantCulture));
        public static long Get(string key, long defaultValue) => Read(key, defaultValue, v => long.Parse(v, CultureInfo.InvariantCulture));
        public static double Get(string key, double defaultValue) => Read(key, defaultValue, v => double.Parse(v, CultureInfo.InvariantCulture));
        public static DateTime Get(string key, DateTime defaultValue) => Read(key, defaultValue, v => DateTime.FromBinary(long.Parse(v, CultureInfo.InvariantCulture)));

        public static void Set(string key, string value) => Write(key, value);
        public static void Set(string key, bool value) => Write(key, value.ToString());
        public static void Set(string key, int value) => Write(key, value.ToString(CultureInfo.InvariantCulture));
        public static void Set(string key, long value) => Write(key, value.ToString(CultureInfo.InvariantCulture));
        public static void Set(string key, double value) => Write(key, value.ToString("R", CultureInfo.InvariantCulture));
        public static void Set(string key, DateTime value) => Write(key, value.ToBinary().ToString(CultureInfo.InvariantCulture));
    }
}
