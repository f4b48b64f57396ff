using System;

namespace Quant.Common.Models
{
    /// <summary>
    /// A quote of a stock index.
    /// </summary>
    public class StockIndexData
    {
        public string Market { get; set; }
        public string StockCode { get; set; }
        public string StockName { get; set; }
        public decimal NPreClose { get; set; }
        public decimal NOpen { get; set; }
        public decimal NHigh { get; set; }
        public decimal NLow { get; set; }
        public decimal NLast { get; set; }
        public decimal IVolume { get; set; }
        public decimal IValTotal { get; set; }
    }

    /// <summary>
    /// One trade of the tick-by-tick (step) trade feed.
    /// </summary>
    public class StockStepTrade
    {
        public string MarketID { get; set; }
        public string Market { get; set; }
        public string StockCode { get; set; }
        public DateTime Time { get; set; }
        public decimal Price { get; set; }
        public decimal Volume { get; set; }
    }

    /// <summary>
    /// The closing quote of an option.
    /// </summary>
    public class OptionMarketData
    {
        public string SecurityID { get; set; }
        public decimal PreSettlePrice { get; set; }
        public decimal ClosePrice { get; set; }
        public decimal SettlePrice { get; set; }
        public decimal Volume { get; set; }
    }
}
