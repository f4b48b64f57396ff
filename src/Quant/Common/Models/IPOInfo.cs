/*
 * Models one security open for subscription, as listed in NewStockListParameter.Items: its code
 * and name, the underlying security, market, online subscription volume rules, price and
 * subscription dates.
 */
using System;

namespace Quant.Common.Models
{
    /// <summary>
    /// A new stock or bond open for subscription.
    /// </summary>
    public class IPOInfo
    {
        public string SecurityID { get; set; }
        public string SecurityName { get; set; }
        public string UnderlyingSecurityID { get; set; }
        public string UnderlyingSecurityName { get; set; }
        /// <summary>
        /// '1' SH, '2' SZ
        /// </summary>
        public char MarketID { get; set; }
        public int OnlineVolUnit { get; set; }
        public int OnlineMinVol { get; set; }
        public int OnlineLimit { get; set; }
        public double Price { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public FundType FundType { get; set; }
    }

    /// <summary>
    /// FundType tells the two kinds of subscribed security apart; Fund, the first member, is the
    /// value a new IPOInfo starts with.
    /// </summary>
    public enum FundType
    {
        Fund,
        FixedBond
    }
}
