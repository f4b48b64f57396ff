/*
 * Checks NORTAVELHelper.GetStockDayHistory against an MdApi that reads CSV files from a directory,
 * such as SH.600000_0.csv. Fetched bars are kept in a cache file under
 * ProfileSetting.StockDataDir: a 230-byte header, then 44 bytes per bar. The first call fetches
 * from the files and writes the cache in the background, which is why the tests poll its length
 * with WaitForLength. A later call reads the cache and fetches only bars after its EndTime. A
 * cache whose length leaves a partial record is fetched again from the server files.
 */
using Quant.Common.Models;
using Quant.EvdeRo;
using Quant.Services;
using Quant.UnifiedApi;
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

namespace BackEnd.Tests
{
    /// <summary>
    /// Day K-line history from the history server (MdApi) and its file cache.
    /// </summary>
    [Collection("EvdeRo")]
    public class EvdeRoHistoryTests
    {
        /// <summary>
        /// Three consecutive day bars in the header's column order. The tests read back the closes
        /// 10.20, 10.30 and 10.10 and the last amount, 15300000.25.
        /// </summary>
        private const string Bars =
            "date,open,high,low,close,preclose,volume,amount\n" +
            "2024-01-02,10.01,10.25,9.98,10.20,10.00,1234500,12600000.5\n" +
            "2024-01-03,10.20,10.40,10.10,10.30,10.20,2000000,20500000\n" +
            "2024-01-04,10.30,10.35,10.05,10.10,10.30,1500000,15300000.25\n";

        [Fact]
        public void DayHistoryIsFetchedOnceThenReadFromTheCacheFile()
        {
            using (var dir = new TempDir())
            {
                string server = dir.Sub("history");
                File.WriteAllText(Path.Combine(server, "SH.600000_0.csv"), Bars);
                ProfileSetting.StockDataDir = dir.Sub("stock");
                var item = StockDictionary.GetStockByCode("600000", "SH");
                var mdApi = new MdApi(server);

                // Start and end are both today, yet all three older bars come back from this first
                // fetch.
                var first = NORTAVELHelper.GetStockDayHistory(item, DateTime.Today, DateTime.Today, default(KdataRestoreType), mdApi);

                // The test never connects mdApi itself; the fetch does it.
                Assert.True(mdApi.IsConnected);
                Assert.Equal(new[] { new DateTime(2024, 1, 2), new DateTime(2024, 1, 3), new DateTime(2024, 1, 4) }, first.Select(p => p.Time).ToArray());
                Assert.Equal(10.20m, first[0].NClose);
                Assert.Equal(1234500m, first[0].IVolume);

                // the cache is written in the background: 230 header bytes and 44 per bar
                string cacheFile = ProfileSetting.StockDataDir + "\\" + "SH.600000_0_0";
                // 230 + 3 × 44 = 362 bytes; the wait only succeeds at exactly that length.
                Assert.True(WaitForLength(cacheFile, 230 + 3 * 44), "cache file not written");

                // With the server file gone, the second call can only be served from the cache.
                File.Delete(Path.Combine(server, "SH.600000_0.csv"));
                var second = NORTAVELHelper.GetStockDayHistory(item, DateTime.Today, DateTime.Today, default(KdataRestoreType), mdApi);

                Assert.Equal(first.Select(p => p.Time), second.Select(p => p.Time));
                Assert.Equal(first.Select(p => p.NClose), second.Select(p => p.NClose));
                // The amount column ends up in IValTotal and keeps its two decimals through the
                // cache.
                Assert.Equal(15300000.25m, second[2].IValTotal);

                var profile = NORTAVELHelper.ReadStockHistoryFile("600000", "SH", PeriodTypeEnum.Day, default(KdataRestoreType));
                Assert.Equal("1.0", profile.Version);
                Assert.Equal(new DateTime(2024, 1, 2), profile.StartTime);
                Assert.Equal(new DateTime(2024, 1, 4), profile.EndTime);
                Assert.Equal(3, profile.Count);
            }
        }

