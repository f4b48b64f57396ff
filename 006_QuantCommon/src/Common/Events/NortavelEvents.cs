using Microsoft.Practices.Prism.Events;
using Quant.Common.Models;
using System.Collections.Generic;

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

    /// <summary>
    /// New notices for the user.
    /// </summary>
    public class NoticesAddedEvent : CompositePresentationEvent<List<Notice>> { }
}
