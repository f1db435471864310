using System.Threading.Tasks;

namespace Sydabex.Core.Events
{
    /// <summary>
    /// Hands an event to every consumer registered for its type.
    /// </summary>
    public interface IEventPublisher
    {
        Task PublishAsync<T>(T eventMessage);
    }
}
