using Quant.Common.Models;
using System.Collections.Generic;
using System.Linq;

namespace Quant.Services
{
    /// <summary>
    /// Margin batches being placed, and deal reports matched with their orders.
    /// </summary>
    public static class TradeHelper
    {
        private static readonly object _lock = new object();
        /// <summary>
        /// Margin batch of each tracked order, by fund and client order number.
        /// </summary>
        private static readonly Dictionary<string, string> _marginOrders = new Dictionary<string, string>();
        /// <summary>
        /// Orders counted for each margin batch.
        /// </summary>
        private static readonly Dictionary<string, int> _marginCounts = new Dictionary<string, int>();

        /// <summary>
        /// Applies received deals to the orders they fill (the numbered orders of the day).
        /// </summary>
        public static void DealReportsReceived(List<StockDeal> deals)
        {
            foreach (StockDeal deal in deals)
            {
                StockOrder order = GlobalCache.GetOrder(deal.FundID, deal.OrderID);
                if (order != null)
                {
                    StrategyManager.UpdateStrategyOrder(order, deal);
                }
            }
        }

        public static bool HasMarginOrder(string fundID, string inOrdersno)
        {
            lock (_lock)
            {
                return _marginOrders.ContainsKey(fundID + "_" + inOrdersno);
            }
        }

        /// <summary>
        /// Tracks an order of a margin batch and counts it for its batch.
        /// </summary>
        public static void AddMarginOrder(StockOrder order)
        {
            lock (_lock)
            {
                _marginOrders[order.FundID + "_" + order.InOrdersno] = order.BatchNo ?? "";
                CountMarginOrder(order.BatchNo ?? "");
            }
        }

        public static int GetMarginNoOrderCount(string marginNo)
        {
            lock (_lock)
            {
                int count;
                return _marginCounts.TryGetValue(marginNo, out count) ? count : 0;
            }
        }

        /// <summary>
        /// Forgets a finished batch and its orders.
        /// </summary>
        public static void RemoveMarginNo(string marginNo)
        {
            lock (_lock)
            {
                _marginCounts.Remove(marginNo);
                foreach (string key in _marginOrders.Where(p => p.Value == marginNo).Select(p => p.Key).ToList())
                {
                    _marginOrders.Remove(key);
                }
            }
        }

        /// <summary>
        /// Counts one more order for a batch.
        /// </summary>
        public static void CountMarginOrder(string marginNo)
        {
            lock (_lock)
            {
                int count;
                _marginCounts.TryGetValue(marginNo, out count);
                _marginCounts[marginNo] = count + 1;
            }
        }
    }
}