        [Fact]
        public void OnlyBarsAfterTheCachedEndAreFetched()
        {
            using (var dir = new TempDir())
            {
                string server = dir.Sub("history");
                File.WriteAllText(Path.Combine(server, "SZ.000001_0.csv"), Bars);
                ProfileSetting.StockDataDir = dir.Sub("stock");
                var item = StockDictionary.GetStockByCode("000001", "SZ");
                // The cached bar at EndTime has a close of 99, where the server data would give
                // 10.30, so the result shows which source each bar came from.
                var cached = new Quant.Common.Models.NORTAVEL.StockKDataProfile
                {
                    Version = NORTAVELSetting.StockKDataFileVersion,
                    StockCode = "000001",
                    Market = "SZ",
                    Period = PeriodTypeEnum.Day,
                    RestoreType = default(KdataRestoreType),
                    StartTime = new DateTime(2024, 1, 2),
                    EndTime = new DateTime(2024, 1, 3),
                    Count = 1,
                    List = new System.Collections.ObjectModel.ObservableCollection<StockKData> { new StockKData { Time = new DateTime(2024, 1, 3), NClose = 99m } }
                };
                NORTAVELHelper.WriteStockHistoryFile(cached);

                var list = NORTAVELHelper.GetStockDayHistory(item, DateTime.Today, DateTime.Today, default(KdataRestoreType), new MdApi(server));

                // 99 comes from the cache, and only the bar after EndTime (10.10) is fetched; the
                // bar at EndTime is not fetched again.
                Assert.Equal(new[] { 99m, 10.10m }, list.Select(p => p.NClose).ToArray());
                // Two bars after the rewrite: 230 + 2 × 44 = 318 bytes.
                Assert.True(WaitForLength(ProfileSetting.StockDataDir + "\\" + "SZ.000001_0_0", 230 + 2 * 44), "cache file not rewritten");
            }
        }

        [Fact]
        public void ACacheFileWithAShortRecordIsFetchedAnew()
        {
            using (var dir = new TempDir())
            {
                string server = dir.Sub("history");
                File.WriteAllText(Path.Combine(server, "SZ.000001_0.csv"), Bars);
                ProfileSetting.StockDataDir = dir.Sub("stock");
                string cacheFile = ProfileSetting.StockDataDir + "\\" + "SZ.000001_0_0";
                NORTAVELHelper.WriteStockHistoryFile(new Quant.Common.Models.NORTAVEL.StockKDataProfile { Version = "1.0", StockCode = "000001", Market = "SZ", StartTime = new DateTime(2024, 1, 2), EndTime = new DateTime(2024, 1, 2), List = new System.Collections.ObjectModel.ObservableCollection<StockKData>() });
                // The five appended bytes leave a partial record after the header, so the cache no
                // longer matches whole 44-byte records.
                File.AppendAllText(cacheFile, "short");

                var list = NORTAVELHelper.GetStockDayHistory(StockDictionary.GetStockByCode("000001", "SZ"), DateTime.Today, DateTime.Today, default(KdataRestoreType), new MdApi(server));

                // All three bars come from the server, and the rewrite drops the stray bytes,
                // bringing the file back to 230 + 3 × 44.
                Assert.Equal(3, list.Count);
                Assert.True(WaitForLength(cacheFile, 230 + 3 * 44), "cache file not rewritten");
            }
        }

        /// <summary>
        /// Polls up to 100 times, 50 ms apart (about 5 seconds), for the file to exist with exactly
        /// the given length, because the background cache write may still be running.
        /// </summary>
        private static bool WaitForLength(string file, long length)
        {
            for (int i = 0; i < 100; i++)
            {
                if (File.Exists(file) && new FileInfo(file).Length == length)
                {
                    return true;
                }
                Thread.Sleep(50);
            }
            return false;
        }
    }
}
