/*
 * Maps service levels to the categories their service groups cover, running raw SQL through the
 * unit of work. The SQL has one parameter per level id plus the company id.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Data.Sqlite;
using Sydabex.Core.Extensions;
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Data.Persistence.Context;
using Sydabex.Data.Persistence.Uow;
using Sydabex.Data.Repositories.Interfaces.Services;
using Sydabex.Data.Views.ServiceLevels;
using Sydabex.Entities.Levels;

namespace Sydabex.Data.Repositories.Services
{
    internal sealed class ServiceTypeRepository : Repository<ServiceType>, IServiceTypeRepository
    {
        private readonly IUnitOfWork _uow;

        public ServiceTypeRepository(IUnitOfWork uow, DatabaseContext context) 
            : base(context)
        {
            _uow = uow;
        }

        /// <summary>
        /// Pairs each given service level with the categories of its group's live service types,
        /// restricted to CategoryType 0, including direct child categories through
        /// ParentCategoryId. Each id is bound as its own parameter, so IN receives a list of values.
        /// </summary>
        public async Task<List<ServiceLevelCategoryView>> GetServiceLevelCategoryViewsAsync(int companyId, int[] serviceLevelIds)
        {
            // Parameters are named by position. For example, [4, 9] gives @LevelsId0 = 4 and
            // @LevelsId1 = 9, so the SQL reads IN (@LevelsId0,@LevelsId1). An empty array gives IN
            // (), which SQLite accepts and which matches no rows. A null array throws from Select.
            var levelParameters = serviceLevelIds.Select((id, i) => new SqliteParameter("@LevelsId" + i, id)).ToList();
            // The company id is appended after the level parameters. Order does not matter because
            // every parameter is bound by name.
            var parameters = levelParameters.Append(new SqliteParameter("@CompanyId", companyId)).ToArray();
            // Interpolation inserts only the generated parameter names, so the ids never become
            // part of the SQL text. The category join matches either the service type's own
            // category or a category whose ParentCategoryId is that category. DISTINCT removes the
            // duplicate level-category pairs that come from several service types or from both
            // join branches.
            return await _uow.QueryAsync<ServiceLevelCategoryView>($@"
                    select distinct
	                sl.Id as ServiceLevelId, 
                    cat.Id as CategoryId 
                from ServiceLevel AS sl 
                    join ServiceGroup AS sg ON sl.ServiceGroupId=sg.Id
                    join ServiceType AS st ON st.ServiceGroupId=sg.Id
                    join Category AS cat ON cat.Id=st.CategoryId or cat.ParentCategoryId=st.CategoryId
                where      
                    sl.Id IN ({string.Join(",", levelParameters.Select(p => p.ParameterName))})
	                and sg.CompanyId = @CompanyId 
	                and cat.CategoryType=0
	                and st.IsDeleted=0",
                                parameters);
        }
    }
}
