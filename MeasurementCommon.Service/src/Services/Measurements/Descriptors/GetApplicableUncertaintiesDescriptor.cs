/*
 * Carries the identifiers and client date used to look up the uncertainties that apply to a
 * measurement. Outside the class, Create is the only way to set the privately settable properties,
 * while MeasurementId and ServiceOrderItemId stay publicly writable afterwards. No argument is
 * checked.
 */
using System;

namespace MeasurementCommon.Service.Services.Measurements.Descriptors
{
    public sealed class GetApplicableUncertaintiesDescriptor
    {
        public int MeasurementId { get; set; }
        public int TechniqueId { get; private set; }
        public int UutToolTypeId { get; private set; }
        public int ParameterId { get; private set; }
        public int CompanyId { get; private set; }
        public int ServiceOrderItemId { get; set; }
        /// <summary>
        /// ClientDate is stored as given, with its DateTime kind untouched.
        /// </summary>
        public DateTime ClientDate { get; private set; }

        public static GetApplicableUncertaintiesDescriptor Create(int companyId, int measurementId, int techniqueId, int uutToolTypeId, int parameterId, int serviceOrderItemId, DateTime clientDate)
        {
            return new GetApplicableUncertaintiesDescriptor
            {
                CompanyId = companyId,
                MeasurementId = measurementId,
                TechniqueId = techniqueId,
                UutToolTypeId = uutToolTypeId,
                ParameterId = parameterId,
                ServiceOrderItemId = serviceOrderItemId,
                ClientDate = clientDate
            };
        }

    }
}
