using Microsoft.Practices.Prism.Events;
using Quant.Common.Models;

namespace Quant.Common.Events
{
    /// <summary>
    /// A gateway order-status push.
    /// </summary>
    public class NORTAVELOrderEvent : CompositePresentationEvent<OrderStatusParameter> { }

    /// <summary>
    /// A gateway match push.
    /// </summary>
    public class NORTAVELTradeReturnEvent : CompositePresentationEvent<TradeReturnParameter> { }

    /// <summary>
    /// Funds changed (after a transfer) and should be queried again; the payload may be null.
    /// </summary>
    public class NORTAVELFundRefreshEvent : CompositePresentationEvent<FundParameter> { }
}
