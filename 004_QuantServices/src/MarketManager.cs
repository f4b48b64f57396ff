using Quant.Common.Models;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace Quant.Services
{
    /// <summary>
    /// Markets and real-time quotes.
    /// </summary>
    public static class MarketManager
    {
        /// <summary>
        /// Latest quote of each security, by market id and code.
        /// </summary>
        private static readonly ConcurrentDictionary<string, MarketRealData> _quotes = new ConcurrentDictionary<string, MarketRealData>();

        /// <summary>
        /// Market code of a market id: "1" SH, "2" SZ.
        /// </summary>
        public static string GetMarketByID(string marketId)
        {
            switch (marketId)
            {
                case "1":
                    return "SH";
                case "2":
                    return "SZ";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Keeps a quote as the latest of its security.
        /// </summary>
        public static void UpdateMarketData(MarketRealData data)
        {
            _quotes[data.MarketID + "." + data.StockCode] = data;
        }

        /// <summary>
        /// The latest quotes held for the given securities.
        /// </summary>
        public static List<MarketRealData> GetMarketData(List<StockInfoItem> items)
        {
            return items.Select(p => _quotes.TryGetValue(p.MarketID + "." + p.StockCode, out MarketRealData data) ? data : null)
                .Where(p => p != null).ToList();
        }

        // ---- codes and security kinds (EvdeRo)

        /// <summary>
        /// A bond by its code: SH codes 01xxxx, 02xxxx and 1xxxxx; SZ codes 10xxxx to 12xxxx.
        /// The market may be a code ("SH") or an id ("1").
        /// </summary>
        public static bool IsBond(string code, string market)
        {
            if (string.IsNullOrEmpty(code) || code.Length != 6)
            {
                return false;
            }
            switch (ToMarketCode(market))
            {
                case "SH":
                    return code.StartsWith("01") || code.StartsWith("02") || code.StartsWith("1");
                case "SZ":
                    return code.StartsWith("10") || code.StartsWith("11") || code.StartsWith("12");
                default:
                    return false;
            }
        }

        /// <summary>
        /// A reverse repo (government bond repo lent by the client) by its code: SH 204xxx, SZ
        /// 1318xx.
        /// </summary>
        public static bool IsReverseRepurchase(string code, string market)
        {
            if (string.IsNullOrEmpty(code) || code.Length != 6)
            {
                return false;
            }
            switch (ToMarketCode(market))
            {
                case "SH":
                    return code.StartsWith("204");
                case "SZ":
                    return code.StartsWith("1318");
                default:
                    return false;
            }
        }

        private static string ToMarketCode(string market)
        {
            string code = GetMarketByID(market);
            return code.Length > 0 ? code : (market ?? string.Empty).ToUpperInvariant();
        }

        // ---- market-data conversions (SipMessager)
    }
}
