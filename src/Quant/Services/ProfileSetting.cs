using Quant.Core;
using System;
using System.IO;

namespace Quant.Services
{
    /// <summary>
    /// Folders of the user's files (settings DataDir and StockDataDir). When a setting is empty,
    /// the folder is under the program folder. Each folder is created when it is asked for.
    /// </summary>
    public static class ProfileSetting
    {
        private static string _dataDir = AppSettings.Get("DataDir");
        private static string _stockDataDir = AppSettings.Get("StockDataDir");

        /// <summary>
        /// Per-account profiles and downloaded files.
        /// </summary>
        public static string DataDir
        {
            get { return _dataDir = Ensure(_dataDir, "userdata"); }
            set { _dataDir = value; }
        }

        /// <summary>
        /// The K-line cache; by default the "stock" folder of DataDir.
        /// </summary>
        public static string StockDataDir
        {
            get { return _stockDataDir = Ensure(string.IsNullOrEmpty(_stockDataDir) ? Path.Combine(DataDir, "stock") : _stockDataDir, null); }
            set { _stockDataDir = value; }
        }

        private static string Ensure(string dir, string defaultName)
        {
            if (string.IsNullOrEmpty(dir))
            {
                dir = Path.Combine(AppContext.BaseDirectory, defaultName);
            }
            Directory.CreateDirectory(dir);
            return dir;
        }
    }
}
