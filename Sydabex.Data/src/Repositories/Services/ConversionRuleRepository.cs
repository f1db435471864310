using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Data.Persistence.Context;
using Sydabex.Data.Persistence.Uow;
using Sydabex.Data.Repositories.Interfaces.Services;
using Sydabex.Entities.Levels;

namespace Sydabex.Data.Repositories.Services;

/// <summary>
/// Provides data access functionality for <see cref="ConversionRule"/> entities.
/// </summary>
/// <remarks>
/// This repository exposes standard CRUD operations through <see cref="Repository{TEntity}"/> and
/// keeps the unit of work instance resolved at construction time.
///
/// <example>
/// <para>
/// Resolved through Simple Injector alongside the rest of the repository catalog:
/// </para>
/// <code language="csharp">
/// IConversionRuleRepository repository = container.GetInstance&lt;IConversionRuleRepository&gt;();
/// </code>
/// </example>
/// </remarks>
internal sealed class ConversionRuleRepository :
    Repository<ConversionRule>, IConversionRuleRepository
{
    /// <summary>
    /// Unit of work shared with the other repositories.
    /// </summary>
    private readonly IUnitOfWork _uow;

    /// <summary>
    /// Initializes a new instance of the <see cref="ConversionRuleRepository"/> class.
    /// </summary>
    /// <param name="uow">Unit of work used to manage transactions across repositories.</param>
    /// <param name="context">Database context shared with the base repository.</param>
    public ConversionRuleRepository(IUnitOfWork uow, DatabaseContext context) : base(context)
    {
        // The unit of work is captured once here, so this repository keeps the instance resolved
        // with it for its whole lifetime rather than looking one up per call. Both arguments come
        // from the container, and the context goes to the base repository for the inherited CRUD
        // operations.
        _uow = uow;
    }
}
