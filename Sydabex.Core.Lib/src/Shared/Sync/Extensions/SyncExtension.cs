/*
 * Answers two yes/no questions about a route string from ApiConstants, each with one switch
 * statement that lists routes explicitly in a true group and a false group.
 * NeedRequestDataSeparately and ParticipateInInternalSync are independent: neither calls the other
 * and they share no state, so they can be called in any order or alone. Both accept the same
 * strings, namely every ApiConstants value except VersionCodeKeyName. Both throw
 * ArgumentNullException for null, empty or whitespace input and ArgumentException for anything
 * unlisted. Matching is ordinal on the whole string, so callers must pass the constant itself
 * rather than a retyped, re-cased or formatted copy.
 */
using System;

namespace Sydabex.Core.Shared.Sync.Extensions
{
    /// <summary>
    /// Extension methods on string, so a call reads
    /// ApiConstants.GetSites.NeedRequestDataSeparately(). The class has no fields, and each answer
    /// depends only on the argument.
    /// </summary>
    public static class SyncExtension
    {
        /// <summary>
        /// Returns the flag by looking up the exact string in the switch: the first case group
        /// yields false and the second yields true. Each accepted route sits in exactly one group,
        /// since C# rejects a duplicate case label at compile time. Example: ApiConstants.GetSites
        /// is api/sync/sites, which matches the second group and returns true, while
        /// ApiConstants.GetProducts matches the first and returns false. The answer does not follow
        /// the route's prefix: Login and UtcNow are false, while PostReadyOrders under api/orders
        /// is true.
        /// </summary>
        public static bool NeedRequestDataSeparately(this string mobileApiRouteConstant)
        {
            // Needed because an extension method can be invoked on a null string without a
            // NullReferenceException. Whitespace-only input such as a single space is also
            // reported as ArgumentNullException rather than ArgumentException, so callers handling
            // bad input need to catch both types.
            if (string.IsNullOrWhiteSpace(mobileApiRouteConstant))
                throw new ArgumentNullException(nameof(mobileApiRouteConstant));

            // A switch on string uses ordinal, case-sensitive equality, so api/sync/Sites does not
            // match GetSites (api/sync/sites) and goes to default.
            switch (mobileApiRouteConstant)
            {
                // False group. It holds Login, Domains, UtcNow, GetOrderNumbers and
                // OpenServiceOrderUrl, which are all the accepted routes outside api/sync except
                // PostReadyOrders, plus the session, report, form, reservation, item-status and
                // pricing routes listed below. Most of them return true from
                // ParticipateInInternalSync; the exceptions are GetClientServiceLevelParameters,
                // GetClientServicePricings and GetClientClasses, which are false in both methods.
                case Lib.Utils.ApiConstants.Login:
                case Lib.Utils.ApiConstants.Domains:
                case Lib.Utils.ApiConstants.GetScheduleOptions:
                case Lib.Utils.ApiConstants.GetProductAttributes:
                case Lib.Utils.ApiConstants.GetProducts:
                case Lib.Utils.ApiConstants.GetGroupedProducts:
                case Lib.Utils.ApiConstants.GetSydabexProducts:
                case Lib.Utils.ApiConstants.GetSydabexGroupedProducts:
                case Lib.Utils.ApiConstants.GetManufacturers:
                case Lib.Utils.ApiConstants.UtcNow:
                case Lib.Utils.ApiConstants.Sessions:
                case Lib.Utils.ApiConstants.SessionsStart:
                case Lib.Utils.ApiConstants.SessionsStop:
                case Lib.Utils.ApiConstants.SessionsActive:
                case Lib.Utils.ApiConstants.GetDeletedItems:
                case Lib.Utils.ApiConstants.GetCategories:
                case Lib.Utils.ApiConstants.GetCategoryAliases:
                case Lib.Utils.ApiConstants.GetCountries:
                case Lib.Utils.ApiConstants.GetStates:
                case Lib.Utils.ApiConstants.GetParameters:
                case Lib.Utils.ApiConstants.GetToolTypes:
                case Lib.Utils.ApiConstants.CrudAddresses:
                case Lib.Utils.ApiConstants.GetCertificationCapabilities:
                case Lib.Utils.ApiConstants.GetCertifications:
                case Lib.Utils.ApiConstants.GetSiteCertifications:
                case Lib.Utils.ApiConstants.GetAreas:
                case Lib.Utils.ApiConstants.GetSettings:
                case Lib.Utils.ApiConstants.GetClassifications:
                case Lib.Utils.ApiConstants.GetWorkStatusLookup:
                case Lib.Utils.ApiConstants.EmployeeForms:
                case Lib.Utils.ApiConstants.GetReportDefinitions:
                case Lib.Utils.ApiConstants.GetReportVariants:
                case Lib.Utils.ApiConstants.GetReportVariableValues:
                case Lib.Utils.ApiConstants.GetReportVariables:
                case Lib.Utils.ApiConstants.GetServiceCategories:
                case Lib.Utils.ApiConstants.GetServiceOptions:
                case Lib.Utils.ApiConstants.GetServiceLevels:
                case Lib.Utils.ApiConstants.GetServiceTasks:
                case Lib.Utils.ApiConstants.GetServiceGroupCharges:
                case Lib.Utils.ApiConstants.GetServiceGroupParts:
                case Lib.Utils.ApiConstants.GetServiceGroupReports:
                case Lib.Utils.ApiConstants.GetServiceGroupRequests:
                case Lib.Utils.ApiConstants.GetServiceMeasurements:
                case Lib.Utils.ApiConstants.GetServiceMeasurementFields:
                case Lib.Utils.ApiConstants.GetServiceParameters:
                case Lib.Utils.ApiConstants.GetServiceOptionParameters:
                case Lib.Utils.ApiConstants.GetServiceLevelParameters:
                case Lib.Utils.ApiConstants.GetClientServiceLevelParameters:
                case Lib.Utils.ApiConstants.GetClientServicePricings:
                case Lib.Utils.ApiConstants.GetCompanyServicePricings:
                case Lib.Utils.ApiConstants.GetServiceTypes:
                case Lib.Utils.ApiConstants.GetCurrencies:
                case Lib.Utils.ApiConstants.GetUncertaintyComponents:
                case Lib.Utils.ApiConstants.GetUncertaintyValues:
                case Lib.Utils.ApiConstants.GetToolAttributes:
                case Lib.Utils.ApiConstants.GetToolRanges:
                case Lib.Utils.ApiConstants.GetToolRangeAttributes:
                case Lib.Utils.ApiConstants.GetToolErrorCorrections:
                case Lib.Utils.ApiConstants.GetToolPreferences:
                case Lib.Utils.ApiConstants.GetAssetAreas:
                case Lib.Utils.ApiConstants.GetOrderAssignments:
                case Lib.Utils.ApiConstants.GetOrderAddresses:
                case Lib.Utils.ApiConstants.PostServiceOrderForms:
                case Lib.Utils.ApiConstants.GetServiceCharges:
                case Lib.Utils.ApiConstants.GetServiceTemplateSites:
                case Lib.Utils.ApiConstants.GetOrderNumbers:
                case Lib.Utils.ApiConstants.PostMeasurementForms:
                case Lib.Utils.ApiConstants.GetClientCompanyNames:
                case Lib.Utils.ApiConstants.GetClientOrdersAndAssetsCount:
                case Lib.Utils.ApiConstants.GetEmployeeAssignedOrdersCount:
                case Lib.Utils.ApiConstants.GetFirstAndLastClientOrderDates:
                case Lib.Utils.ApiConstants.GetReportPreferences:
                case Lib.Utils.ApiConstants.GetServiceOptionFields:
                case Lib.Utils.ApiConstants.GetUncertaintyBudgets:
                case Lib.Utils.ApiConstants.GetTools:
                case Lib.Utils.ApiConstants.GetToolServiceRecords:
                case Lib.Utils.ApiConstants.GetAssetEmployees:
                case Lib.Utils.ApiConstants.GetCompanyOrdersAndAssetsCount:
                case Lib.Utils.ApiConstants.GetCompanyFirstAndLastOrderDates:
                // Only the raw template with {0} matches; a path already passed through
                // string.Format is unlisted and throws ArgumentException at default.
                case Lib.Utils.ApiConstants.OpenServiceOrderUrl:
                case Lib.Utils.ApiConstants.PostMeasurementFormDataReservation:
                case Lib.Utils.ApiConstants.PostServiceOrderFormDataReservation:
                case Lib.Utils.ApiConstants.GetDataCollisions:
                case Lib.Utils.ApiConstants.DeleteDataReservation:
                case Lib.Utils.ApiConstants.GetConversionRules:
                // These five status routes are false here, while
                // CrudServiceOrderItemStatusHistory, a different string, is in the true group.
                case Lib.Utils.ApiConstants.CrudServiceOrderItemStatus:
                case Lib.Utils.ApiConstants.CrudCurrentNextServiceOrderItemStatus:
                case Lib.Utils.ApiConstants.CrudPriorNextServiceOrderItemStatus:
                case Lib.Utils.ApiConstants.CrudServiceOrderItemStatusAttribute:
                case Lib.Utils.ApiConstants.CrudServiceOrderItemStatusEmployee:
                case Lib.Utils.ApiConstants.AssetVendorForms:
                case Lib.Utils.ApiConstants.GetSegmentEmployees:
                // Pricing routes are split: these five, GetClientServicePricings and
                // GetCompanyServicePricings return false, as does GetServiceCharges, but
                // GetServiceChargePrices returns true.
                case Lib.Utils.ApiConstants.GetServicePricings:
                case Lib.Utils.ApiConstants.GetServicePricingSites:
                case Lib.Utils.ApiConstants.GetServiceTaskPrices:
                case Lib.Utils.ApiConstants.GetServiceTaskPriceAttributes:
                case Lib.Utils.ApiConstants.GetServicePartPrices:
                case Lib.Utils.ApiConstants.GetClientAreas:
                case Lib.Utils.ApiConstants.GetClientClasses:
                    // Every label above falls through to this one return, since C# allows stacked
                    // case labels with no statements between them; adding a route to the group
                    // means adding one more case line.
                    return false;
                // True group. Moving a label from the false group to here, or back, changes only
                // this method's answer, because ParticipateInInternalSync keeps its own list.
                // Label order within a group has no effect, and the two methods list routes in
                // different orders, so compare them by name when checking that a route appears in
                // both.
                case Lib.Utils.ApiConstants.GetSchedules:
                case Lib.Utils.ApiConstants.CrudMeasurementSets:
                case Lib.Utils.ApiConstants.CrudMeasurementBatches:
                case Lib.Utils.ApiConstants.CrudMeasurements:
                case Lib.Utils.ApiConstants.CrudEmployeeToolSelections:
                case Lib.Utils.ApiConstants.CrudMeasurementTools:
                case Lib.Utils.ApiConstants.MeasurementToolsSlave:
                case Lib.Utils.ApiConstants.CrudMeasurementPoints:
                case Lib.Utils.ApiConstants.CrudMeasurementPointTolerances:
                case Lib.Utils.ApiConstants.CrudMeasurementPointToolRanges:
                case Lib.Utils.ApiConstants.CrudMeasurementFields:
                case Lib.Utils.ApiConstants.CrudServiceOrderTasks:
                case Lib.Utils.ApiConstants.CrudServiceOrderItemFields:
                case Lib.Utils.ApiConstants.CrudServiceOrderItemTasks:
                case Lib.Utils.ApiConstants.CrudServiceOrderItems:
                case Lib.Utils.ApiConstants.CrudServiceOrderNotes:
                case Lib.Utils.ApiConstants.CrudServiceOrders:
                case Lib.Utils.ApiConstants.CrudServiceOrderItemParts:
                case Lib.Utils.ApiConstants.CrudServiceContracts:
                case Lib.Utils.ApiConstants.GetClientVendors:
                case Lib.Utils.ApiConstants.GetClientVendorSites:
                case Lib.Utils.ApiConstants.GetScheduleSegments:
                case Lib.Utils.ApiConstants.CrudScheduleCategory:
                case Lib.Utils.ApiConstants.GetAssetSchedules:
                case Lib.Utils.ApiConstants.GetStandards:
                case Lib.Utils.ApiConstants.GetStandardGroups:
                case Lib.Utils.ApiConstants.GetSpecifications:
                case Lib.Utils.ApiConstants.GetSpecificationTolerances:
                case Lib.Utils.ApiConstants.GetProductStandards:
                case Lib.Utils.ApiConstants.GetAttributes:
                case Lib.Utils.ApiConstants.GetStations:
                // GetClientProducts and GetClientGroupedProducts are true here but false in
                // ParticipateInInternalSync, as are GetServiceChargePrices and the four agreement
                // routes further down. These seven are the only routes that are requested
                // separately yet left out of internal sync.
                case Lib.Utils.ApiConstants.GetClientProducts:
                case Lib.Utils.ApiConstants.GetClientGroupedProducts:
                case Lib.Utils.ApiConstants.GetStandardProducts:
                case Lib.Utils.ApiConstants.GetStandardGroupedProducts:
                case Lib.Utils.ApiConstants.GetProductParts:
                case Lib.Utils.ApiConstants.GetTechniques:
                case Lib.Utils.ApiConstants.GetCompanyAddresses:
                case Lib.Utils.ApiConstants.GetClientVendorAddresses:
                case Lib.Utils.ApiConstants.GetCompanies:
                case Lib.Utils.ApiConstants.GetDepartments:
                case Lib.Utils.ApiConstants.GetEmployeeDepartments:
                case Lib.Utils.ApiConstants.GetEmployees:
                // GetServiceGroups is true here, whereas its charge, part, report and request
                // routes sit in the false group; ParticipateInInternalSync returns true for all
                // five.
                case Lib.Utils.ApiConstants.GetServiceGroups:
                case Lib.Utils.ApiConstants.GetServiceParameterOverrides:
                case Lib.Utils.ApiConstants.GetSiteAddresses:
                case Lib.Utils.ApiConstants.GetSites:
                case Lib.Utils.ApiConstants.GetAssetAttributes:
                case Lib.Utils.ApiConstants.GetAssetStandards:
                case Lib.Utils.ApiConstants.GetAssetPools:
                case Lib.Utils.ApiConstants.CrudAssetServiceRecords:
                case Lib.Utils.ApiConstants.GetSops:
                case Lib.Utils.ApiConstants.GetSopTypes:
                case Lib.Utils.ApiConstants.CrudAssetVendors:
                case Lib.Utils.ApiConstants.GetOrderTransitions:
                case Lib.Utils.ApiConstants.CrudAssets:
                case Lib.Utils.ApiConstants.CrudAssetSystemComponents:
                case Lib.Utils.ApiConstants.GetServiceChargePrices:
                case Lib.Utils.ApiConstants.CrudMeasurementConditions:
                case Lib.Utils.ApiConstants.CrudMeasurementConditionFactors:
                case Lib.Utils.ApiConstants.GetEnvironments:
                case Lib.Utils.ApiConstants.GetEnvironmentFactors:
                case Lib.Utils.ApiConstants.GetClientCompanyWithAssignedOrders:
                case Lib.Utils.ApiConstants.PostReadyOrders:
                case Lib.Utils.ApiConstants.CrudServiceOrderItemStatusHistory:
                case Lib.Utils.ApiConstants.GetAgreements:
                case Lib.Utils.ApiConstants.GetAgreementItems:
                case Lib.Utils.ApiConstants.PostAgreementItems:
                case Lib.Utils.ApiConstants.GetAgreementOptions:
                case Lib.Utils.ApiConstants.GetAssetServiceForecasts:
                case Lib.Utils.ApiConstants.GetServiceOrderWorkflows:
                    return true;
                // Reached by any string not listed above: VersionCodeKeyName, a route spelled with
                // different casing, a formatted OpenServiceOrderUrl, or a new ApiConstants value
                // not yet added here. The parameter name is passed as the exception's message
                // text.
                default:
                    throw new ArgumentException(nameof(mobileApiRouteConstant));
            }
        }

