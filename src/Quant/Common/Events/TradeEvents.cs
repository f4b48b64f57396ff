/*
 * Declares Prism events for strategy and option orders, deals, order errors and trading messages.
 * The singular events carry one StockOrder, OptionOrder or StockDeal. The plural Added events
 * carry a CacheResult of the same type, and StrategyDealsReceivedEvent carries a plain List, so a
 * subscriber must pick the event whose payload shape it expects.
 */
using Microsoft.Practices.Prism.Events;
using Quant.Common.Models;
using System.Collections.Generic;

namespace Quant.Common.Events
{
    public class StrategyOrderAddedEvent : CompositePresentationEvent<StockOrder> { }

    public class OptionOrderAddedEvent : CompositePresentationEvent<OptionOrder> { }

    public class StrategyOrdersAddedEvent : CompositePresentationEvent<CacheResult<StockOrder>> { }

    public class StrategyDealsAddedEvent : CompositePresentationEvent<CacheResult<StockDeal>> { }

    public class OptionOrdersAddedEvent : CompositePresentationEvent<CacheResult<OptionOrder>> { }

    public class OptionDealsAddedEvent : CompositePresentationEvent<CacheResult<OptionDeal>> { }

    public class StrategyDealsReceivedEvent : CompositePresentationEvent<List<StockDeal>> { }

    public class StrategyDealReportEvent : CompositePresentationEvent<StockDeal> { }

    public class StockOrderErrorEvent : CompositePresentationEvent<StockOrder> { }

    public class TradingMessageEvent : CompositePresentationEvent<TradingMessage> { }

    public class TodayVolumeMessageEvent : CompositePresentationEvent<TodayVolumeMessage> { }
}
