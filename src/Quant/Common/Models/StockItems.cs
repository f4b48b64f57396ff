/*
 * Models the rows of the counter's query replies: a position, an order or its cancel, a trade, and
 * one account's subscription quota. Each is a plain property bag held in the ObservableCollection
 * of the matching parameter class in NortavelParameters. The only behaviour here is
 * StockOrderItem's copy.
 */
using System;

namespace Quant.Common.Models
{
    /// <summary>
    /// A position row.
    /// </summary>
    public class StockPositionItem
    {
        public string AccountID { get; set; }
        public string StockCode { get; set; }
        public string StockName { get; set; }
        public string Market { get; set; }
        public string MarketName { get; set; }
        public int MarketID { get; set; }
        /// <summary>
        /// Quantity and AvailableQuantity are separate counts, and nothing here keeps
        /// AvailableQuantity at or below Quantity.
        /// </summary>
        public int Quantity { get; set; }
        public int AvailableQuantity { get; set; }
        public decimal CostPrice { get; set; }
        public decimal Price { get; set; }
        public decimal MarketValue { get; set; }
        public decimal Profit { get; set; }
        /// <summary>
        /// A fraction: 0.1 is 10%.
        /// </summary>
        public decimal ProfitRate { get; set; }
        public StockInfoItem SelectedStock { get; set; }
    }

    /// <summary>
    /// An order row, or the cancel row of an order (CancelFlag).
    /// </summary>
    public class StockOrderItem : ICloneable
    {
        /// <summary>
        /// The order number.
        /// </summary>
        public string ID { get; set; }
        public string AccountID { get; set; }
        public string FundID { get; set; }
        public string StockCode { get; set; }
        public string StockName { get; set; }
        public string Market { get; set; }
        public int MarketID { get; set; }
        public int TradeSide { get; set; }
        public string TradeSideText { get; set; }
        public bool CancelFlag { get; set; }
        public OrderStatus OrderStatus { get; set; }
        public decimal OrderPrice { get; set; }
        public decimal ExecPrice { get; set; }
        public int OrderQuantity { get; set; }
        public int CumQuantity { get; set; }
        public int MatchQuantity { get; set; }
        public decimal MatchAmount { get; set; }
        public decimal FrozenTradeValue { get; set; }
        public decimal FrozenFee { get; set; }
        public string RejectReason { get; set; }
        public string RejectReasonCode { get; set; }
        public string Remark { get; set; }
        public StockInfoItem SelectedStock { get; set; }
        public DateTime TransactTime { get; set; }

        /// <summary>
        /// MemberwiseClone makes a shallow copy: value and string fields are copied, but
        /// SelectedStock still refers to the same StockInfoItem. Changing that object through the
        /// copy therefore also changes it for the original.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }
    }

    /// <summary>
    /// A trade (match) row.
    /// </summary>
    public class StockTradeItem
    {
        public string ID { get; set; }
        /// <summary>
        /// OrderNo is text, like StockOrderItem.ID, which its comment calls the order number, so
        /// comparing a trade with an order needs no conversion.
        /// </summary>
        public string OrderNo { get; set; }
        public string AccountID { get; set; }
        public string FundID { get; set; }
        public string StockCode { get; set; }
        public string StockName { get; set; }
        public string Market { get; set; }
        public int MarketID { get; set; }
        public int TradeSide { get; set; }
        public string TradeSideText { get; set; }
        public MatchType MatchType { get; set; }
        public string MatchTypeText { get; set; }
        public decimal LastPrice { get; set; }
        /// <summary>
        /// LastQuantity is a decimal here, while StockOrderItem quantities and
        /// TradeReturnParameter.LastQuantity are int, so copying between them needs a cast.
        /// </summary>
        public decimal LastQuantity { get; set; }
        public decimal TradeValue { get; set; }
        public StockInfoItem SelectedStock { get; set; }
        public DateTime TransactTime { get; set; }
    }

    /// <summary>
    /// The IPO subscription quota of one market account.
    /// </summary>
    public class NewStockQuotaItem
    {
        public string AccountID { get; set; }
        public string FundID { get; set; }
        public string Market { get; set; }
        public string MarketName { get; set; }
        public int MarketID { get; set; }
        /// <summary>
        /// Quota and KCQuota are decimals, while IPOInfo.OnlineLimit is an int.
        /// </summary>
        public decimal Quota { get; set; }
        /// <summary>
        /// STAR Market quota.
        /// </summary>
        public decimal KCQuota { get; set; }
    }
}
