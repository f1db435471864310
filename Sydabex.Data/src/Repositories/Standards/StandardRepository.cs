/*
 * Reads one standard as a measurement standard view, using a projection extension over the unit of
 * work's standard source.
 */
using Microsoft.EntityFrameworkCore;
using Sydabex.Core.Lib.Models.Measurements.Init;
using Sydabex.Data.Extensions;
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Data.Persistence.Context;
using Sydabex.Data.Persistence.Uow;
using Sydabex.Data.Repositories.Interfaces.Standards;
using Sydabex.Entities.Standards;

namespace Sydabex.Data.Repositories.Standards;

internal sealed class StandardRepository : Repository<Standard>, IStandardRepository
{
    private readonly IUnitOfWork _uow;
    public StandardRepository(IUnitOfWork uow, DatabaseContext context) : base(context)
    {
        _uow = uow;
    }

    public async Task<MeasurementStandardView?> GetMeasurementStandardAsync(int standardId)
    {
        // Returns null when no standard has the given id, because FirstOrDefaultAsync over an
        // empty result gives the default value.
        return await _uow.StandardRepository.Source.Where(item => item.Id == standardId)
                                                    .SelectMeasurementStandardView()
                                                    .FirstOrDefaultAsync();
    }
}
