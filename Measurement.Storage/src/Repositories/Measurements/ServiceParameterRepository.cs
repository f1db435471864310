/*
 * Gathers the parameter settings that apply to a service level, a set of service options, a leaf
 * category and a client company. Five private builders each return an unexecuted query over a
 * different repository reached through the unit of work. Each builder tags its rows with a
 * ServiceParameterType that records where the value came from. The public method joins the five
 * with Union and runs the combined query once with ToListAsync. Settings for the same parameter
 * from different sources are all returned, so deciding which value wins is left to the caller.
 */
using MeasurementCommon.Domain.Models.ServiceCapabilities;
using MeasurementCommon.Storage.Persistence.Uow;
using MeasurementCommon.Storage.Repositories.Base.Interfaces;
using MeasurementCommon.Storage.Repositories.Measurements.Interfaces;
using Microsoft.EntityFrameworkCore;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Models.Measurements.Init;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Measurement.Storage.Persistence.Context;
using Measurement.Storage.Repositories.Base;

namespace Measurement.Storage.Repositories.Measurements
{
    public class ServiceParameterRepository : BaseMeasurementRepository<ServiceParameter>, IServiceParameterRepository, IBaseMeasurementRepository<ServiceParameter>
    {
        /// <summary>
        /// Gives the builders access to the option, level, client-level and override repositories
        /// whose Source queries they compose.
        /// </summary>
        private readonly IMeasurementUnitOfWork _uow;

        public ServiceParameterRepository(IMeasurementUnitOfWork uow,
            MeasurementDbContext context)
            : base(context)
        {
            _uow = uow;
        }

        /// <summary>
        /// Contains all data need to set up service measurements data
        /// </summary>
        /// <param name="serviceLevelId"></param>
        /// <param name="serviceOptionIds"></param>
        /// <param name="leafCategoryId"></param>
        /// <param name="clientCompanyId"></param>
        /// <returns></returns>
        public async Task<List<ServiceParameterSettingsView>> GetServiceParameterSettingsViewsAsync(int serviceLevelId, int[] serviceOptionIds, int leafCategoryId, int clientCompanyId)
        {
            // None of these calls touches the database; they only build the queries that are
            // combined below.
            var optionParameters = GetOptionParameters(serviceOptionIds);

            var levelParameters = GetLevelParameters(serviceLevelId);

            var overriddenLevelParameters = GetOverriddenLevelParameters(serviceLevelId, leafCategoryId);

            var clientLevelParameters = GetClientLevelParameters(serviceLevelId, clientCompanyId);

            var overriddenClientLevelParameters = GetOverriddenClientLevelParameters(serviceLevelId, leafCategoryId, clientCompanyId);

            // An empty serviceOptionIds array makes only the first source contribute nothing, and
            // the other four still return their rows.
            return await optionParameters
                .Union(levelParameters)
                .Union(overriddenLevelParameters)
                .Union(clientLevelParameters)
                .Union(overriddenClientLevelParameters)
                .Distinct()
                .ToListAsync();
        }

        /// <summary>
        /// Takes the rows linked to any of the given service options and keeps the value selected
        /// on that option.
        /// </summary>
        private IQueryable<ServiceParameterSettingsView> GetOptionParameters(int[] serviceOptionIds)
        {
            return _uow.ServiceOptionParameterRepository.Source
                .Where(item => serviceOptionIds.Contains(item.ServiceOptionId))
                .Select(item => new ServiceParameterSettingsView()
                {
                    SelectedValue = item.SelectedValue,
                    ServiceParameterId = item.ServiceParameterId,
                    ServiceParameter = item.ServiceParameter.ParameterType,
                    ParameterType = ServiceParameterType.Option
                });
        }

        /// <summary>
        /// Matches through the client's ClientCompanyId, so settings of every client belonging to
        /// that company at this service level are included.
        /// </summary>
        private IQueryable<ServiceParameterSettingsView> GetClientLevelParameters(int serviceLevelId, int clientCompanyId)
        {
            return _uow.ClientServiceLevelParameterRepository.Source
                .Where(item => item.ServiceLevelId == serviceLevelId)
                .Where(item => item.Client.ClientCompanyId == clientCompanyId)
                .Select(item => new ServiceParameterSettingsView()
                {
                    SelectedValue = item.SelectedValue,
                    ServiceParameterId = item.ServiceParameterId,
                    ServiceParameter = item.ServiceParameter.ParameterType,
                    ParameterType = ServiceParameterType.ClientLevel
                });
        }

        private IQueryable<ServiceParameterSettingsView> GetLevelParameters(int serviceLevelId)
        {
            return _uow.ServiceLevelParameterRepository.Source
                .Where(item => item.ServiceLevelId == serviceLevelId)
                .Select(item => new ServiceParameterSettingsView()
                {
                    SelectedValue = item.SelectedValue,
                    ServiceParameterId = item.ServiceParameterId,
                    ServiceParameter = item.ServiceParameter.ParameterType,
                    ParameterType = ServiceParameterType.Level
                });
        }

        /// <summary>
        /// Counts only overrides on a level parameter of this service level and for exactly this
        /// leaf category. Overrides whose Value is null or empty are dropped, so a blank override
        /// yields no row.
        /// </summary>
        private IQueryable<ServiceParameterSettingsView> GetOverriddenLevelParameters(int serviceLevelId, int leafCategoryId)
        {
            return _uow.ServiceParameterOverrideRepository.Source
                .Where(item => item.ServiceLevelParameter.ServiceLevelId == serviceLevelId)
                .Where(spo => spo.CategoryId == leafCategoryId)
                .Where(spo => spo.Value != null)
                .Where(spo => spo.Value != "")
                .Select(item => new ServiceParameterSettingsView()
                {
                    SelectedValue = item.Value,
                    ServiceParameterId = item.ServiceLevelParameter.ServiceParameterId,
                    ServiceParameter = item.ServiceLevelParameter.ServiceParameter.ParameterType,
                    ParameterType = ServiceParameterType.OverriddenLevel
                });
        }

        /// <summary>
        /// Filters the same way as the level overrides, but through the client-level parameter,
        /// which must belong to this service level and to a client of the given company.
        /// </summary>
        private IQueryable<ServiceParameterSettingsView> GetOverriddenClientLevelParameters(int serviceLevelId, int leafCategoryId, int clientCompanyId)
        {
            return _uow.ServiceParameterOverrideRepository.Source
                .Where(item => item.ClientServiceLevelParameter.ServiceLevelId == serviceLevelId)
                .Where(item => item.ClientServiceLevelParameter.Client.ClientCompanyId == clientCompanyId)
                .Where(spo => spo.CategoryId == leafCategoryId)
                .Where(spo => spo.Value != null)
                .Where(spo => spo.Value != "")
                .Select(item => new ServiceParameterSettingsView()
                {
                    SelectedValue = item.Value,
                    ServiceParameterId = item.ClientServiceLevelParameter.ServiceParameterId,
                    ServiceParameter = item.ClientServiceLevelParameter.ServiceParameter.ParameterType,
                    ParameterType = ServiceParameterType.OverriddenClientLevel
                });
        }
    }
}
