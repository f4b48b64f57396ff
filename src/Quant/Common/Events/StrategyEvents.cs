/*
 * Declares Prism events for strategy reports, records, ETF market items, risk parameters, trade
 * signals and approvals. Several events share a payload type: three carry DynamicReport, two carry
 * WapOrderReport and two carry FixedFinanceRecord. A subscriber therefore tells them apart only by
 * the event class it subscribes to, not by the payload.
 */
using Microsoft.Practices.Prism.Events;
using Quant.Common.Models;

namespace Quant.Common.Events
{
    public class ProcDynamicReportEvent : CompositePresentationEvent<DynamicReport> { }

    public class SequenceDynamicReportEvent : CompositePresentationEvent<DynamicReport> { }

    public class QuoteDynamicReportEvent : CompositePresentationEvent<DynamicReport> { }

    public class ETFOrderReportEvent : CompositePresentationEvent<WapOrderReport> { }

    public class ProcOrderReportEvent : CompositePresentationEvent<WapOrderReport> { }

    public class ProcRecordAddedEvent : CompositePresentationEvent<ProceduralRecord> { }

    public class FixedFinanceRecordAddedEvent : CompositePresentationEvent<FixedFinanceRecord> { }

    /// <summary>
    /// StockManager.GetAutoETFTradeRecord fills this payload's Content from strProgress instead of
    /// strContent.
    /// </summary>
    public class AutoETFTradeRecordAddedEvent : CompositePresentationEvent<FixedFinanceRecord> { }

    public class ETFArbitrageMarketEvent : CompositePresentationEvent<ETFMarketItem> { }

    public class RiskParameterChangedEvent : CompositePresentationEvent<RiskParameter> { }

    public class TradeSignalEvent : CompositePresentationEvent<TradeSignalParam> { }

    public class StrategyApproveEvent : CompositePresentationEvent<StrategyApproveParam> { }
}
