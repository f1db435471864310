/*
 * Provides two projections and a filter over standards, each translated by the query provider
 * rather than run in memory. FilterByCompanies narrows the standards, and the two Select methods
 * shape rows for a standard list and for a specification picker, reading group and company data
 * through navigations.
 */
using MeasurementCommon.Domain.Models.Standards;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Models.Measurements.Init;
using MeasurementCommon.Storage.Repositories.Measurements.Views;
using System.Linq;

namespace MeasurementCommon.Storage.Extensions
{
    public static class StandardExtension
    {
        public static IQueryable<MeasurementStandardView> SelectMeasurementStandardView(this IQueryable<Standard> query)
        {
            return query.Select(item => new MeasurementStandardView
            {
                StandardId = item.Id,
                StandardTitle = item.StandardTitle,
                StandardSubtitle = item.StandardSubtitle,
                GroupName = item.StandardGroup.GroupName,
                ApplyForce = item.ApplyForce,
            });
        }
        /// <summary>
        /// A standard passes when its group belongs to any one of the three given companies. Groups
        /// of company 1 are added only when includeSydabexSpecifications is true; with the default
        /// false they match only if company 1 is also passed as an id.
        /// </summary>
        public static IQueryable<Standard> FilterByCompanies(this IQueryable<Standard> query, int clientCompanyId, int vendorCompanyId, int assetCompanyId, bool includeSydabexSpecifications = false)
        {
            // Example: client 5, vendor 7 and asset 5 with the flag false keeps groups of
            // companies 5 and 7, the repeated 5 does no harm, and company 1 groups drop out unless
            // the flag is set.
            return query.Where(item =>
                item.StandardGroup.CompanyId == vendorCompanyId ||
                item.StandardGroup.CompanyId == clientCompanyId ||
                item.StandardGroup.CompanyId == assetCompanyId ||
                (includeSydabexSpecifications && item.StandardGroup.CompanyId == 1)
            );
        }
        public static IQueryable<SelectSpecificationView> SelectStandardModel(this IQueryable<Standard> query)
        {
            // Every row is tagged as a Standard, SpecificationCount counts the standard's
            // specifications inside the query, and Source is the name of the company that owns the
            // group.
            return query.Select(item => new SelectSpecificationView
            {
                SpecificationType = SelectSpecificationType.Standard,
                Subtitle = item.StandardSubtitle,
                Title = item.StandardTitle,
                SpecificationCount = item.Specifications.Count,
                Id = item.Id,
                Source = item.StandardGroup.Company.CompanyName,
                Group = item.StandardGroup.GroupName,
                ApplyForce = item.ApplyForce,
                ApplyFit = item.ApplyFit,
            });
        }
    }
}
