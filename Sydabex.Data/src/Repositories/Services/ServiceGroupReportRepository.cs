using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Data.Persistence.Context;
using Sydabex.Data.Repositories.Interfaces.Services;
using Sydabex.Entities.Levels;

namespace Sydabex.Data.Repositories.Services;

/// <summary>
/// Provides data access functionality for <see cref="ServiceGroupReport"/> entities.
/// </summary>
/// <remarks>
/// Inherits standard CRUD operations from <see cref="Repository{TEntity}"/> and exposes the
/// <see cref="IServiceGroupReportRepository"/> abstraction consumed by the application layer.
///
/// <example>
/// <para>
/// Resolved requests may inherit the shared database context through Simple Injector:
/// </para>
/// <code language="csharp">
/// DatabaseContext context = container.GetInstance&lt;DatabaseContext&gt;();
/// IServiceGroupReportRepository repository = new ServiceGroupReportRepository(context);
/// </code>
/// </example>
/// </remarks>
internal sealed class ServiceGroupReportRepository :
    Repository<ServiceGroupReport>, IServiceGroupReportRepository
{
    /// <summary>
    /// Initializes a new instance of the <see cref="ServiceGroupReportRepository"/> class.
    /// </summary>
    /// <param name="context">Database context shared with the base repository.</param>
    public ServiceGroupReportRepository(DatabaseContext context) : base(context)
    {
    }
}
