/*
 * Exposes employee, company and client-time values from an ISydabexContext through
 * IMeasurementContext. Nothing is cached: every read pulls the current values from the wrapped
 * context.
 */
using System;
using MeasurementCommon.Service.Context;
using MeasurementCommon.Service.Context.Views;
using Sydabex.Core.Interfaces;

namespace Measurement.Services
{
    public sealed class MeasurementContext : IMeasurementContext
    {
        private readonly ISydabexContext _sydabexContext;

        public MeasurementContext(ISydabexContext sydabexContext)
        {
            _sydabexContext = sydabexContext;
        }

        /// <summary>
        /// Each read builds a new view, so callers get a snapshot taken at that moment, and edits
        /// to one view reach neither the context nor other views.
        /// </summary>
        public MeasurementContextEmployeeView Employee => new MeasurementContextEmployeeView
        {
            Id = _sydabexContext.EmployeeId,
            FullName = _sydabexContext.EmployeeFullName,
            AliasFullName = _sydabexContext.EmployeeAliasFullName
        };

        public MeasurementContextCompanyView Company => new MeasurementContextCompanyView
        {
            Id = _sydabexContext.CompanyId,
            IncludeSydabexSpecifications = _sydabexContext.IncludeSydabexSpecifications,
            LimitToolBySite = _sydabexContext.LimitToolBySite,
            UseNewToolSelectionRule = _sydabexContext.UseNewToolSelectionRule
        };

        /// <summary>
        /// Passed through unchanged, with no time-zone conversion here.
        /// </summary>
        public DateTime ClientLocalTime => _sydabexContext.ClientLocalTime;
    }
}
