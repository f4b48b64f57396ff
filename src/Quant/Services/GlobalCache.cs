using Quant.Common.Models;
using Quant.UnifiedApi;
using Quant.UnifiedApi.SipMarketApi;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace Quant.Services
{
    /// <summary>
    /// State shared by the whole client for the current session.
    /// </summary>
    public static class GlobalCache
    {
        public static LoginTypeEnum CurrentLoginType { get; set; }

        public static string MacAddress { get; set; }

        public static string LocalIP { get; set; }

        public static string PublicIP { get; set; }

        /// <summary>
        /// Today's new-stock (IPO) list.
        /// </summary>
        public static IEnumerable<IPOInfo> NewStockSource { get; set; }

        /// <summary>
        /// The market-data API.
        /// </summary>
        public static MdApi MdApi { get; set; }

        /// <summary>
        /// Data callback registered with the market-data API.
        /// </summary>
        public static ReceiveDataCallback ReceiveData { get; set; }

        /// <summary>
        /// Error callback registered with the market-data API.
        /// </summary>
        public static ErrorMsgCallback ErrorMsg { get; set; }

        /// <summary>
        /// Today's numbered orders by fund and order number, as the trade pushes brought them.
        /// </summary>
        private static readonly ConcurrentDictionary<string, StockOrder> _orders = new ConcurrentDictionary<string, StockOrder>();

        /// <summary>
        /// Keeps a numbered order so that a later cancel reply can be matched with it.
        /// </summary>
        internal static void AddOrder(StockOrder order)
        {
            if (order.Ordersno > 0)
            {
                _orders[order.FundID + "_" + order.Ordersno] = order;
            }
        }

        /// <summary>
        /// The order a cancel refers to; null when it is not known.
        /// </summary>
        public static StockOrder GetCancelOrder(string fundID, int ordersno)
        {
            StockOrder order;
            return _orders.TryGetValue(fundID + "_" + ordersno, out order) ? order : null;
        }

        /// <summary>
        /// A kept order by its contract number; null when it is not known.
        /// </summary>
        internal static StockOrder GetOrder(string fundID, string orderID)
        {
            return string.IsNullOrEmpty(orderID) ? null : _orders.Values.FirstOrDefault(p => p.FundID == fundID && p.OrderID == orderID);
        }
    }
}
