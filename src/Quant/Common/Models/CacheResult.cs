using System;
using System.Collections.Generic;

namespace Quant.Common.Models
{
    /// <summary>
    /// A batch of orders or deals of one strategy trade, collected between two cache flushes.
    /// </summary>
    public class CacheResult<T>
    {
        public string FundID { get; set; }
        public int StrategyNo { get; set; }
        public int TradeNo { get; set; }
        public DateTime Expired { get; set; }
        public List<T> List { get; set; }
    }
}
