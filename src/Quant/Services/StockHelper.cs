using Quant.Common.Models;
using System;
using System.Globalization;

namespace Quant.Services
{
    /// <summary>
    /// Prices, trade types and the trading clock.
    /// </summary>
    public static class StockHelper
    {
        // ---- quote prices (EvdeRo)

        /// <summary>
        /// A price of a quote. Current: the last deal price, or the previous close before the
        /// first deal of the day.
        /// </summary>
        public static decimal GetStockPrice(MarketRealData data, PriceLevel level)
        {
            switch (level)
            {
                case PriceLevel.Current:
                    return data.NDealPrice > 0 ? data.NDealPrice : data.NPreClose;
                default:
                    throw new ArgumentOutOfRangeException(nameof(level));
            }
        }

        // ---- trade types and prices (SipMessager)

        /// <summary>
        /// The trading clock.
        /// </summary>
        public static DateTime Now
        {
            get { return DateTime.Now; }
        }

        /// <summary>
        /// Text of a stock trade type.
        /// </summary>
        /// <param name="bsFlag">"B" buy, "S" sell</param>
        /// <param name="priceType">price type shown after the trade type, if any</param>
        /// <param name="creditType">"0" or "" cash, "1" margin financing / short selling, "2" repayment</param>
        public static string GetTradeType(string bsFlag, string priceType, string creditType)
        {
            bool buy = bsFlag == "B";
            string text;
            switch (creditType)
            {
                case "1":
                    text = buy ? "融资买入" : "融券卖出";
                    break;
                case "2":
                    text = buy ? "买券还券" : "卖券还款";
                    break;
                default:
                    text = buy ? "买入" : "卖出";
                    break;
            }
            return string.IsNullOrEmpty(priceType) ? text : string.Format("{0}({1})", text, priceType);
        }

        /// <summary>
        /// Text of an option trade type; orderType becomes "备兑" for covered business.
        /// </summary>
        public static string GetOptionTradeType(string stockBusiness, bool isWithdraw, ref string orderType)
        {
            string text;
            switch (stockBusiness)
            {
                case "400":
                    text = "买入开仓";
                    break;
                case "401":
                    text = "卖出平仓";
                    break;
                case "402":
                    text = "卖出开仓";
                    break;
                case "403":
                    text = "买入平仓";
                    break;
                case "404":
                    text = "备兑开仓";
                    orderType = "备兑";
                    break;
                case "405":
                    text = "备兑平仓";
                    orderType = "备兑";
                    break;
                default:
                    text = stockBusiness;
                    break;
            }
            return isWithdraw ? text + "撤单" : text;
        }

        /// <summary>
        /// A price as text with the given digits.
        /// </summary>
        public static string GetPrice(decimal price, int digits)
        {
            return price.ToString("F" + digits, CultureInfo.InvariantCulture);
        }
    }
}
