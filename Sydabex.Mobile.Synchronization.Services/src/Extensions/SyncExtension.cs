/*
 * Classifies a mobile API route string with two independent yes-or-no answers: whether its data is
 * requested separately per client company, and whether it takes part in internal synchronization.
 * Both extension methods reject null, empty or whitespace input with ArgumentNullException, then
 * look the string up in a switch of exact route literals and throw ArgumentException for anything
 * unlisted. They hold no state and read nothing but their argument, so they can be called in any
 * order and give the same result for the same string. The methods share no list, so each route
 * needs a label in both switches.
 */
using System;

namespace Sydabex.Mobile.Synchronization.Services.Extensions
{
    /// <summary>
    /// Classifies each known route string; callers must pass one of the exact listed constants.
    /// </summary>
    public static class SyncExtension
    {
        /// <summary>
        /// True means the route is requested separately per client company; false means one request
        /// covers all data.
        /// </summary>
        public static bool NeedRequestDataSeparately(this string mobileApiRouteConstant)
        {
            // Null, empty or whitespace routes throw ArgumentNullException before the lookup.
            if (string.IsNullOrWhiteSpace(mobileApiRouteConstant))
            {
                // Whitespace-only strings land here too, so "   " gives ArgumentNullException even
                // though it is not null. A route with real text plus stray spaces, such as "
                // api/sync/assets", passes this check and fails the switch with ArgumentException
                // instead.
                throw new ArgumentNullException(nameof(mobileApiRouteConstant));
            }

            // Matching is ordinal and case-sensitive, so "api/sync/Assets" would not match
            // "api/sync/assets".
            switch (mobileApiRouteConstant)
            {
                // Not every label starts with api/sync/: login, user, common and orders routes sit
                // in the same switch, so the lookup is not limited to one prefix and the first
                // path segment does not decide the answer.
                case "api/login":
                case "api/user/companies":
                case "api/sync/ScheduleOptions":
                case "api/sync/ProductAttributes":
                case "api/sync/Products":
                case "api/sync/GroupedProducts":
                case "api/sync/SydabexProducts":
                case "api/sync/SydabexGroupedProducts":
                case "api/sync/Manufacturers":
                case "api/common/utcnow":
                // Matches are whole-string, so "api/sync/Sessions", "api/sync/Sessions/Start",
                // "api/sync/Sessions/Stop" and "api/sync/Sessions/Active" each need their own
                // label. A route that only begins with one of them, for example
                // "api/sync/Sessions/Active/" with a trailing slash, reaches default and throws.
                case "api/sync/Sessions":
                case "api/sync/Sessions/Start":
                case "api/sync/Sessions/Stop":
                case "api/sync/Sessions/Active":
                // Labels mix all-lowercase and mixed-case spellings, such as "deleteditems" and
                // "categories" next to "CategoryAliases". Because the match is case-sensitive, the
                // exact spelling written in the label is the only one accepted.
                case "api/sync/deleteditems":
                case "api/sync/categories":
                case "api/sync/CategoryAliases":
                case "api/sync/Countries":
                case "api/sync/States":
                case "api/sync/Parameters":
                case "api/sync/ToolTypes":
                case "api/sync/addresses":
                case "api/sync/CertificationCapabilities":
                case "api/sync/Certifications":
                case "api/sync/SiteCertifications":
                case "api/sync/Areas":
                case "api/sync/settings":
                case "api/sync/Classifications":
                case "api/sync/WorkStatusLookup":
                case "api/sync/EmployeeForms":
                case "api/sync/ReportDefinitions":
                case "api/sync/ReportVariants":
                case "api/sync/ReportVariableValues":
                case "api/sync/ReportVariables":
                case "api/sync/servicecategories":
                case "api/sync/serviceoptions":
                case "api/sync/servicelevels":
                case "api/sync/servicetasks":
                case "api/sync/ServiceGroupCharges":
                case "api/sync/ServiceGroupParts":
                case "api/sync/ServiceGroupReports":
                case "api/sync/ServiceGroupRequests":
                case "api/sync/ServiceMeasurements":
                case "api/sync/ServiceMeasurementFields":
                case "api/sync/ServiceParameters":
                case "api/sync/ServiceOptionParameters":
                case "api/sync/ServiceLevelParameters":
                // ClientServiceLevelParameters returns false here and also false in
                // ParticipateInInternalSync. It is fetched in one request yet skipped during
                // internal synchronization.
                case "api/sync/ClientServiceLevelParameters":
                case "api/sync/ServiceTypes":
                case "api/sync/Currencies":
                case "api/sync/UncertaintyComponents":
                case "api/sync/UncertaintyValues":
                case "api/sync/ToolAttributes":
                case "api/sync/ToolRanges":
                case "api/sync/ToolRangeAttributes":
                case "api/sync/ToolErrorCorrections":
                case "api/sync/ToolPreferences":
                case "api/sync/AssetAreas":
                case "api/sync/ServiceOrderForms":
                case "api/sync/ServiceCharges":
                case "api/sync/ServiceTemplateSites":
                // This api/orders route is in the single-request group, while
                // "api/orders/readyorders" is in the per-client-company group below. Routes under
                // the same prefix can therefore get different answers.
                case "api/orders/requestofflinenumbers":
                case "api/sync/measurementforms":
                case "api/sync/clientCompanyNames":
                case "api/sync/clientOrdersAssetsCount":
                case "api/sync/employeeAssignedClientOrdersCount":
                case "api/sync/firstAndLastClientOrderDates":
                case "api/sync/ReportPreferences":
                case "api/sync/ServiceOptionFields":
                case "api/sync/UncertaintyBudgets":
                case "api/sync/Tools":
                case "api/sync/ToolServiceRecords":
                case "api/sync/AssetEmployees":
                // GetCompanyOrdersAndAssetsCount and GetCompanyFirstAndLastOrderDates are single
                // requests here, and both return true in ParticipateInInternalSync.
                case "api/sync/GetCompanyOrdersAndAssetsCount":
                case "api/sync/GetCompanyFirstAndLastOrderDates":
                // This entry is a format template with a placeholder, not a filled route, so
                // callers must pass the unformatted string.
                case "/work/Orders/Info/{0}":
                case "api/sync/MeasurementFormDataReservation":
                case "api/sync/ServiceOrderFormDataReservation":
                case "api/sync/DataCollisions":
                case "api/sync/DeleteDataReservation":
                case "api/sync/conversionrules":
                case "api/sync/ServiceOrderItemStatus":
                case "api/sync/CurrentNextServiceOrderItemStatus":
                case "api/sync/PriorNextServiceOrderItemStatus":
                case "api/sync/ServiceOrderItemStatusAttribute":
                case "api/sync/ServiceOrderItemStatusEmployee":
                case "api/sync/AssetVendorForms":
                case "api/sync/SegmentEmployees":
                // CompanyServicePricings returns false here but true in ParticipateInInternalSync.
                // One request covers all its data, and it is still included in internal
                // synchronization, which shows that the two answers are set independently per
                // route.
                case "api/sync/CompanyServicePricings":
                case "api/sync/ServicePricingSites":
                case "api/sync/ServicePricings":
                case "api/sync/ServiceTaskPrices":
                case "api/sync/ServiceTaskPriceAttributes":
                case "api/sync/ServiceOptionPrices":
                case "api/sync/TaggedAssets":
                case "api/sync/TaggedAssetServiceTypes":
                case "api/sync/ServicePartPrices":
                case "api/sync/ServiceChargePrices":
                case "api/sync/ClientAreas":
                // C# does not allow a string switch to repeat a case label, so a route already
                // present in either group of this method cannot be added again. Moving a route
                // between the false and true groups means moving its label, not copying it.
                case "api/sync/ClientClasses":
                    // Routes above are fetched once, not per client company.
                    return false;
                // Routes from here to the true return are fetched separately per client company.
                case "api/sync/Schedules":
                // Case matters in the true group as well: "measurementSets" and
                // "measurementFields" carry capitals, while neighbouring labels such as
                // "measurementbatches" are all lowercase.
                case "api/sync/measurementSets":
                case "api/sync/measurementbatches":
                case "api/sync/measurements":
                case "api/sync/employeetoolselections":
                case "api/sync/measurementtools":
                case "api/sync/slavemeasurementtools":
                case "api/sync/measurementpoints":
                case "api/sync/measurementpointtolerances":
                case "api/sync/measurementpointtoolranges":
                case "api/sync/measurementFields":
                case "api/sync/serviceordertasks":
                case "api/sync/serviceorderitemfields":
                case "api/sync/serviceorderitemtasks":
                case "api/sync/serviceorderitems":
                case "api/sync/serviceordernotes":
                case "api/sync/serviceorders":
                case "api/sync/serviceorderitemparts":
                case "api/sync/OrderAssignments":
                case "api/sync/OrderAddresses":
                case "api/sync/ServiceContracts":
                case "api/sync/ClientVendors":
                case "api/sync/ClientVendorSites":
                case "api/sync/ScheduleSegments":
                case "api/sync/ScheduleCategories":
                case "api/sync/AssetSchedules":
                case "api/sync/Standards":
                case "api/sync/StandardGroups":
                case "api/sync/Specifications":
                case "api/sync/SpecificationTolerances":
                case "api/sync/ProductStandards":
                case "api/sync/Attributes":
                case "api/sync/Stations":
                // ClientProducts returns true here, while ParticipateInInternalSync returns false
                // for it. It is requested per client company but left out of internal
                // synchronization, and ClientGroupedProducts below follows the same pattern.
                case "api/sync/ClientProducts":
                case "api/sync/ClientGroupedProducts":
                case "api/sync/StandardProducts":
                case "api/sync/StandardGroupedProducts":
                case "api/sync/ProductParts":
                case "api/sync/Techniques":
                case "api/sync/CompanyAddresses":
                case "api/sync/ClientVendorAddresses":
                case "api/sync/companies":
                case "api/sync/Departments":
                case "api/sync/EmployeeDepartments":
                case "api/sync/employees":
                case "api/sync/servicegroups":
                case "api/sync/ServiceParameterOverrides":
                case "api/sync/SiteAddresses":
                case "api/sync/sites":
                case "api/sync/AssetAttributes":
                case "api/sync/AssetStandards":
                case "api/sync/AssetPools":
                case "api/sync/assetservicerecords":
                case "api/sync/Sops":
                case "api/sync/SopTypes":
                case "api/sync/AssetVendors":
                case "api/sync/serviceordertransitions":
                case "api/sync/assets":
                case "api/sync/AssetSystemComponents":
                case "api/sync/measurementconditions":
                case "api/sync/measurementconditionfactors":
                case "api/sync/Environments":
                case "api/sync/EnvironmentFactors":
                case "api/sync/clientCompanyWithAssignedOrders":
                // readyorders is requested per client company here, unlike requestofflinenumbers
                // in the single-request group, and it returns true in ParticipateInInternalSync.
                case "api/orders/readyorders":
                case "api/sync/serviceOrderItemStatusHistory":
                // Agreements, AgreementItems, UpdateAgreementItems and AgreementOptions all return
                // true here and all return false in ParticipateInInternalSync.
                case "api/sync/Agreements":
                case "api/sync/AgreementItems":
                case "api/sync/UpdateAgreementItems":
                case "api/sync/AgreementOptions":
                case "api/sync/AssetServiceForecasts":
                case "api/sync/ServiceOrderWorkflows":
                // ClientServicePricings is per client company here and excluded from internal sync
                // in the other method. CompanyServicePricings above is a single request that does
                // take part in internal sync.
                case "api/sync/ClientServicePricings":
                    // A true result only says that per-company requests are needed and says
                    // nothing about internal participation. For example, servicegroups returns
                    // true here and also true in ParticipateInInternalSync.
                    return true;
                // Any route not listed throws, so a new route must be added here and to
                // ParticipateInInternalSync.
                default:
                    // The exception message is the parameter name, not the rejected route.
                    throw new ArgumentException(nameof(mobileApiRouteConstant));
            }
        }

