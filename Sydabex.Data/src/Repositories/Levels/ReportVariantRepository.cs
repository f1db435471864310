/*
 * Loads, for one report definition, each variant's RDLC template together with the condition and
 * the client vendor it applies to, as lightweight views.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Sydabex.Core.Shared.Reports.Views;
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Data.Persistence.Context;
using Sydabex.Data.Persistence.Uow;
using Sydabex.Data.Repositories.Interfaces.Levels;
using Sydabex.Entities.Levels;

namespace Sydabex.Data.Repositories.Levels
{
    internal sealed class ReportVariantRepository : Repository<ReportVariant>, IReportVariantRepository
    {
        private readonly IUnitOfWork _uow;

        public ReportVariantRepository(IUnitOfWork uow, DatabaseContext context)
            : base(context)
        {
            _uow = uow;
        }

        public async Task<List<ReportVariantConditionView>> GetReportVariantConditionViewsByDefinitionAsync(int reportDefinitionId)
        {
            // The query goes through the unit of work's ReportVariantRepository, and the
            // projection keeps only the three needed columns, so no full entities are
            // materialised.
            var query = _uow.ReportVariantRepository.Source.Where(item => item.ReportDefinitionId == reportDefinitionId)
                .Select(item => new ReportVariantConditionView
                {
                    RdlcTemplate = item.RdlcTemplate,
                    Condition = item.Condition,
                    ClientVendorId = item.ClientVendorId
                });

            // Yields an empty list when the definition has no variants.
            return await query.ToListAsync();
        }
    }
}
