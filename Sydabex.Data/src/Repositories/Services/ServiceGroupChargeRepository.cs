using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Data.Persistence.Context;
using Sydabex.Data.Repositories.Interfaces.Services;
using Sydabex.Entities.Levels;

namespace Sydabex.Data.Repositories.Services;

/// <summary>
/// Provides data access functionality for <see cref="ServiceGroupCharge"/> entities.
/// </summary>
/// <remarks>
/// Inherits standard CRUD operations from <see cref="Repository{TEntity}"/> and exposes the
/// <see cref="IServiceGroupChargeRepository"/> abstraction consumed by the application layer.
///
/// <example>
/// <para>
/// Resolved requests may inherit the shared database context through Simple Injector:
/// </para>
/// <code language="csharp">
/// DatabaseContext context = container.GetInstance&lt;DatabaseContext&gt;();
/// IServiceGroupChargeRepository repository = new ServiceGroupChargeRepository(context);
/// </code>
/// </example>
/// </remarks>
internal sealed class ServiceGroupChargeRepository :
    Repository<ServiceGroupCharge>, IServiceGroupChargeRepository
{
    /// <summary>
    /// Initializes a new instance of the <see cref="ServiceGroupChargeRepository"/> class.
    /// </summary>
    /// <param name="context">Database context shared with the base repository.</param>
    public ServiceGroupChargeRepository(DatabaseContext context) : base(context)
    {
    }
}
