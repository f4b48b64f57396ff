using Quant.Common.Models;
using System;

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
    }
}
