using System;

namespace Quant.Common.Models
{
    /// <summary>
    /// An option order pushed by the trade counter.
    /// </summary>
    public class OptionOrder
    {
        public string FundID { get; set; }
        public int StrategyNo { get; set; }
        public int TradeNo { get; set; }
        public string OrderID { get; set; }
        public bool HasError { get; set; }
        public string Error { get; set; }
        public DateTime CreatedOn { get; set; }
        /// <summary>
        /// Business code: "400" buy to open, "401" sell to close, "402" sell to open, "403" buy to close,
        /// "404" covered sell to open, "405" covered buy to close.
        /// </summary>
        public string StockBusiness { get; set; }
        public bool IsWithdraw { get; set; }
        public string OptionCode { get; set; }
        public string OptionName { get; set; }
        public int OrderQuantity { get; set; }
        public decimal OrderPrice { get; set; }
        public int DealQuantity { get; set; }
        public decimal DealPrice { get; set; }
        public bool IsPublished { get; set; }
    }

    /// <summary>
    /// A fill (deal) of an option order.
    /// </summary>
    public class OptionDeal
    {
        public string FundID { get; set; }
        public int StrategyNo { get; set; }
        public int TradeNo { get; set; }
        public string OrderID { get; set; }
        public string DealID { get; set; }
        public string OptionCode { get; set; }
        public string OptionName { get; set; }
        public int DealQuantity { get; set; }
        public decimal DealPrice { get; set; }
    }
}
