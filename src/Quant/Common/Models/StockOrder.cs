using System;

namespace Quant.Common.Models
{
    /// <summary>
    /// A stock (or margin) order pushed by the trade counter.
    /// </summary>
    public class StockOrder
    {
        public string FundID { get; set; }
        public string CustID { get; set; }
        public int StrategyNo { get; set; }
        /// <summary>
        /// Trade number inside the strategy; negative for an order outside any strategy.
        /// </summary>
        public int TradeNo { get; set; }
        /// <summary>
        /// Contract number, which deals refer to.
        /// </summary>
        public string OrderID { get; set; }
        /// <summary>
        /// The counter's order number (0 while the counter has not numbered it), which cancels refer to.
        /// </summary>
        public int Ordersno { get; set; }
        /// <summary>
        /// The client's own number of the order.
        /// </summary>
        public string InOrdersno { get; set; }
        /// <summary>
        /// Margin batch (contract) number the order belongs to.
        /// </summary>
        public string BatchNo { get; set; }
        public bool IsTrash { get; set; }
        public PositionStatus PositionStatus { get; set; }
        public string Market { get; set; }
        public string StockCode { get; set; }
        public string StockName { get; set; }
        public bool HasError { get; set; }
        public string Error { get; set; }
        public DateTime CreatedOn { get; set; }
        /// <summary>
        /// "B" buy, "S" sell.
        /// </summary>
        public string BsFlag { get; set; }
        /// <summary>
        /// "0" cash, "1" margin financing/short selling, "2" repayment.
        /// </summary>
        public string CreditType { get; set; }
        public int OrderQuantity { get; set; }
        public decimal OrderPrice { get; set; }
        public int DealQuantity { get; set; }
        public decimal DealPrice { get; set; }
        public bool IsPublished { get; set; }
    }

    /// <summary>
    /// A fill (deal) of a stock order.
    /// </summary>
    public class StockDeal : ICloneable
    {
        public string FundID { get; set; }
        public int StrategyNo { get; set; }
        public int TradeNo { get; set; }
        public string OrderID { get; set; }
        public string DealID { get; set; }
        public string StockCode { get; set; }
        public string StockName { get; set; }
        public int DealQuantity { get; set; }
        public decimal DealPrice { get; set; }

        public object Clone()
        {
            return MemberwiseClone();
        }
    }

    public enum PositionStatus
    {
        Pending,
        Deal
    }
}
