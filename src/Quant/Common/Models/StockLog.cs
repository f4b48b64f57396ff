using System;

namespace Quant.Common.Models
{
    /// <summary>
    /// One line of the trading log.
    /// </summary>
    public class StockLog
    {
        public string CustID { get; set; }
        public int StrategyNo { get; set; }
        public int TradeNo { get; set; }
        public bool IsError { get; set; }
        public string Content { get; set; }
        public string Remark { get; set; }
        public DateTime LogDate { get; set; }
    }

    /// <summary>
    /// A notice shown to the user.
    /// </summary>
    public class Notice
    {
        public DateTime CreatedOn { get; set; }
        public string Title { get; set; }
    }
}
