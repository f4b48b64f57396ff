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

        // ---- market-data conversions (SipMessager)
    }
}
