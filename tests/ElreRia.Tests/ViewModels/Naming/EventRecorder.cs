using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Caliburn.Micro;

namespace ElreRia.Tests.ViewModels.Naming
{
    /// <summary>
    /// Records the messages of one type that the event aggregator hands to its subscribers.
    /// </summary>
    internal class EventRecorder<T> : IHandle<T>
    {
        public EventRecorder(IEventAggregator eventAggregator)
        {
            eventAggregator.SubscribeOnPublishedThread(this);
        }

        public List<T> Messages { get; } = new List<T>();

        public Task HandleAsync(T message, CancellationToken cancellationToken)
        {
            Messages.Add(message);
            return Task.CompletedTask;
        }
    }
}
