/*
 * Prism event that hands one StockLog entry to its subscribers.
 */
using Microsoft.Practices.Prism.Events;
using Quant.Common.Models;

namespace Quant.Common.Events
{
    public class StockLogEvent : CompositePresentationEvent<StockLog> { }
}
