// Stand-in for the market-data SDK (MdApi) and its history server, which cannot be had. Written
// from its callers (NORTAVELHelper.GetStockHistoryFromServer, SipMessager): the "server" is
// a folder of CSV files (setting HistoryDataDir, relative to the program folder), one file per
// security and restore type named <market>.<code>_<restore type number>.csv, with lines
// date,open,high,low,close,preclose,volume,amount (date yyyy-MM-dd; a first line that does not
// start with a digit is a header). GetSecurityKdata serves the day bars within the range asked.
using Quant.Common.Models;
using Quant.Core;
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Quant.UnifiedApi
{
    public class MdApi
    {
        private readonly string _dataDir;

        /// <summary>
        /// A client of the history server whose bar files are in dataDir (null: the folder the
        /// HistoryDataDir setting names).
        /// </summary>
        public MdApi(string dataDir = null)
        {
            _dataDir = dataDir ?? Path.Combine(AppContext.BaseDirectory, AppSettings.Get("HistoryDataDir", "history"));
        }

        public bool IsConnected { get; set; }

        /// <summary>
        /// Connects to the history server: succeeds when a host, a port and a user are given and the
        /// server's bar folder exists.
        /// </summary>
        public void Connect(string host, int port, string user, string secret)
        {
            IsConnected = !string.IsNullOrEmpty(host) && port > 0 && !string.IsNullOrEmpty(user) && Directory.Exists(_dataDir);
            if (!IsConnected)
            {
                LogHelper.Error(string.Format("连接历史行情服务器{0}:{1}失败", host, port));
            }
        }

        /// <summary>
        /// Day bars of the securities from one date to another (yyyy-MM-dd, both inclusive),
        /// oldest first. Only the cycle "1day" is served; a security with no file has no bars.
        /// </summary>
        public ObservableCollection<StockKData> GetSecurityKdata(ObservableCollection<StockInfoItem> items, string from, string to, string cycle, KdataRestoreType restoreType)
        {
            var list = new ObservableCollection<StockKData>();
            if (!IsConnected)
            {
                throw new InvalidOperationException("history server not connected");
            }
            if (cycle != "1day")
            {
                throw new ArgumentException("unsupported cycle: " + cycle, nameof(cycle));
            }
            DateTime start = DateTime.ParseExact(from, "yyyy-MM-dd", CultureInfo.InvariantCulture);
            DateTime end = DateTime.ParseExact(to, "yyyy-MM-dd", CultureInfo.InvariantCulture);
            foreach (var item in items)
            {
                string file = Path.Combine(_dataDir, string.Format("{0}.{1}_{2}.csv", item.Market, item.StockCode, (int)restoreType));
                if (!File.Exists(file))
                {
                    continue;
                }
                foreach (string line in File.ReadAllLines(file).Where(p => p.Length > 0 && char.IsDigit(p[0])))
                {
                    string[] f = line.Split(',');
                    DateTime date = DateTime.ParseExact(f[0].Trim(), "yyyy-MM-dd", CultureInfo.InvariantCulture);
                    if (date < start || date > end)
                    {
                        continue;
                    }
                    list.Add(new StockKData
                    {
                        Market = item.Market,
                        StockCode = item.StockCode,
                        StockName = item.StockName,
                        Time = date,
                        NOpen = decimal.Parse(f[1], CultureInfo.InvariantCulture),
                        NHigh = decimal.Parse(f[2], CultureInfo.InvariantCulture),
                        NLow = decimal.Parse(f[3], CultureInfo.InvariantCulture),
                        NClose = decimal.Parse(f[4], CultureInfo.InvariantCulture),
                        NPreClose = decimal.Parse(f[5], CultureInfo.InvariantCulture),
                        IVolume = decimal.Parse(f[6], CultureInfo.InvariantCulture),
                        IValTotal = decimal.Parse(f[7], CultureInfo.InvariantCulture)
                    });
                }
            }
            return new ObservableCollection<StockKData>(list.OrderBy(p => p.Time));
        }
    }
}
