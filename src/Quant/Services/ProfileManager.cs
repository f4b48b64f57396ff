using Newtonsoft.Json;
using System.Collections.Generic;
using System.IO;

namespace Quant.Services
{
    /// <summary>
    /// Per-account settings, kept as key/value pairs in one JSON file per fund account under
    /// ProfileSetting.DataDir/profiles. Every call reads the file, so values saved by an earlier run
    /// (or another process) are seen.
    /// </summary>
    public static class ProfileManager
    {
        private static readonly object _lock = new object();

        /// <summary>
        /// The stored value of key for the fund account, or defaultValue when none is stored.
        /// </summary>
        public static string GetProfile(string fundID, string key, string defaultValue)
        {
            lock (_lock)
            {
                string value;
                return Read(fundID).TryGetValue(key, out value) ? value : defaultValue;
            }
        }

        /// <summary>
        /// Stores value under key for the fund account.
        /// </summary>
        public static void SaveProfile(string fundID, string key, string value)
        {
            lock (_lock)
            {
                var values = Read(fundID);
                values[key] = value;
                string file = GetFile(fundID);
                Directory.CreateDirectory(Path.GetDirectoryName(file));
                File.WriteAllText(file, JsonConvert.SerializeObject(values, Formatting.Indented));
            }
        }

        private static Dictionary<string, string> Read(string fundID)
        {
            string file = GetFile(fundID);
            if (!File.Exists(file))
            {
                return new Dictionary<string, string>();
            }
            return JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(file)) ?? new Dictionary<string, string>();
        }

        private static string GetFile(string fundID)
        {
            return Path.Combine(ProfileSetting.DataDir, "profiles", fundID + ".json");
        }
    }
}
