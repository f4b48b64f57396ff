/*
 * Carries a list of notices; StockManager publishes single notices or non-empty batches.
 */
using Microsoft.Practices.Prism.Events;
using Quant.Common.Models;
using System.Collections.Generic;

namespace Quant.Common.Events
{
    public class NoticesAddedEvent : CompositePresentationEvent<List<Notice>> { }
}
