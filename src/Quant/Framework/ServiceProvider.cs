using Microsoft.Practices.Prism.Events;

namespace Quant.Framework
{
    /// <summary>
    /// Application-wide services; events go through one event aggregator.
    /// </summary>
    public static class ServiceProvider
    {
        private static readonly IEventAggregator _eventAggregator = new EventAggregator();

        public static TEvent GetEvent<TEvent>() where TEvent : EventBase, new()
        {
            return _eventAggregator.GetEvent<TEvent>();
        }
    }
}
