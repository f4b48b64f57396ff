namespace Quant.Common.Models
{
    /// <summary>
    /// The latest real-time quote of a security.
    /// </summary>
    public class MarketRealData
    {
        public string MarketID { get; set; }
        public string Market { get; set; }
        public string StockCode { get; set; }
        public string StockName { get; set; }
        public decimal NDealPrice { get; set; }
        /// <summary>
        /// Previous close.
        /// </summary>
        public decimal NPreClose { get; set; }
        public decimal NOpen { get; set; }
        public decimal NHigh { get; set; }
        public decimal NLow { get; set; }
        public decimal IVolume { get; set; }
        public decimal IValTotal { get; set; }
        /// <summary>
        /// Bid and ask levels, best first.
        /// </summary>
        public decimal[] BuyPrices { get; set; }
        public decimal[] BuyVolumes { get; set; }
        public decimal[] SellPrices { get; set; }
        public decimal[] SellVolumes { get; set; }
    }
}
