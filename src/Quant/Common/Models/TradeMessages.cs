using System;
using System.Collections.Generic;

namespace Quant.Common.Models
{
    /// <summary>
    /// Strategy type named in trade pushes (matched by name, case-sensitive).
    /// </summary>
    public enum StrategyTypeEnum
    {
        Custom,
        ETF,
        Procedural,
        FixedIncome,
        Sequence,
        Quote
    }

    public enum RiskStatus
    {
        Normal,
        HasRisk
    }

    public enum RiskType
    {
        Module,
        Strategy
    }

    /// <summary>
    /// A message of the trading message service.
    /// </summary>
    public class TradingMessage
    {
        public string FundID { get; set; }
        public string Content { get; set; }
    }

    /// <summary>
    /// Today's traded volume of a security.
    /// </summary>
    public class TodayVolumeMessage
    {
        public string StockCode { get; set; }
        public decimal Volume { get; set; }
    }

    /// <summary>
    /// Progress report of a running strategy instruction.
    /// </summary>
    public class DynamicReport : ICloneable
    {
        public int StrategyNo { get; set; }
        public string Status { get; set; }

        public object Clone()
        {
            return MemberwiseClone();
        }
    }

    /// <summary>
    /// Receipt of an order or cancel placed by an algorithm.
    /// </summary>
    public class WapOrderReport : ICloneable
    {
        public int StrategyNo { get; set; }
        public string StockCode { get; set; }
        public string Status { get; set; }

        public object Clone()
        {
            return MemberwiseClone();
        }
    }

    /// <summary>
    /// A call record of a procedural (programmed) trading strategy.
    /// </summary>
    public class ProceduralRecord
    {
        public int StrategyNo { get; set; }
        public string Content { get; set; }
    }

    /// <summary>
    /// A record of a fixed-income or basket trading strategy.
    /// </summary>
    public class FixedFinanceRecord
    {
        public int StrategyNo { get; set; }
        public string Content { get; set; }
    }

    /// <summary>
    /// Arbitrage quote of an ETF.
    /// </summary>
    public class ETFMarketItem
    {
        public string StockCode { get; set; }
        public decimal PremiumRate { get; set; }
    }

    /// <summary>
    /// Risk-control parameters of a module or strategy.
    /// </summary>
    public class RiskParameter
    {
        public RiskStatus Status { get; set; }
        public RiskType RiskType { get; set; }
        public string ModuleName { get; set; }
        public string StrategyName { get; set; }
    }

    /// <summary>
    /// A risk-free arbitrage signal and its basket.
    /// </summary>
    public class TradeSignalParam
    {
        public List<BasketInfo> BasketInfos { get; set; } = new List<BasketInfo>();
    }

    public class BasketInfo
    {
        public string StockCode { get; set; }
        public int Quantity { get; set; }
    }

    /// <summary>
    /// A strategy trade waiting for approval.
    /// </summary>
    public class StrategyApproveParam
    {
        public int StrategyNo { get; set; }
        public string Remark { get; set; }
    }

    /// <summary>
    /// A raw message copied to the debug view.
    /// </summary>
    public class DebugInfoItem
    {
        public DateTime Time { get; set; }
        public string Content { get; set; }
    }
}
