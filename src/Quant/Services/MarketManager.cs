using Quant.Common.Models;
using Quant.UnifiedApi.SipMarketApi;
using System;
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

        /// <summary>
        /// Digits of the feed's prices for a security: 3 for Shanghai/Shenzhen funds, bonds and
        /// repos, 2 otherwise.
        /// </summary>
        public static int GetPriceDigits(string code, string marketId)
        {
            code = code ?? "";
            if (marketId == "1")
            {
                return code.StartsWith("5") || code.StartsWith("0") || code.StartsWith("1") || code.StartsWith("2") ? 3 : 2;
            }
            if (marketId == "2")
            {
                return code.StartsWith("1") ? 3 : 2;
            }
            return 2;
        }

        /// <summary>
        /// Digits of the K-line and index feeds.
        /// </summary>
        private const int FeedDigits = 3;

        public static StockKData GetStockKData(Stock_KData item)
        {
            return new StockKData()
            {
                Time = ToTime(item.nDate, item.nTime * 100000),
                NPreClose = ToPrice(item.nPreClose, FeedDigits),
                NOpen = ToPrice(item.nOpen, FeedDigits),
                NHigh = ToPrice(item.nHigh, FeedDigits),
                NLow = ToPrice(item.nLow, FeedDigits),
                NClose = ToPrice(item.nClose, FeedDigits),
                IVolume = item.iVolume,
                IValTotal = item.iTurnover
            };
        }

        /// <summary>
        /// A level-1 quote; volumes are divided by unit (100: shares to lots).
        /// </summary>
        public static MarketRealData GetMarketData(Stock_MarketDataL1 item, int priceDigits, string market, decimal unit)
        {
            return GetMarketData(item.nMarketId, item.szCode, market, priceDigits, unit, item.nPreClose, item.nOpen, item.nHigh, item.nLow, item.nMatch,
                item.iVolume, item.iTurnover, item.nBidPrice, item.nBidVol, item.nAskPrice, item.nAskVol);
        }

        /// <summary>
        /// A level-2 quote; volumes are divided by unit (100: shares to lots).
        /// </summary>
        public static MarketRealData GetMarketData(Stock_MarketDataL2 item, int priceDigits, string market, decimal unit)
        {
            return GetMarketData(item.nMarketId, item.szCode, market, priceDigits, unit, item.nPreClose, item.nOpen, item.nHigh, item.nLow, item.nMatch,
                item.iVolume, item.iTurnover, item.nBidPrice, item.nBidVol, item.nAskPrice, item.nAskVol);
        }

        public static StockStepTrade GetStockStepTrade(SH_StockStepTrade item, int digits)
        {
            return new StockStepTrade()
            {
                Time = ToTime(0, item.nTradeTime),
                Price = ToPrice(item.nTradePrice, digits),
                Volume = item.iTradeQty
            };
        }

        /// <summary>
        /// A Shenzhen step trade; a cancel record has no price (0).
        /// </summary>
        public static StockStepTrade GetStockStepTrade(SZ_StockStepTrade item, int digits)
        {
            return new StockStepTrade()
            {
                Time = ToTime(0, item.nTradeTime),
                Price = item.chExecType == (byte)'4' ? 0 : ToPrice(item.nTradePrice, digits),
                Volume = item.iTradeQty
            };
        }

        public static StockIndexData GetIndexData(Stock_IndexData item)
        {
            return new StockIndexData()
            {
                NPreClose = ToPrice(item.nPreClose, FeedDigits),
                NOpen = ToPrice(item.nOpen, FeedDigits),
                NHigh = ToPrice(item.nHigh, FeedDigits),
                NLow = ToPrice(item.nLow, FeedDigits),
                NLast = ToPrice(item.nLast, FeedDigits),
                IVolume = item.iVolume,
                IValTotal = item.iTurnover
            };
        }

        public static MarketRealData GetFuturesMarketData(Futures_MarketData item, int priceDigits)
        {
            return GetMarketData(item.nMarketId, item.szCode, GetMarketByID(item.nMarketId.ToString()), priceDigits, 1, item.nPreClose, item.nOpen, item.nHigh, item.nLow, item.nMatch,
                item.iVolume, item.iTurnover, new[] { item.nBidPrice }, new long[] { item.nBidVol }, new[] { item.nAskPrice }, new long[] { item.nAskVol });
        }

        public static OptionMarketData GetOptionMarketData(SHOP_MarketData item, int priceDigits)
        {
            return new OptionMarketData()
            {
                PreSettlePrice = ToPrice(item.nPreSettle, priceDigits),
                ClosePrice = ToPrice(item.nClose, priceDigits),
                SettlePrice = ToPrice(item.nSettle, priceDigits),
                Volume = item.iVolume
            };
        }

        public static MarketRealData GetHKMarketData(HK_MarketData item, int priceDigits, string market, decimal unit)
        {
            return GetMarketData(item.nMarketId, item.szCode, market, priceDigits, unit, item.nPreClose, item.nOpen, item.nHigh, item.nLow, item.nMatch,
                item.iVolume, item.iTurnover, new int[0], new long[0], new int[0], new long[0]);
        }

        /// <summary>
        /// Builds a quote from the feed's scaled values and holds it as the latest of its security.
        /// </summary>
        private static MarketRealData GetMarketData(int marketId, string code, string market, int digits, decimal unit, int preClose, int open, int high, int low, int match,
            long volume, long turnover, int[] bidPrices, long[] bidVolumes, int[] askPrices, long[] askVolumes)
        {
            MarketRealData data = new MarketRealData()
            {
                MarketID = marketId.ToString(),
                Market = market,
                StockCode = code,
                NPreClose = ToPrice(preClose, digits),
                NOpen = ToPrice(open, digits),
                NHigh = ToPrice(high, digits),
                NLow = ToPrice(low, digits),
                NDealPrice = ToPrice(match, digits),
                IVolume = volume / unit,
                IValTotal = turnover,
                BuyPrices = bidPrices.Select(p => ToPrice(p, digits)).ToArray(),
                BuyVolumes = bidVolumes.Select(p => p / unit).ToArray(),
                SellPrices = askPrices.Select(p => ToPrice(p, digits)).ToArray(),
                SellVolumes = askVolumes.Select(p => p / unit).ToArray()
            };
            UpdateMarketData(data);
            return data;
        }

        private static decimal ToPrice(long value, int digits)
        {
            decimal scale = 1;
            for (int i = 0; i < digits; i++)
            {
                scale *= 10;
            }
            return value / scale;
        }

        /// <summary>
        /// A feed time: date yyyyMMdd (0: today) and time HHmmssfff.
        /// </summary>
        private static DateTime ToTime(int date, int time)
        {
            DateTime day = date > 0 ? new DateTime(date / 10000, date / 100 % 100, date % 100) : DateTime.Today;
            return day.AddHours(time / 10000000).AddMinutes(time / 100000 % 100).AddSeconds(time / 1000 % 100).AddMilliseconds(time % 1000);
        }
    }
}
