using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Data.Persistence.Context;
using Sydabex.Data.Persistence.Uow;
using Sydabex.Data.Repositories.Interfaces.Services;
using Sydabex.Data.Views.ServiceGroupPart;
using Sydabex.Entities.Levels;

namespace Sydabex.Data.Repositories.Services;

/// <summary>
/// Provides data access functionality for <see cref="ServiceGroupPart"/> entities plus
/// read projections for service group parts enriched with catalog pricing.
/// </summary>
/// <remarks>
/// Inherits CRUD operations from <see cref="Repository{TEntity}"/> and exposes the
/// <see cref="IServiceGroupPartRepository"/> abstraction consumed by the application layer.
///
/// <example>
/// <para>
/// Resolved requests may inherit the shared database context and unit of work through Simple Injector:
/// </para>
/// <code language="csharp">
/// DatabaseContext context = container.GetInstance&lt;DatabaseContext&gt;();
/// IUnitOfWork uow = container.GetInstance&lt;IUnitOfWork&gt;();
/// IServiceGroupPartRepository repository = new ServiceGroupPartRepository(context, uow);
/// </code>
/// </example>
/// </remarks>
internal sealed class ServiceGroupPartRepository :
    Repository<ServiceGroupPart>, IServiceGroupPartRepository
{
    /// <summary>
    /// Unit of work used to query the service group part and catalog product part repositories.
    /// </summary>
    private readonly IUnitOfWork _uow;

    /// <summary>
    /// Initializes a new instance of the <see cref="ServiceGroupPartRepository"/> class.
    /// </summary>
    /// <param name="context">Database context shared with the base repository.</param>
    /// <param name="uow">Unit of work used to access catalog product data.</param>
    public ServiceGroupPartRepository(DatabaseContext context, IUnitOfWork uow) : base(context)
    {
        _uow = uow;
    }

    /// <summary>
    /// Returns service group parts for a group, enriched with catalog pricing,
    /// for the requested company id. Every returned part is marked as taxable.
    /// </summary>
    /// <param name="serviceGroupId">Identifier of the service group whose parts should be listed.</param>
    /// <param name="companyId">Company supplying the product pricing catalog.</param>
    /// <returns>List of <see cref="ServiceGroupPartPriceView"/> records.</returns>
    public Task<List<ServiceGroupPartPriceView>> GetServiceGroupPartPriceViewsAsync(
        int serviceGroupId,
        int companyId
    )
    {
        // Joins the group's parts to the company's product parts as a left outer join (GroupJoin
        // plus DefaultIfEmpty), so a part with no catalog entry for this company is still listed.
        // The company filter is applied to the product side before the join, which matters:
        // filtering after the join would drop those unmatched parts. A product with two catalog
        // rows for the same company yields the part twice. The null-forgiving operators only quiet
        // the compiler; the expression is translated and run by the database, where a missing
        // product part makes DisplayPartNumber null and Name falls back to ManufacturerPartNumber.
        // Description likewise falls back to ShortDescription when Name is null. Discount is
        // always 0 and IsTaxable always true here, whatever the catalog holds. A group with no
        // parts gives an empty list.
        return _uow.ServiceGroupPartRepository.Source
            .Where(item => item.ServiceGroupId == serviceGroupId)
            .GroupJoin(
                _uow.ProductPartRepository.Source.Where(item => item.CompanyId == companyId),
                serviceGroupPart => serviceGroupPart.ProductId,
                productPart => productPart.ProductId,
                (serviceGroupPart, productPartJoin) =>
                new
                {
                    serviceGroupPart,
                    productPartJoin
                }
            )
            .SelectMany(
                item => item.productPartJoin.DefaultIfEmpty(),
                (item, productPart) => new ServiceGroupPartPriceView
                {
                    ServiceGroupPartId = item.serviceGroupPart.Id,
                    ProductId = item.serviceGroupPart.ProductId,
                    Description = item.serviceGroupPart.Product!.Name ??
                                  item.serviceGroupPart.Product
                                      .ShortDescription,
                    Name = productPart!.DisplayPartNumber ??
                           item.serviceGroupPart.Product
                               .ManufacturerPartNumber,

                    Discount = 0,
                    Price = productPart.UnitSalePrice,
                    Quantity = item.serviceGroupPart.Quantity,
                    IsTaxable = true,
                    IsItemCharge = item.serviceGroupPart.IsItemCharge
                }
            )
            .ToListAsync();
    }
}
