/*
 * Folds each deal report into the order it fills. A deal adds its quantity to the order's dealt
 * quantity, and the average deal price becomes the quantity-weighted mean. A set of applied deal
 * IDs, kept per order object in a weak table, turns a repeated deal ID into a no-op.
 */
using Quant.Common.Models;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Quant.Services
{
    /// <summary>
    /// Orders of strategy trades.
    /// </summary>
    public static class StrategyManager
    {
        /// <summary>
        /// Deals already applied to each order object.
        /// </summary>
        private static readonly ConditionalWeakTable<object, HashSet<string>> _appliedDeals = new ConditionalWeakTable<object, HashSet<string>>();

        /// <summary>
        /// Adds a deal to its order's dealt quantity and average deal price (once per deal).
        /// </summary>
        public static void UpdateStrategyOrder(StockOrder order, StockDeal deal)
        {
            if (Apply(order, deal.DealID))
            {
                int quantity = order.DealQuantity + deal.DealQuantity;
                // Example: 100 dealt at 10.00 plus a deal of 200 at 10.30 gives (1000 + 2060) /
                // 300 = 10.20. A total of zero gives 0 instead of dividing.
                order.DealPrice = quantity == 0 ? 0 : (order.DealPrice * order.DealQuantity + deal.DealPrice * deal.DealQuantity) / quantity;
                order.DealQuantity = quantity;
            }
        }

        public static void UpdateStrategyOrder(OptionOrder order, OptionDeal deal)
        {
            if (Apply(order, deal.DealID))
            {
                int quantity = order.DealQuantity + deal.DealQuantity;
                order.DealPrice = quantity == 0 ? 0 : (order.DealPrice * order.DealQuantity + deal.DealPrice * deal.DealQuantity) / quantity;
                order.DealQuantity = quantity;
            }
        }

        private static bool Apply(object order, string dealID)
        {
            // ConditionalWeakTable matches orders by reference and drops a set once its order is
            // collected, so a separate order object with the same fields starts with no applied
            // deals.
            HashSet<string> deals = _appliedDeals.GetValue(order, p => new HashSet<string>());
            lock (deals)
            {
                // Add returns false for a deal ID already in the set. A null ID is stored as "",
                // so every null-ID deal after the first is skipped for that order.
                return deals.Add(dealID ?? "");
            }
        }
    }
}
