/*
 * Holds one K-line bar of a security, the payload of StockKDataChangedEvent: its time, previous
 * close, open, high, low and close prices, volume and traded value, all as decimals.
 */
using System;

namespace Quant.Common.Models
{
    /// <summary>
    /// One K-line bar of a security.
    /// </summary>
    public class StockKData
    {
        public string Market { get; set; }
        public string StockCode { get; set; }
        public string StockName { get; set; }
        public DateTime Time { get; set; }
        public decimal NPreClose { get; set; }
        public decimal NOpen { get; set; }
        public decimal NHigh { get; set; }
        public decimal NLow { get; set; }
        public decimal NClose { get; set; }
        public decimal IVolume { get; set; }
        public decimal IValTotal { get; set; }
    }
}
