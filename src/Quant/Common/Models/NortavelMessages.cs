using System.Collections.ObjectModel;

namespace Quant.Common.Models
{
    /// <summary>
    /// Fund queries and bank transfers.
    /// </summary>
    public class FundMessage : BaseNortavelMessage
    {
        public FundMessage(AccountInfo account) : base(account)
        {
        }

        /// <summary>
        /// 1 bank to securities, 2 securities to bank.
        /// </summary>
        public int FundTransferType { get; set; }

        public decimal FundAmount { get; set; }

        public int Currency { get; set; }
    }

    public class StockPositionQueryMessage : BaseNortavelMessage
    {
        public StockPositionQueryMessage(AccountInfo account) : base(account)
        {
        }

        public ObservableCollection<string> AccountIDs { get; set; }

        public int PageNum { get; set; }

        public int PageSize { get; set; }
    }

    public class OrderQueryMessage : BaseNortavelMessage
    {
        public OrderQueryMessage(AccountInfo account) : base(account)
        {
        }

        public int PageNum { get; set; }

        public int PageSize { get; set; }
    }

    public class TradeQueryMessage : BaseNortavelMessage
    {
        public TradeQueryMessage(AccountInfo account) : base(account)
        {
        }

        public int PageNum { get; set; }

        public int PageSize { get; set; }
    }

    public class NewStockListMessage : BaseNortavelMessage
    {
        public NewStockListMessage(AccountInfo account) : base(account)
        {
        }
    }

    public class NewStockQuotaQueryMessage : BaseNortavelMessage
    {
        /// <summary>
        /// Asks for the SH account's quota first: AccountID is the default SH account.
        /// </summary>
        public NewStockQuotaQueryMessage(AccountInfo account) : base(account)
        {
            AccountID = account.DefaultSHAccount;
        }

        /// <summary>
        /// STAR Market quota.
        /// </summary>
        public bool IsKCStock { get; set; }

        public int MarketID { get; set; }
    }

    /// <summary>
    /// A batch of orders (also IPO subscriptions, reverse repos, ETF creations and redemptions,
    /// STAR after-hours orders).
    /// </summary>
    public class BatchOrderStockMessage : BaseNortavelMessage
    {
        public BatchOrderStockMessage(AccountInfo account) : base(account)
        {
        }

        public ObservableCollection<OrderStockMessage> List { get; set; }
    }

    public class CancelMessage : BaseNortavelMessage
    {
        public CancelMessage(AccountInfo account) : base(account)
        {
        }

        public string StockCode { get; set; }

        public int MarketID { get; set; }

        public int TradeSide { get; set; }

        public int OrderQuantity { get; set; }

        /// <summary>
        /// The number of the order to cancel.
        /// </summary>
        public string OrigOrderNo { get; set; }
    }

    /// <summary>
    /// One order of a batch.
    /// </summary>
    public class OrderStockMessage
    {
        public string AccountID { get; set; }

        public string StockCode { get; set; }

        public string StockName { get; set; }

        /// <summary>
        /// 1 SH, 2 SZ
        /// </summary>
        public int MarketID { get; set; }

        public int OrderQuantity { get; set; }

        public decimal Price { get; set; }

        /// <summary>
        /// Broker side code (TradeSideEnum).
        /// </summary>
        public int TradeSide { get; set; }
    }
}
