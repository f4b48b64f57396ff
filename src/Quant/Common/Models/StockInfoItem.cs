namespace Quant.Common.Models
{
    /// <summary>
    /// A security as listed in the stock dictionary.
    /// </summary>
    public class StockInfoItem
    {
        public string StockCode { get; set; }
        public string StockName { get; set; }
        public string Market { get; set; }
        public string MarketName { get; set; }
        public int MarketID { get; set; }
    }
}
