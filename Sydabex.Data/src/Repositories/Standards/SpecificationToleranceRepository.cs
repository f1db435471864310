/*
 * Loads the tolerance rows of a set of specifications as flat views ordered by evaluation order,
 * taking limits, precision and resolution count from each row's Tolerance.
 */
using Microsoft.EntityFrameworkCore;
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Data.Persistence.Context;
using Sydabex.Data.Repositories.Interfaces.Standards;
using Sydabex.Data.Views.Standards;
using Sydabex.Entities.Standards;

namespace Sydabex.Data.Repositories.Standards;

internal sealed class SpecificationToleranceRepository : Repository<SpecificationTolerance>, ISpecificationToleranceRepository
{
    public SpecificationToleranceRepository(DatabaseContext context) : base(context)
    {
    }

    public Task<List<SpecificationToleranceView>> GetSpecificationToleranceViewAsync(int[] specificationToleranceIds)
    {
        // The passed ids are compared with each row's SpecificationId, not with its own Id, so
        // every tolerance of the listed specifications is returned; an empty array gives an empty
        // list, and rows with equal EvaluationOrder have no set order.
        return Source.Where(item => specificationToleranceIds.Contains(item.SpecificationId))
                     .Select(item => new SpecificationToleranceView
                     {
                         AccuracyClass = item.AccuracyClass,
                         EvaluationOrder = item.EvaluationOrder,
                         SpecificationToleranceId = item.Id,
                         Maximum = item.Tolerance.Maximum,
                         Minimum = item.Tolerance.Minimum,
                         Precision = item.Tolerance.Precision,
                         ResolutionCount = item.Tolerance.ResolutionCount
                     }).OrderBy(item => item.EvaluationOrder).ToListAsync();
    }
}