        /// <summary>
        /// Returns the second flag the same way, with one switch whose large first group yields
        /// true and whose ten-label second group yields false. It lists the same strings as
        /// NeedRequestDataSeparately, so both methods accept and reject exactly the same inputs.
        /// Read together: GetSites gives true from both, GetProducts gives false then true,
        /// GetClientProducts gives true then false, and GetClientClasses gives false from both.
        /// </summary>
        public static bool ParticipateInInternalSync(this string mobileApiRouteConstant)
        {
            // Must stay ahead of the switch: switching on a null string matches no case label and
            // would fall to default, reporting ArgumentException instead of ArgumentNullException.
            if (string.IsNullOrWhiteSpace(mobileApiRouteConstant))
                throw new ArgumentNullException(nameof(mobileApiRouteConstant));

            switch (mobileApiRouteConstant)
            {
                // True group. It covers every accepted route except the ten at the bottom,
                // including Login, Domains, UtcNow, the session routes, GetOrderNumbers,
                // PostReadyOrders and OpenServiceOrderUrl, so every accepted route outside
                // api/sync is part of internal sync.
                case Lib.Utils.ApiConstants.Login:
                case Lib.Utils.ApiConstants.Domains:
                case Lib.Utils.ApiConstants.GetScheduleOptions:
                case Lib.Utils.ApiConstants.GetProductAttributes:
                case Lib.Utils.ApiConstants.GetProducts:
                case Lib.Utils.ApiConstants.GetGroupedProducts:
                case Lib.Utils.ApiConstants.GetSydabexProducts:
                case Lib.Utils.ApiConstants.GetSydabexGroupedProducts:
                case Lib.Utils.ApiConstants.GetManufacturers:
                case Lib.Utils.ApiConstants.UtcNow:
                case Lib.Utils.ApiConstants.Sessions:
                case Lib.Utils.ApiConstants.SessionsStart:
                case Lib.Utils.ApiConstants.SessionsStop:
                case Lib.Utils.ApiConstants.SessionsActive:
                case Lib.Utils.ApiConstants.GetDeletedItems:
                case Lib.Utils.ApiConstants.GetCategories:
                case Lib.Utils.ApiConstants.GetCategoryAliases:
                case Lib.Utils.ApiConstants.GetCountries:
                case Lib.Utils.ApiConstants.GetStates:
                case Lib.Utils.ApiConstants.GetParameters:
                case Lib.Utils.ApiConstants.GetToolTypes:
                case Lib.Utils.ApiConstants.CrudAddresses:
                case Lib.Utils.ApiConstants.GetCertificationCapabilities:
                case Lib.Utils.ApiConstants.GetCertifications:
                case Lib.Utils.ApiConstants.GetSiteCertifications:
                case Lib.Utils.ApiConstants.GetAreas:
                case Lib.Utils.ApiConstants.GetSettings:
                case Lib.Utils.ApiConstants.GetClassifications:
                case Lib.Utils.ApiConstants.GetWorkStatusLookup:
                case Lib.Utils.ApiConstants.EmployeeForms:
                case Lib.Utils.ApiConstants.GetReportDefinitions:
                case Lib.Utils.ApiConstants.GetReportVariants:
                case Lib.Utils.ApiConstants.GetReportVariableValues:
                case Lib.Utils.ApiConstants.GetReportVariables:
                case Lib.Utils.ApiConstants.GetServiceCategories:
                case Lib.Utils.ApiConstants.GetServiceOptions:
                case Lib.Utils.ApiConstants.GetServiceLevels:
                case Lib.Utils.ApiConstants.GetServiceTasks:
                case Lib.Utils.ApiConstants.GetServiceGroups:
                case Lib.Utils.ApiConstants.GetServiceGroupCharges:
                case Lib.Utils.ApiConstants.GetServiceGroupParts:
                case Lib.Utils.ApiConstants.GetServiceGroupReports:
                case Lib.Utils.ApiConstants.GetServiceGroupRequests:
                case Lib.Utils.ApiConstants.GetServiceMeasurements:
                case Lib.Utils.ApiConstants.GetServiceMeasurementFields:
                case Lib.Utils.ApiConstants.GetServiceParameters:
                case Lib.Utils.ApiConstants.GetServiceOptionParameters:
                case Lib.Utils.ApiConstants.GetServiceLevelParameters:
                case Lib.Utils.ApiConstants.GetCompanyServicePricings:
                case Lib.Utils.ApiConstants.GetServiceTypes:
                case Lib.Utils.ApiConstants.GetCurrencies:
                case Lib.Utils.ApiConstants.GetUncertaintyComponents:
                case Lib.Utils.ApiConstants.GetUncertaintyValues:
                case Lib.Utils.ApiConstants.GetToolAttributes:
                case Lib.Utils.ApiConstants.GetToolRanges:
                case Lib.Utils.ApiConstants.GetToolRangeAttributes:
                case Lib.Utils.ApiConstants.GetToolErrorCorrections:
                case Lib.Utils.ApiConstants.GetToolPreferences:
                case Lib.Utils.ApiConstants.GetAssetAreas:
                case Lib.Utils.ApiConstants.GetOrderAddresses:
                case Lib.Utils.ApiConstants.PostServiceOrderForms:
                // GetServiceCharges is true here, while GetServiceChargePrices is in the false
                // group below; they are separate strings and are classified independently.
                case Lib.Utils.ApiConstants.GetServiceCharges:
                case Lib.Utils.ApiConstants.GetServiceTemplateSites:
                case Lib.Utils.ApiConstants.GetOrderNumbers:
                case Lib.Utils.ApiConstants.PostMeasurementForms:
                case Lib.Utils.ApiConstants.GetClientCompanyNames:
                case Lib.Utils.ApiConstants.GetClientOrdersAndAssetsCount:
                case Lib.Utils.ApiConstants.GetEmployeeAssignedOrdersCount:
                case Lib.Utils.ApiConstants.GetFirstAndLastClientOrderDates:
                case Lib.Utils.ApiConstants.GetReportPreferences:
                case Lib.Utils.ApiConstants.GetServiceOptionFields:
                case Lib.Utils.ApiConstants.GetUncertaintyBudgets:
                case Lib.Utils.ApiConstants.GetTools:
                case Lib.Utils.ApiConstants.GetToolServiceRecords:
                case Lib.Utils.ApiConstants.GetSchedules:
                case Lib.Utils.ApiConstants.CrudMeasurementSets:
                case Lib.Utils.ApiConstants.CrudMeasurementBatches:
                case Lib.Utils.ApiConstants.CrudMeasurements:
                case Lib.Utils.ApiConstants.CrudEmployeeToolSelections:
                case Lib.Utils.ApiConstants.CrudMeasurementTools:
                case Lib.Utils.ApiConstants.MeasurementToolsSlave:
                case Lib.Utils.ApiConstants.CrudMeasurementPoints:
                case Lib.Utils.ApiConstants.CrudMeasurementPointTolerances:
                case Lib.Utils.ApiConstants.CrudMeasurementPointToolRanges:
                case Lib.Utils.ApiConstants.CrudMeasurementFields:
                case Lib.Utils.ApiConstants.CrudServiceOrderTasks:
                case Lib.Utils.ApiConstants.CrudServiceOrderItemFields:
                case Lib.Utils.ApiConstants.CrudServiceOrderItemTasks:
                case Lib.Utils.ApiConstants.CrudServiceOrderItems:
                case Lib.Utils.ApiConstants.CrudServiceOrderNotes:
                case Lib.Utils.ApiConstants.CrudServiceOrders:
                case Lib.Utils.ApiConstants.CrudServiceOrderItemParts:
                case Lib.Utils.ApiConstants.CrudServiceContracts:
                case Lib.Utils.ApiConstants.GetClientVendors:
                case Lib.Utils.ApiConstants.GetClientVendorSites:
                case Lib.Utils.ApiConstants.GetScheduleSegments:
                case Lib.Utils.ApiConstants.GetAssetSchedules:
                case Lib.Utils.ApiConstants.GetStandards:
                case Lib.Utils.ApiConstants.GetStandardGroups:
                case Lib.Utils.ApiConstants.GetSpecifications:
                case Lib.Utils.ApiConstants.GetSpecificationTolerances:
                case Lib.Utils.ApiConstants.GetProductStandards:
                case Lib.Utils.ApiConstants.GetAttributes:
                case Lib.Utils.ApiConstants.GetStations:
                case Lib.Utils.ApiConstants.GetStandardProducts:
                case Lib.Utils.ApiConstants.GetStandardGroupedProducts:
                case Lib.Utils.ApiConstants.GetTechniques:
                case Lib.Utils.ApiConstants.GetCompanyAddresses:
                case Lib.Utils.ApiConstants.GetClientVendorAddresses:
                case Lib.Utils.ApiConstants.GetCompanies:
                case Lib.Utils.ApiConstants.GetDepartments:
                case Lib.Utils.ApiConstants.GetEmployeeDepartments:
                case Lib.Utils.ApiConstants.GetEmployees:
                case Lib.Utils.ApiConstants.GetServiceParameterOverrides:
                case Lib.Utils.ApiConstants.GetSiteAddresses:
                case Lib.Utils.ApiConstants.GetSites:
                case Lib.Utils.ApiConstants.GetAssetAttributes:
                case Lib.Utils.ApiConstants.GetAssetStandards:
                case Lib.Utils.ApiConstants.CrudAssetSystemComponents:
                case Lib.Utils.ApiConstants.GetAssetPools:
                case Lib.Utils.ApiConstants.CrudAssetServiceRecords:
                case Lib.Utils.ApiConstants.GetSops:
                case Lib.Utils.ApiConstants.GetSopTypes:
                case Lib.Utils.ApiConstants.CrudAssetVendors:
                case Lib.Utils.ApiConstants.AssetVendorForms:
                case Lib.Utils.ApiConstants.GetOrderTransitions:
                case Lib.Utils.ApiConstants.CrudAssets:
                case Lib.Utils.ApiConstants.GetAssetEmployees:
                case Lib.Utils.ApiConstants.CrudMeasurementConditions:
                case Lib.Utils.ApiConstants.CrudMeasurementConditionFactors:
                case Lib.Utils.ApiConstants.GetEnvironments:
                case Lib.Utils.ApiConstants.GetEnvironmentFactors:
                case Lib.Utils.ApiConstants.GetOrderAssignments:
                case Lib.Utils.ApiConstants.GetCompanyOrdersAndAssetsCount:
                case Lib.Utils.ApiConstants.GetCompanyFirstAndLastOrderDates:
                // As in the other method, only the unformatted template with {0} matches.
                case Lib.Utils.ApiConstants.OpenServiceOrderUrl:
                case Lib.Utils.ApiConstants.GetProductParts:
                case Lib.Utils.ApiConstants.GetClientCompanyWithAssignedOrders:
                case Lib.Utils.ApiConstants.PostMeasurementFormDataReservation:
                case Lib.Utils.ApiConstants.PostServiceOrderFormDataReservation:
                case Lib.Utils.ApiConstants.DeleteDataReservation:
                case Lib.Utils.ApiConstants.GetDataCollisions:
                case Lib.Utils.ApiConstants.GetConversionRules:
                case Lib.Utils.ApiConstants.PostReadyOrders:
                case Lib.Utils.ApiConstants.CrudServiceOrderItemStatusHistory:
                case Lib.Utils.ApiConstants.CrudServiceOrderItemStatus:
                case Lib.Utils.ApiConstants.CrudCurrentNextServiceOrderItemStatus:
                case Lib.Utils.ApiConstants.CrudPriorNextServiceOrderItemStatus:
                case Lib.Utils.ApiConstants.CrudServiceOrderItemStatusAttribute:
                case Lib.Utils.ApiConstants.CrudServiceOrderItemStatusEmployee:
                case Lib.Utils.ApiConstants.GetSegmentEmployees:
                case Lib.Utils.ApiConstants.CrudScheduleCategory:
                case Lib.Utils.ApiConstants.GetServicePricings:
                case Lib.Utils.ApiConstants.GetServicePricingSites:
                case Lib.Utils.ApiConstants.GetServiceTaskPrices:
                case Lib.Utils.ApiConstants.GetServiceTaskPriceAttributes:
                case Lib.Utils.ApiConstants.GetServicePartPrices:
                case Lib.Utils.ApiConstants.GetAssetServiceForecasts:
                case Lib.Utils.ApiConstants.GetClientAreas:
                case Lib.Utils.ApiConstants.GetServiceOrderWorkflows:
                    return true;
                // False group: three routes that are also false in NeedRequestDataSeparately
                // (GetClientServiceLevelParameters, GetClientServicePricings, GetClientClasses)
                // and seven that are true there. Removing a label from this group without adding
                // it to the true group would make that route throw ArgumentException.
                case Lib.Utils.ApiConstants.GetClientServiceLevelParameters:
                case Lib.Utils.ApiConstants.GetClientServicePricings:
                case Lib.Utils.ApiConstants.GetServiceChargePrices:
                case Lib.Utils.ApiConstants.GetClientProducts:
                case Lib.Utils.ApiConstants.GetClientGroupedProducts:
                case Lib.Utils.ApiConstants.GetAgreements:
                case Lib.Utils.ApiConstants.GetAgreementItems:
                case Lib.Utils.ApiConstants.GetAgreementOptions:
                case Lib.Utils.ApiConstants.PostAgreementItems:
                case Lib.Utils.ApiConstants.GetClientClasses:
                    return false;
                // Same default as in the other method, reached for VersionCodeKeyName, for
                // re-cased or formatted routes and for any constant missing from both groups.
                default:
                    throw new ArgumentException(nameof(mobileApiRouteConstant));
            }
        }
    }
}
