using Quant.Common.Models;
using Quant.Core;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Quant.Services
{
    /// <summary>
    /// The securities the client knows, read from data/stocks.txt (market|code|name lines), and the
    /// market codes and names.
    /// </summary>
    public static class StockDictionary
    {
        private static readonly Lazy<List<StockInfoItem>> _stocks = new Lazy<List<StockInfoItem>>(Load);

        /// <summary>
        /// A security by code and market; the market may be a code ("SH", "SZ") or an id ("1",
        /// "2"), and an empty market matches any. Null when the security is not listed.
        /// </summary>
        public static StockInfoItem GetStockByCode(string code, string market)
        {
            if (string.IsNullOrEmpty(code))
            {
                return null;
            }
            string marketCode = market;
            if (!string.IsNullOrEmpty(market) && GetMarketByID(market).Length > 0)
            {
                marketCode = GetMarketByID(market);
            }
            return _stocks.Value.FirstOrDefault(p => p.StockCode == code
                && (string.IsNullOrEmpty(marketCode) || string.Equals(p.Market, marketCode, StringComparison.OrdinalIgnoreCase)));
        }

        /// <summary>
        /// Market code of a market id: "1" SH, "2" SZ; "" for any other id.
        /// </summary>
        public static string GetMarketByID(string marketId)
        {
            return MarketManager.GetMarketByID(marketId);
        }

        /// <summary>
        /// Display name of a market code: SH 上海, SZ 深圳; "" for any other code.
        /// </summary>
        public static string GetMarketName(string market)
        {
            switch ((market ?? string.Empty).ToUpperInvariant())
            {
                case "SH":
                    return "上海";
                case "SZ":
                    return "深圳";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Display name of a market id ("1", "2").
        /// </summary>
        public static string GetMarket(string marketId)
        {
            return GetMarketName(GetMarketByID(marketId));
        }

        private static List<StockInfoItem> Load()
        {
            var list = new List<StockInfoItem>();
            string file = Path.Combine(AppContext.BaseDirectory, "data", "stocks.txt");
            if (!File.Exists(file))
            {
                LogHelper.Error("证券列表文件不存在：" + file);
                return list;
            }
            foreach (string line in File.ReadAllLines(file))
            {
                string[] arr = line.Trim().Split('|');
                if (line.StartsWith("#") || arr.Length < 3)
                {
                    continue;
                }
                string market = arr[0].Trim().ToUpperInvariant();
                list.Add(new StockInfoItem
                {
                    Market = market,
                    MarketID = market == "SH" ? 1 : 2,
                    MarketName = GetMarketName(market),
                    StockCode = arr[1].Trim(),
                    StockName = arr[2].Trim()
                });
            }
            return list;
        }
    }
}
