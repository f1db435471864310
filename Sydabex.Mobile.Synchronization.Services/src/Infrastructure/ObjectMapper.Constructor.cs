using Sydabex.Core.Infrastructure.Mapper;

namespace Sydabex.Mobile.Synchronization.Services.Infrastructure
{
    /// <summary>
    /// Implements ISydabexMapper with no members of its own, so any behaviour comes from the
    /// interface.
    /// </summary>
    public sealed partial class ObjectMapper : ISydabexMapper
    {
        public ObjectMapper()
        {
        }
    }
}
