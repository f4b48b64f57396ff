// Stand-in for the Prism 4 event aggregator (Microsoft.Practices.Prism.Events), which NuGet does
// not serve here: events with synchronous (publisher thread) or thread-pool delivery, and an
// aggregator that keeps one instance per event type.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Microsoft.Practices.Prism.Events
{
    public enum ThreadOption
    {
        PublisherThread,
        UIThread,
        BackgroundThread
    }

    public abstract class EventBase
    {
    }

    public class CompositePresentationEvent<TPayload> : EventBase
    {
        private readonly List<Tuple<Action<TPayload>, ThreadOption>> _subscribers = new List<Tuple<Action<TPayload>, ThreadOption>>();

        public void Subscribe(Action<TPayload> action)
        {
            Subscribe(action, ThreadOption.PublisherThread);
        }

        public void Subscribe(Action<TPayload> action, ThreadOption threadOption)
        {
            lock (_subscribers)
            {
                // This stub holds subscribers by strong reference, unlike Prism, whose default
                // subscription keeps only a weak reference to the action.
                _subscribers.Add(Tuple.Create(action, threadOption));
            }
        }

        public void Publish(TPayload payload)
        {
            Tuple<Action<TPayload>, ThreadOption>[] subscribers;
            lock (_subscribers)
            {
                subscribers = _subscribers.ToArray();
            }
            foreach (var subscriber in subscribers)
            {
                if (subscriber.Item2 == ThreadOption.BackgroundThread)
                {
                    Task.Run(() => subscriber.Item1(payload));
                }
                else
                {
                    // UIThread subscribers also land here and run synchronously on the publisher
                    // thread, unlike Prism, which marshals them onto the UI thread.
                    subscriber.Item1(payload);
                }
            }
        }
    }

    public interface IEventAggregator
    {
        TEventType GetEvent<TEventType>() where TEventType : EventBase, new();
    }

    public class EventAggregator : IEventAggregator
    {
        private readonly Dictionary<Type, EventBase> _events = new Dictionary<Type, EventBase>();

        public TEventType GetEvent<TEventType>() where TEventType : EventBase, new()
        {
            lock (_events)
            {
                if (!_events.TryGetValue(typeof(TEventType), out EventBase item))
                {
                    item = new TEventType();
                    _events.Add(typeof(TEventType), item);
                }
                return (TEventType)item;
            }
        }
    }
}
