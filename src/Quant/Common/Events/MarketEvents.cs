/*
 * Declares Prism event-aggregator events for market data, each typed by the payload its
 * subscribers receive: K-line bars, real-time market data, step trades, index data, option quotes
 * and debug messages.
 */
using Microsoft.Practices.Prism.Events;
using Quant.Common.Models;

namespace Quant.Common.Events
{
    public class StockKDataChangedEvent : CompositePresentationEvent<StockKData> { }

    public class MarketDataChangedEvent : CompositePresentationEvent<MarketRealData> { }

    public class StockStepTradeEvent : CompositePresentationEvent<StockStepTrade> { }

    public class StockIndexDataChangedEvent : CompositePresentationEvent<StockIndexData> { }

    public class OptionMarketDataChangedEvent : CompositePresentationEvent<OptionMarketData> { }

    public class DebugMessageAddedEvent : CompositePresentationEvent<DebugInfoItem> { }
}
