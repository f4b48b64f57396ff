using Quant.Common.Models;
using Quant.UnifiedApi;
using Quant.UnifiedApi.SipMarketApi;
using System.Collections.Generic;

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
    }
}
