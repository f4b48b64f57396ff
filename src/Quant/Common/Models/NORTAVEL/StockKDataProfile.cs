using System;
using System.Collections.ObjectModel;

namespace Quant.Common.Models.NORTAVEL
{
    /// <summary>
    /// A K-line cache file of one security: its header and bars.
    /// </summary>
    public class StockKDataProfile
    {
        public string Version { get; set; }
        public string StockCode { get; set; }
        public string Market { get; set; }
        public PeriodTypeEnum Period { get; set; }
        public KdataRestoreType RestoreType { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        public int Count { get; set; }
        public ObservableCollection<StockKData> List { get; set; }
    }
}
