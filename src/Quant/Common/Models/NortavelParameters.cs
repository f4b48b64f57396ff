/*
 * Models the bodies of the trade counter's replies and pushes, each derived from
 * BaseNortavelMessage: login accounts, funds and transfers, positions, orders, trades, cancels,
 * order status, matches, IPO lists, quotas and batch order results. List-shaped replies hold their
 * rows in ObservableCollection properties of the row types from StockItems and IPOInfo.
 * FundParameter nests itself for transfer history, and BatchOrderStockParameter nests one
 * OrderStatusParameter per order. Nothing here converts or validates values; the fields hold
 * whatever the reader of the message sets.
 */
using System;
using System.Collections.ObjectModel;

namespace Quant.Common.Models
{
    /// <summary>
    /// Login reply (and market-account reply): the customer and the accounts with their market
    /// accounts.
    /// </summary>
    public class LoginParameter : BaseNortavelMessage
    {
        public ObservableCollection<AccountInfo> Accounts { get; set; }

        public DateTime Time { get; set; }
    }

    /// <summary>
    /// Fund query, bank balance, transfer reply, and one transfer-history record.
    /// </summary>
    public class FundParameter : BaseNortavelMessage
    {
        public decimal AvailableT0 { get; set; }

        public decimal LeavesValue { get; set; }

        public decimal FrozenValue { get; set; }

        public decimal AssetValue { get; set; }

        public decimal StockValue { get; set; }

        public decimal Profit { get; set; }

        public decimal Amount { get; set; }

        public int PartitionNo { get; set; }

        public int Index { get; set; }

        public DateTime DateTime { get; set; }

        public string Remark { get; set; }

        public string TransferSide { get; set; }

        /// <summary>
        /// Transfer-history records.
        /// </summary>
        public ObservableCollection<FundParameter> Parameters { get; set; }
    }

    public class StockPositionParameter : BaseNortavelMessage
    {
        public ObservableCollection<StockPositionItem> Items { get; set; }

        /// <summary>
        /// TotalNum and TotalPage are plain counts set alongside Items, and nothing here keeps them
        /// equal to Items.Count, so a paged reply can report more rows than it holds.
        /// </summary>
        public int TotalNum { get; set; }

        public int TotalPage { get; set; }
    }

    public class StockOrderParameter : BaseNortavelMessage
    {
        public ObservableCollection<StockOrderItem> Items { get; set; }
    }

    public class StockTradeParameter : BaseNortavelMessage
    {
        public ObservableCollection<StockTradeItem> Items { get; set; }
    }

    public class StockCancelParameter : BaseNortavelMessage
    {
        public string OrderID { get; set; }
    }

    /// <summary>
    /// An order's state: a pushed status change, or one order's result in a batch reply.
    /// </summary>
    public class OrderStatusParameter : BaseNortavelMessage
    {
        /// <summary>
        /// OrderNo is text here but an int in TradeReturnParameter.OrderNo, so joining a status
        /// push to its matches needs a conversion.
        /// </summary>
        public string OrderNo { get; set; }

        public bool CancelFlag { get; set; }

        public int CumQuantity { get; set; }

        public string Market { get; set; }

        /// <summary>
        /// MarketID is an int here and in TradeReturnParameter, but a char in IPOInfo, so comparing
        /// across these types needs a conversion.
        /// </summary>
        public int MarketID { get; set; }

        public int OrderQuantity { get; set; }

        public OrderStatus OrderStatus { get; set; }

        public decimal Price { get; set; }

        public string StockCode { get; set; }

        public string StockName { get; set; }

        public string TradeSideText { get; set; }

        /// <summary>
        /// TradeSide holds the numeric side and TradeSideText its display text; they are set
        /// separately, and nothing here keeps them in step.
        /// </summary>
        public int TradeSide { get; set; }

        public DateTime TransactTime { get; set; }
    }

    /// <summary>
    /// A pushed match (fill, cancel or rejection).
    /// </summary>
    public class TradeReturnParameter : BaseNortavelMessage
    {
        public int OrderNo { get; set; }

        public string ExecID { get; set; }

        public decimal LastPrice { get; set; }

        public decimal OrderPrice { get; set; }

        public decimal TotalValueTrade { get; set; }

        public int LastQuantity { get; set; }

        public int OrderQuantity { get; set; }

        public string Market { get; set; }

        public int MarketID { get; set; }

        public MatchType MatchType { get; set; }

        public string MatchTypeText { get; set; }

        public StockInfoItem SelectedStock { get; set; }

        public string StockCode { get; set; }

        public string StockName { get; set; }

        public string TradeSideText { get; set; }

        public int TradeSide { get; set; }

        /// <summary>
        /// Nullable here, unlike OrderStatusParameter.TransactTime, so a match push may lack its
        /// time and readers must handle null.
        /// </summary>
        public DateTime? TransactTime { get; set; }
    }

    public class NewStockListParameter : BaseNortavelMessage
    {
        public ObservableCollection<IPOInfo> Items { get; set; }
    }

    public class NewStockQuotaParameter : BaseNortavelMessage
    {
        public ObservableCollection<NewStockQuotaItem> Items { get; set; }
    }

    /// <summary>
    /// Batch order reply: the batch's code and, per order, its number and result.
    /// </summary>
    public class BatchOrderStockParameter : BaseNortavelMessage
    {
        /// <summary>
        /// Holds one OrderStatusParameter per order of the batch, each with its own OrderNo and
        /// status.
        /// </summary>
        public ObservableCollection<OrderStatusParameter> List { get; set; }
    }
}
