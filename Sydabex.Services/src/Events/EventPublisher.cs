/*
 * Delivers an event to every IAsyncConsumer<T> that DependencyResolver resolves, awaiting each
 * handler before starting the next, so a handler that throws stops the ones after it.
 */
using System.Threading.Tasks;
using Sydabex.Core.DependencyInjection;
using Sydabex.Core.Events;

namespace Sydabex.Services.Events
{
    public sealed class EventPublisher : IEventPublisher
    {
        public async Task PublishAsync<T>(T eventMessage)
        {
            var consumers = DependencyResolver.ResolveAll<IAsyncConsumer<T>>();
            foreach (IAsyncConsumer<T> consumer in consumers)
            {
                await consumer.HandleEventAsync(eventMessage);
            }
        }
    }
}
