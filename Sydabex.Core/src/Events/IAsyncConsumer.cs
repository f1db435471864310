using System.Threading.Tasks;

namespace Sydabex.Core.Events
{
    /// <summary>
    /// Handles events of type T published through IEventPublisher.
    /// </summary>
    public interface IAsyncConsumer<T>
    {
        Task HandleEventAsync(T eventMessage);
    }
}
