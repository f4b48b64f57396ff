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
    }
}
