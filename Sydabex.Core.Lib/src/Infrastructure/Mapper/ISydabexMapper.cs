using AutoMapper;

namespace Sydabex.Core.Infrastructure.Mapper
{
    /// <summary>
    /// A set of AutoMapper maps; MapperSetup creates every implementation through its
    /// parameterless constructor and calls Register on the shared configuration.
    /// </summary>
    public interface ISydabexMapper
    {
        void Register(IProfileExpression cfg);
    }
}