        /// <summary>
        /// True means the route is also synced during internal synchronization of the user's own
        /// company.
        /// </summary>
        public static bool ParticipateInInternalSync(this string mobileApiRouteConstant)
        {
            // This is the same guard as in NeedRequestDataSeparately, so a blank string fails the
            // same way in either method, before any route lookup.
            if (string.IsNullOrWhiteSpace(mobileApiRouteConstant))
            {
                // ArgumentNullException derives from ArgumentException, so a caller catching
                // ArgumentException handles both this blank-input case and the unknown-route case
                // thrown in default.
                throw new ArgumentNullException(nameof(mobileApiRouteConstant));
            }

            // Must list the same routes as NeedRequestDataSeparately, or a route valid in one
            // method throws in the other.
            switch (mobileApiRouteConstant)
            {
                // Labels here are grouped by this method's result rather than kept in the order of
                // NeedRequestDataSeparately. To check whether a route appears in both switches,
                // search each switch for its name; comparing positions does not work.
                case "api/login":
                case "api/user/companies":
                case "api/sync/ScheduleOptions":
                case "api/sync/ProductAttributes":
                case "api/sync/Products":
                case "api/sync/GroupedProducts":
                case "api/sync/SydabexProducts":
                case "api/sync/SydabexGroupedProducts":
                case "api/sync/Manufacturers":
                case "api/common/utcnow":
                case "api/sync/Sessions":
                case "api/sync/Sessions/Start":
                case "api/sync/Sessions/Stop":
                case "api/sync/Sessions/Active":
                case "api/sync/deleteditems":
                case "api/sync/categories":
                case "api/sync/CategoryAliases":
                case "api/sync/Countries":
                case "api/sync/States":
                case "api/sync/Parameters":
                case "api/sync/ToolTypes":
                case "api/sync/addresses":
                case "api/sync/CertificationCapabilities":
                case "api/sync/Certifications":
                case "api/sync/SiteCertifications":
                case "api/sync/Areas":
                case "api/sync/settings":
                case "api/sync/Classifications":
                case "api/sync/WorkStatusLookup":
                case "api/sync/EmployeeForms":
                case "api/sync/ReportDefinitions":
                case "api/sync/ReportVariants":
                case "api/sync/ReportVariableValues":
                case "api/sync/ReportVariables":
                case "api/sync/servicecategories":
                case "api/sync/serviceoptions":
                case "api/sync/servicelevels":
                case "api/sync/servicetasks":
                // servicegroups is in this true group and also in the per-client-company group of
                // NeedRequestDataSeparately. Being requested per client company does not by itself
                // keep a route out of internal sync.
                case "api/sync/servicegroups":
                case "api/sync/ServiceGroupCharges":
                case "api/sync/ServiceGroupParts":
                case "api/sync/ServiceGroupReports":
                case "api/sync/ServiceGroupRequests":
                case "api/sync/ServiceMeasurements":
                case "api/sync/ServiceMeasurementFields":
                case "api/sync/ServiceParameters":
                case "api/sync/ServiceOptionParameters":
                case "api/sync/ServiceLevelParameters":
                case "api/sync/CompanyServicePricings":
                case "api/sync/ServiceTypes":
                case "api/sync/Currencies":
                case "api/sync/UncertaintyComponents":
                case "api/sync/UncertaintyValues":
                case "api/sync/ToolAttributes":
                case "api/sync/ToolRanges":
                case "api/sync/ToolRangeAttributes":
                case "api/sync/ToolErrorCorrections":
                case "api/sync/ToolPreferences":
                case "api/sync/AssetAreas":
                // OrderAddresses follows the same pattern as servicegroups: it returns true in
                // both methods.
                case "api/sync/OrderAddresses":
                case "api/sync/ServiceOrderForms":
                case "api/sync/ServiceCharges":
                case "api/sync/ServiceTemplateSites":
                case "api/orders/requestofflinenumbers":
                case "api/sync/measurementforms":
                case "api/sync/clientCompanyNames":
                case "api/sync/clientOrdersAssetsCount":
                case "api/sync/employeeAssignedClientOrdersCount":
                case "api/sync/firstAndLastClientOrderDates":
                case "api/sync/ReportPreferences":
                case "api/sync/ServiceOptionFields":
                case "api/sync/UncertaintyBudgets":
                case "api/sync/Tools":
                case "api/sync/ToolServiceRecords":
                case "api/sync/Schedules":
                case "api/sync/measurementSets":
                case "api/sync/measurementbatches":
                case "api/sync/measurements":
                case "api/sync/employeetoolselections":
                case "api/sync/measurementtools":
                case "api/sync/slavemeasurementtools":
                case "api/sync/measurementpoints":
                case "api/sync/measurementpointtolerances":
                case "api/sync/measurementpointtoolranges":
                case "api/sync/measurementFields":
                case "api/sync/serviceordertasks":
                case "api/sync/serviceorderitemfields":
                case "api/sync/serviceorderitemtasks":
                case "api/sync/serviceorderitems":
                case "api/sync/serviceordernotes":
                case "api/sync/serviceorders":
                case "api/sync/serviceorderitemparts":
                case "api/sync/ServiceContracts":
                case "api/sync/ClientVendors":
                case "api/sync/ClientVendorSites":
                case "api/sync/ScheduleSegments":
                case "api/sync/AssetSchedules":
                case "api/sync/Standards":
                case "api/sync/StandardGroups":
                case "api/sync/Specifications":
                case "api/sync/SpecificationTolerances":
                case "api/sync/ProductStandards":
                case "api/sync/Attributes":
                case "api/sync/Stations":
                case "api/sync/StandardProducts":
                case "api/sync/StandardGroupedProducts":
                case "api/sync/Techniques":
                case "api/sync/CompanyAddresses":
                case "api/sync/ClientVendorAddresses":
                case "api/sync/companies":
                case "api/sync/Departments":
                case "api/sync/EmployeeDepartments":
                case "api/sync/employees":
                case "api/sync/ServiceParameterOverrides":
                case "api/sync/SiteAddresses":
                case "api/sync/sites":
                case "api/sync/AssetAttributes":
                case "api/sync/AssetStandards":
                case "api/sync/AssetSystemComponents":
                case "api/sync/AssetPools":
                case "api/sync/assetservicerecords":
                case "api/sync/Sops":
                case "api/sync/SopTypes":
                case "api/sync/AssetVendors":
                case "api/sync/AssetVendorForms":
                case "api/sync/serviceordertransitions":
                case "api/sync/assets":
                case "api/sync/AssetEmployees":
                case "api/sync/measurementconditions":
                case "api/sync/measurementconditionfactors":
                case "api/sync/Environments":
                case "api/sync/EnvironmentFactors":
                case "api/sync/OrderAssignments":
                case "api/sync/GetCompanyOrdersAndAssetsCount":
                case "api/sync/GetCompanyFirstAndLastOrderDates":
                // The template string with its {0} placeholder is matched literally here as well.
                // A route with an order number already filled in is unknown to both methods and
                // throws.
                case "/work/Orders/Info/{0}":
                case "api/sync/ProductParts":
                case "api/sync/clientCompanyWithAssignedOrders":
                case "api/sync/MeasurementFormDataReservation":
                case "api/sync/ServiceOrderFormDataReservation":
                case "api/sync/DeleteDataReservation":
                case "api/sync/DataCollisions":
                case "api/sync/conversionrules":
                case "api/orders/readyorders":
                case "api/sync/serviceOrderItemStatusHistory":
                case "api/sync/ServiceOrderItemStatus":
                case "api/sync/CurrentNextServiceOrderItemStatus":
                case "api/sync/PriorNextServiceOrderItemStatus":
                case "api/sync/ServiceOrderItemStatusAttribute":
                case "api/sync/ServiceOrderItemStatusEmployee":
                case "api/sync/ServicePricings":
                case "api/sync/ServiceTaskPrices":
                case "api/sync/ServiceTaskPriceAttributes":
                case "api/sync/ServiceOptionPrices":
                case "api/sync/TaggedAssets":
                case "api/sync/TaggedAssetServiceTypes":
                case "api/sync/ServicePartPrices":
                case "api/sync/SegmentEmployees":
                case "api/sync/ScheduleCategories":
                case "api/sync/AssetServiceForecasts":
                case "api/sync/ServicePricingSites":
                case "api/sync/ClientAreas":
                case "api/sync/ServiceOrderWorkflows":
                    // Most routes, drawn from both groups of NeedRequestDataSeparately, return
                    // true here; only the labels below return false.
                    return true;
                // These client-specific routes are left out of internal sync.
                case "api/sync/ClientServiceLevelParameters":
                // In this false group, ClientServiceLevelParameters, ServiceChargePrices and
                // ClientClasses are single-request routes in NeedRequestDataSeparately. The rest
                // are per-client-company routes there.
                case "api/sync/ClientServicePricings":
                case "api/sync/ServiceChargePrices":
                case "api/sync/ClientProducts":
                case "api/sync/ClientGroupedProducts":
                case "api/sync/Agreements":
                case "api/sync/AgreementItems":
                case "api/sync/AgreementOptions":
                case "api/sync/UpdateAgreementItems":
                case "api/sync/ClientClasses":
                    // A false result here does not mean the route is unknown. An unlisted route
                    // never returns a value from this method; it always throws in default.
                    return false;
                // Unknown routes throw here too, so both switches must stay in step.
                default:
                    // For example, "api/sync/Sites" differs from the listed "api/sync/sites" only
                    // in case. It reaches this line and throws instead of returning true.
                    throw new ArgumentException(nameof(mobileApiRouteConstant));
            }
        }
    }
}
