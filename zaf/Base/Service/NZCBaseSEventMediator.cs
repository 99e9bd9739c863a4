using System.Collections.Generic;

namespace Melbelor.ZAF.Base.Service
{
    /// <summary>
    /// Extra information sent along with an application event.
    /// </summary>
    public class NZCBaseSEventHintBase
    {
    }

    /// <summary>
    /// A hint that carries one value.
    /// </summary>
    public class NZCBaseSEventHint<T> : NZCBaseSEventHintBase
    {
        public NZCBaseSEventHint(T value)
        {
            Value = value;
        }

        public T Value { get; private set; }
    }

    /// <summary>
    /// Passes application events from their sender to every subscriber, in the order they
    /// subscribed.
    /// </summary>
    public class NZCBaseSEventMediator
    {
        private readonly List<ApplicationEventHandler> m_lstHandlers = new List<ApplicationEventHandler>();

        public void Subscribe(ApplicationEventHandler handler)
        {
            m_lstHandlers.Add(handler);
        }

        public void Unsubscribe(ApplicationEventHandler handler)
        {
            m_lstHandlers.Remove(handler);
        }

        public void Send(ApplicationEvent e)
        {
            Send(e, null);
        }

        /// <summary>
        /// Calls the handlers on a copy of the list, so a handler may unsubscribe while it runs.
        /// </summary>
        public void Send(ApplicationEvent e, NZCBaseSEventHintBase hint)
        {
            foreach (ApplicationEventHandler handler in m_lstHandlers.ToArray())
            {
                handler(e, hint);
            }
        }
    }
}
